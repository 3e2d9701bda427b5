/*
 * Creates tiles for MTBoard, loading the tile prefab that matches the board's mode and drawing
 * starting numbers from a weighted pool.
 */
using System.Collections.Generic;
using UnityEngine;
using BrideRia;

public class MTGenerator
{
    public MTBoard board;
    private GameObject tilePrefab;


    private MTRandom random;
    private List<int> pool;
    
    public MTGenerator(MTBoard board)
    {
        this.board = board;
        
        string modelName = this.board.model == Game.Model.Drop ? "Prefabs/DropTile" : "Prefabs/PopTile";
        tilePrefab = Resources.Load(modelName) as GameObject;

        random = new MTRandom();

        pool = new List<int>();
        // Value i appears 10 - i times, so the 45 entries hold nine 1s down to a single 9,
        // favouring small numbers.
        for (int i = 1; i <= 9; i++)
        {
            for (int j = 0; j < 10 - i; j++)
            {
                pool.Add(i);
            }
        }
    }

    public MTTile GenerateTile(int value)
    {
        GameObject go = GameObject.Instantiate<GameObject>(tilePrefab);
        MTTile tile = go.GetComponent<MTTile>();
        tile.ID = IDManager<MTTile>.newID();
        tile.SetupByNumber(value);
        // Tiles come back inactive; the caller parents, positions and activates them.
        tile.gameObject.SetActive(false);
        return tile;
    }

    public MTTile GenerateOneTile()
    {
        int index = random.Range(0, pool.Count - 1);
        return GenerateTile(pool[index]);
    }
}
