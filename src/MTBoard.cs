/*
 * Runs a timed number-merging game on a grid in one of two modes chosen from Game.model: in Drop
 * mode new tiles fall into columns and gravity compacts each column toward row 0, in Pop mode new
 * tiles pop into random empty cells. FillGroupTile reschedules itself with Invoke, adding tiles
 * until NoMoves reports a full board and the game ends. LeanTouch presses become taps: a first tap
 * selects a tile, a second tap merges it into another, and MTStatistic scores each merge. A sum
 * equal to playConfig.CleanNum clears both tiles, while a larger sum leaves a stone that cannot be
 * selected. Power-ups share the keepTime countdown in OnUpdate.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using BrideRia;


public class MTBoard : SquareBoard<MTTile>
{
    /// <summary>
    /// Input is accepted only in Ready, or while bomb targeting is active; Pause also stops the
    /// power-up countdown in OnUpdate.
    /// </summary>
    private enum Status
    {
        Loading,
        Ready,
        Merging,
        Dropping,
        Pause,
        GameOver	
    }
    
    public Game.Model model;
    public MTPlayConfig playConfig;
    public MTStatistic gameStat;
    public NineSlice bgNineSlice;
    public GameObject flyScorePrefab;
    public GameObject goMergeEffect;
    public GameObject goExplodeEffect;
    public MTPlayCamera playCamera;

    private MTGenerator generator;
    private Status status;

    /// <summary>
    /// Board coordinate pressed by finger 0 and finger 1, indexed by finger index; (-1, -1) marks a
    /// slot with no pending press.
    /// </summary>
    private Coord[] touchCoords = new Coord[2] { new Coord(-1, -1), new Coord(-1, -1) };
    private Coord touchCoord;
    /// <summary>
    /// Tile picked by the first tap; while this is set, the next tap is handled by TapSecondCell as
    /// a merge target.
    /// </summary>
    private Cell<MTTile> selectedCell;

    private AudioSource _audioMerge;
    private AudioSource _audioStone;
    private AudioSource _audioTileClick;
    private AudioSource _audioStoneClick;

    public override void OnAwake()
    {
        _audioMerge = gameObject.GetComponentOnChild<AudioSource>("AudioMerge");
        _audioStone = gameObject.GetComponentOnChild<AudioSource>("AudioStone");
        _audioTileClick = gameObject.GetComponentOnChild<AudioSource>("AudioTile");
        _audioStoneClick = gameObject.GetComponentOnChild<AudioSource>("AudioStoneClick");

        // SetupModel runs before base.OnAwake, so rows, cols and gridSize already hold the mode's
        // values when the base class's OnAwake runs.
        SetupModel();

        base.OnAwake();

        // The generator reads model to choose the tile prefab, so it is created only after
        // SetupModel has set it.
        generator = new MTGenerator(this);

        playConfig = new MTPlayConfig();
        // MTStatistic keeps a reference to this config for CleanNum and ComboBonus, so the config
        // is built first.
        gameStat = new MTStatistic(playConfig, Game.player.bestCurModel);
    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        // While paused, the power-up countdown below does not advance, so paused time is not
        // charged against keepTime.
        if(status == Status.Pause)
        {
            return;
        }

        // doubleTime and freezeTime share keepTime; UsePowerup refuses a new power-up while either
        // is on, so only one of them counts it down at a time.
        if(doubleTime)
        {
            keepTime -= Time.deltaTime;
            if(keepTime <= 0)
            {
                doubleTime = false;
            }
        }

        if(freezeTime)
        {
            keepTime -= Time.deltaTime;
            if(keepTime <= 0)
            {
                freezeTime = false;
                // freezeTime is cleared first so ResumeGame gets past its freeze check and
                // schedules the next FillGroupTile.
                ResumeGame();
            }
        }
    }

    private void SetupModel()
    {
        if (Game.model == Game.Model.Drop)
        {
            model = Game.model;
            rows = 7;
            cols = 5;
            gridSize = new Vector2(0.79f, 0.89f);
        }
        else
        {
            model = Game.model;
            rows = 5;
            cols = 5;
            gridSize = new Vector2(1.0f, 1.11f);
        }

        // The background covers the grid plus 0.2 units; for example Drop mode gives 0.79 * 5 +
        // 0.2 = 4.15 wide and 0.89 * 7 + 0.2 = 6.43 high.
        bgNineSlice.width = gridSize.x * cols + 0.2f;
        bgNineSlice.height = gridSize.y * rows + 0.2f;
    }


    public void LoadTiles()
    {
        SetupFirstGroupTile();
    }

    // 开局的铺面
    private void SetupFirstGroupTile()
    {
        if (model == Game.Model.Drop)
        {
            // Drop mode: starting tiles go into random empty cells at their own positions, then
            // Drop compacts every column downward and the drop animation moves them into place
            // before Ready is entered.
            List<Cell<MTTile>> firstCells = BrideRia.Random.randomElementsFrom(emptyCells, playConfig.StartCount);

            foreach (Cell<MTTile> cell in firstCells)
            {
                MTTile tile = generator.GenerateOneTile();
                tile.gameObject.transform.SetParent(this.transform);
                tile.gameObject.transform.localPosition = cell.position;
                tile.gameObject.SetActive(true);
                cell.tile = tile;
            }

            EnterStatusDropping(Drop());
        }
        else
        {
            List<Cell<MTTile>> firstCells = BrideRia.Random.randomElementsFrom(emptyCells, playConfig.StartCount);
            for (int i = 0; i < firstCells.Count; i++)
            {
                Cell<MTTile> cell = firstCells[i];
                MTTile tile = generator.GenerateOneTile();
                tile.transform.SetParent(this.transform);
                tile.transform.localPosition = cell.position;
                // Pop mode tiles start at zero scale so AniFillCells can grow them to full size.
                tile.transform.localScale = Vector3.zero;
                tile.gameObject.SetActive(true);
                cell.tile = tile;
            }

            AniFillCells(firstCells, () => { EnterStatusReady(); });
        }

        // cleanTimes is mapped through two flat stretches before the first delay is set: with
        // FlatStartNum 30 and FlatLastNum 30, 45 becomes 30 and 70 becomes 40, while values of 30
        // or less pass unchanged.
        int time = gameStat.cleanTimes;
        if(time > playConfig.FlatStartNum + playConfig.FlatLastNum)
        {
            time -= playConfig.FlatLastNum;
        }
        else if(time > playConfig.FlatStartNum)
        {
            time = playConfig.FlatStartNum;
        }
        // The delay shrinks by IntervalChangeRate once per IntervalChangePeriod clears, using
        // integer division; Drop mode with time 30 gives 4.0 * 0.9^2 = 3.24 seconds, and time 0
        // gives the full 4.0.
        float interval = playConfig.CreateInterval * Mathf.Pow(playConfig.IntervalChangeRate, time / playConfig.IntervalChangePeriod);
        Invoke("FillGroupTile", interval);
    }

    // 填充方块
    private void FillGroupTile()
    {
        // Returning here skips the Invoke at the end, which ends the fill loop once the game is
        // over.
        if (NoMoves())
        {
            EnterStatusGameOver();
            return;
        }


        if(model == Game.Model.Drop)
        {
            List<Cell<MTTile>> fillCells = GetBottomEmptyCells();
            foreach (Cell<MTTile> cell in fillCells)
            {
                // New tiles start above the board by (rows - row + 1) grid heights, e.g. 7 rows
                // and target row 2 gives 6 heights, and AniDrop slides them down to their cell.
                float offset = (rows - cell.coord.row + 1) * gridSize.y;
                Vector3 position = cell.position + new Vector3(0, offset, 0);
                MTTile tile = generator.GenerateOneTile();
                tile.gameObject.transform.SetParent(this.transform);
                tile.gameObject.transform.localPosition = position;
                tile.gameObject.SetActive(true);
                cell.tile = tile;
                // Tiles added during bomb targeting shake like the rest, so the whole board shows
                // the same state.
                cell.tile.ChangeStatus(usingBomb ? MTTile.Status.Shake : MTTile.Status.Normal);
            }
            EnterStatusDropping(fillCells);
        }
        else if(model == Game.Model.Pop)
        {
            List<Cell<MTTile>> fillCells = GetRandomEmptyCells();
            for (int i = 0; i < fillCells.Count; i++)
            {
                Cell<MTTile> cell = fillCells[i];
                MTTile tile = generator.GenerateOneTile();
                tile.transform.SetParent(this.transform);
                tile.transform.localPosition = cell.position;
                tile.transform.localScale = Vector3.zero;
                tile.gameObject.SetActive(true);
                cell.tile = tile;
                cell.tile.ChangeStatus(usingBomb ? MTTile.Status.Shake : MTTile.Status.Normal);
            }

            AniFillCells(fillCells, () => { EnterStatusReady(); });
        }

        
        // Later delays use cleanTimes without the flat stretches: in Pop mode 30 clears give 2.0 *
        // 0.8^2 = 1.28 seconds.
        float interval = playConfig.CreateInterval * Mathf.Pow(playConfig.IntervalChangeRate, gameStat.cleanTimes / playConfig.IntervalChangePeriod);
        Invoke("FillGroupTile", interval);
    }

    public List<Cell<MTTile>> GetBottomEmptyCells()
    {
        List<Cell<MTTile>> cells = new List<Cell<MTTile>>();
        for (int col = 0; col < cols; col++)
        {
            // Finds the lowest empty row in each column; a full column leaves row at -1, and that
            // column is added only if GetCell returns a cell for row -1.
            int row = -1;
            for (int trow = 0; trow < rows; trow++)
            {
                Cell<MTTile> cell = GetCell(new Coord((short)trow, (short)col));
                if (cell.tile == null)
                {
                    row = trow;
                    break;
                }
            }
            if (GetCell(new Coord((short)row, (short)col)) != null)
            {
                cells.Add(GetCell(new Coord((short)row, (short)col)));
            }
        }
        return cells;
    }

    public List<Cell<MTTile>> GetRandomEmptyCells()
    {
        List<Cell<MTTile>> cells = emptyCells;
        // When no more than CreateCount cells are empty, all of them are returned and filled.
        if(cells.Count <= playConfig.CreateCount)
        {
            return cells;
        }

        List<Cell<MTTile>> randomCells = new List<Cell<MTTile>>();
        while (randomCells.Count < playConfig.CreateCount)
        {
            Cell<MTTile> cell = cells[UnityEngine.Random.Range(0, cells.Count)];
            randomCells.Add(cell);
            // Each picked cell is taken out of the list so it cannot be picked twice.
            cells.Remove(cell);
        }
        return randomCells;
    }

    // 下落内容
    public List<Cell<MTTile>> Drop()
    {
        // Compacts each column toward row 0 without changing tile order: the k-th occupied cell
        // from the bottom gives its tile to row k. For a column with tiles in rows 1 and 3, row 0
        // takes the tile from row 1 and row 1 takes the one from row 3. Only cells that received a
        // tile are returned, ready for AniDrop to animate.
        List<Cell<MTTile>> movedCells = new List<Cell<MTTile>>();
        for (int col = 0; col < cols; col++)
        {
            List<Cell<MTTile>> temp = new List<Cell<MTTile>>();

            for (int row = 0; row < rows; row++)
            {
                Cell<MTTile> cell = GetCell(new Coord((short)row, (short)col));
                if (cell.tile != null)
                {
                    temp.Add(cell);
                }
            }

            for (int row = 0; row < rows; row++)
            {
                Cell<MTTile> fromCell = GetCell(new Coord((short)row, (short)col));
                if (temp.Count > 0)
                {
                    Cell<MTTile> toCell = temp[0];
                    temp.RemoveAt(0);
                    // A tile already in its place stays put and is not reported as moved.
                    if (toCell != fromCell)
                    {
                        fromCell.tile = toCell.tile;
                        movedCells.Add(fromCell);
                        toCell.tile = null;
                    }
                }
            }
        }
        return movedCells;
    }

    private List<MTTile> RemoveDeadTiles()
    {
        List<MTTile> removingTiles = new List<MTTile>();
        // Clears every cell holding a stone and hands the tiles back for the caller to destroy.
        List<Cell<MTTile>> tempCells = nonEmptyCells;
        for (int i = 0; i < tempCells.Count; i++)
        {
            Cell<MTTile> cell = tempCells[i];
            // Only stones (CleanNum or more, from overshooting merges) are removed.
            if (cell.tile.number < playConfig.CleanNum)
            {
                continue;
            }

            MTTile tile = cell.tile;
            cell.tile = null;
            removingTiles.Add(tile);
        }
        return removingTiles;
    }

    protected virtual void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps touch callbacks from reaching a
        // disabled board.
        LeanTouch.OnFingerDown += OnFingerDown;
        LeanTouch.OnFingerUp += OnFingerUp;
    }

    protected virtual void OnDisable()
    {
        LeanTouch.OnFingerDown -= OnFingerDown;
        LeanTouch.OnFingerUp -= OnFingerUp;
    }

    public void OnFingerDown(LeanFinger finger)
    {
        // Presses are ignored over GUI, outside Ready unless a bomb is armed, and for fingers past
        // index 1, since touchCoords has two slots.
        if (LeanTouch.GuiInUse || (status != Status.Ready && !usingBomb) || finger.Index > 1)
        {
            return;
        }
        
        Vector3 worldFingerPos = finger.GetWorldPosition(0);
        Vector3 localPos = transform.InverseTransformPoint(worldFingerPos);
        touchCoord = CoordByPosition(new Vector2(localPos.x, localPos.y));

        Debug.LogFormat("======= Down: ({0}, {1})", touchCoord.row, touchCoord.col);

        // The press cell is remembered per finger so OnFingerUp can tell a tap from a drag.
        touchCoords[finger.Index] = CoordByPosition(new Vector2(localPos.x, localPos.y));

        // 第一个点击选中方块
        Cell<MTTile> cell = GetCell(touchCoord);
        // The pressed tile is highlighted at once; TapFirstCell resets it to Normal if it turns
        // out to be a stone.
        if (cell != null && cell.tile != null)
        {
            cell.tile.ChangeStatus(MTTile.Status.Selected);
        }
    }

    // 松手
    public void OnFingerUp(LeanFinger finger)
    {
        if (LeanTouch.GuiInUse || (status != Status.Ready && !usingBomb) || finger.Index > 1)
        {
            return;
        }

        Coord fromCoord = touchCoords[finger.Index];
        Vector3 worldFingerPos = finger.GetWorldPosition(0);
        Vector3 localPos = transform.InverseTransformPoint(worldFingerPos);
        Coord toCoord = CoordByPosition(new Vector2(localPos.x, localPos.y));
        // Releasing on another cell counts as a cancelled press: the pressed tile is unhighlighted
        // and the slot cleared, with no tap handled.
        if(!fromCoord.Equals(toCoord))
        {
            Cell<MTTile> cell = GetCell(fromCoord);
            if (cell != null && cell.tile != null)
            {
                cell.tile.ChangeStatus(MTTile.Status.Normal);
            }

            touchCoords[finger.Index] = new Coord(-1, -1);
            return;
        }

        
        Cell<MTTile> clickedCell = GetCell(toCoord);
        // A press and release on the same cell is a tap, routed by whether a tile is already
        // selected.
        if (selectedCell == null)
        {
            TapFirstCell(clickedCell);
        }
        else
        {
            TapSecondCell(clickedCell);
        }
    }

    private void EnterStatusReady()
    {
        status = Status.Ready;
    }

    private void playEffectInCell(GameObject effect, Cell<MTTile> c)
    {
        GameObject effectObject = effect.DuplicateOn(gameObject);
        effectObject.transform.localPosition = c.position;
    }

    private void EnterStatusMerge(Cell<MTTile> fromC, Cell<MTTile> toC)
    {
        // Scoring runs before the tiles are destroyed because it needs both numbers.
        int score = gameStat.MergeTile(fromC.tile.number, toC.tile.number, doubleTime);

        int num = fromC.tile.number + toC.tile.number;

        Destroy(toC.tile.gameObject);
        Destroy(fromC.tile.gameObject);
        fromC.tile = null;
        toC.tile = null;

        // Only a sum equal to CleanNum clears both tiles; e.g. 4 + 6 = 10 leaves the cell empty,
        // while 3 + 4 makes a new 7 in the target cell.
        if (num != playConfig.CleanNum)
        {
            MTTile tile = generator.GenerateTile(num);
            tile.gameObject.transform.SetParent(this.transform);
            tile.gameObject.transform.localPosition = toC.position;
            tile.gameObject.SetActive(true);
            toC.tile = tile;

            // A sum above CleanNum, such as 7 + 6 = 13, makes a stone, which plays the stone sound
            // instead of the merge effect.
            if (num > playConfig.CleanNum)
            {
                _audioStone.Play();
            }
            else
            {
                playEffectInCell(goMergeEffect, toC);
            }
        }
        else
        {
            playEffectInCell(goMergeEffect, toC);
        }


        // In Drop mode the columns settle after every merge, so tiles above the emptied cells
        // fall.
        if(model == Game.Model.Drop)
        {
            EnterStatusDropping(Drop());
        }

        // MergeTile returns 0 for a stone-making merge, so no flying score appears for it.
        if (score > 0)
        {
            GameObject go = GameObject.Instantiate<GameObject>(flyScorePrefab);
            go.SetActive(true);
            ScoreFlyer flyer = go.GetComponent<ScoreFlyer>();
            flyer.transform.localPosition = toC.position + new Vector3(0, 0, -2);
            flyer.flyScore(score);
        }
    }

    private void EnterStatusDropping(List<Cell<MTTile>> cells)
    {
        // Ready is restored only when the drop animation completes, followed by the column warning
        // check.
        AniDrop(cells, () =>
        {
            EnterStatusReady();
            JudgeDangerous();
        });
    }

    private void EnterStatusPause()
    {
        status = Status.Pause;
        // CancelInvoke drops the pending FillGroupTile; ResumeGame schedules a new one.
        CancelInvoke();
    }

    private void EnterStatusGameOver()
    {
        status = Status.GameOver;

        // The best score is read before Game.player.GameOver is called, so the game-over scene
        // gets the value from before that call.
        int curBestScore = Game.player.bestCurModel;
        Game.player.GameOver(gameStat);

        GameOverScene.parameters = new GameOverScene.Parameters()
        {
            score = gameStat.score,
            bestScore = curBestScore,
            awardCoins = gameStat.earnCoins
        };
        Game.LoadScene(Scene.GameOverScene);
    }

    // 方块出场动画
    private void AniFillCells(List<Cell<MTTile>> cells, System.Action done)
    {
        Sequence seq = DOTween.Sequence();
        foreach (Cell<MTTile> cell in cells)
        {
            seq.Join(cell.tile.transform.DOScale(Vector3.one, 0.15f));
        }
        seq.OnComplete(() => { done(); });
    }

    // 方块移除动画
    private void AniRemoveTiles(List<MTTile> tiles, System.Action done)
    {
        // Tiles are destroyed at once and done runs synchronously, with no animation.
        foreach (MTTile t in tiles)
        {
            Destroy(t.gameObject);
        }

        done();
    }

    // 方块下落动画
    private void AniDrop(List<Cell<MTTile>> cells, System.Action done)
    {
        Sequence seq = DOTween.Sequence();
        foreach (Cell<MTTile> cell in cells)
        {
            cell.tile.transform.SetParent(this.transform);
            // A tile still inactive is shown one board height above its cell before the tween;
            // tiles already active tween from where they are.
            if (!cell.tile.gameObject.activeSelf)
            {
                cell.tile.gameObject.SetActive(true);
                float y = cell.position.y + gridSize.y * rows;
                cell.tile.transform.localPosition = new Vector3(cell.position.x, y, cell.position.z);
            }
            // All moves are joined so they run together in 0.15 seconds, and done fires once the
            // whole sequence completes.
            seq.Join(cell.tile.transform.DOLocalMove(cell.position, 0.15f));
        }
        seq.OnComplete(() => { done(); });
    }

    // 判断游戏结束
    private bool NoMoves()
    {
        // Drop mode ends as soon as any cell in the top row, rows - 1, holds a tile.
        if (model == Game.Model.Drop)
        {
            for (short col = 0; col < cols; col++)
            {
                Coord coord = new Coord((short)(rows - 1), col);
                Cell<MTTile> cell = GetCell(coord);
                if (cell.tile != null)
                {
                    return true;
                }
            }
            return false;
        }

        // Pop mode ends only when no cell is empty.
        return emptyCells.Count == 0;
    }

    private void TapFirstCell(Cell<MTTile> cell)
    {
        // While a bomb is armed, any tap, even on an empty cell, goes to Bombed.
        if(usingBomb)
        {
            Bombed(cell);
            return;
        }

        if (cell == null || cell.tile == null)
        {
            return;
        }

        // Stones cannot be selected; the Selected look set on finger-down is undone and the stone
        // click plays.
        if (cell.tile.number < playConfig.CleanNum)
        {
            selectedCell = cell;
            selectedCell.tile.selected = true;
            selectedCell.tile.ChangeStatus(MTTile.Status.Selected);

            _audioTileClick.Play();
        }
        else
        {
            cell.tile.ChangeStatus(MTTile.Status.Normal);
            _audioStoneClick.Play();
        }
    }

    private void TapSecondCell(Cell<MTTile> cell)
    {
        // Tapping an empty cell, or the selected cell again, drops the selection.
        if (cell == null || cell.tile == null)
        {
            selectedCell.tile.selected = false;
            selectedCell.tile.ChangeStatus(MTTile.Status.Normal);
            selectedCell = null;
            return;
        }

        if (selectedCell.coord.Equals(cell.coord))
        {
            selectedCell.tile.selected = false;
            selectedCell.tile.ChangeStatus(MTTile.Status.Normal);
            selectedCell = null;
            return;
        }

        // Only a non-stone target merges; tapping a stone resets its look and keeps the current
        // selection.
        if (cell.tile != null && cell.tile.number < playConfig.CleanNum)
        {
            selectedCell.tile.selected = false;
            selectedCell.tile.ChangeStatus(MTTile.Status.Normal);
            EnterStatusMerge(selectedCell, cell);
            selectedCell = null;
        }
        else
        {
            cell.tile.ChangeStatus(MTTile.Status.Normal);
        }

    }

    public void PauseGame()
    {
        EnterStatusPause();
    }

    public void ResumeGame()
    {
        EnterStatusReady();
        // During a time freeze only Ready is restored; the freeze expiry in OnUpdate calls back
        // here to schedule filling.
        if(freezeTime)
        {
            return;
        }
        // The resume delay drops 0.5 seconds per three clears with integer division, floored at
        // 0.5: 7 clears give 3.0 - 2 * 0.5 = 2.0 seconds, and 18 clears give 0, clamped to 0.5.
        float interval = 3.0f - gameStat.cleanTimes/3 * 0.5f;
        interval = interval < 0.5f ? 0.5f : interval;
        Invoke("FillGroupTile", interval);
    }

    public bool RemoveAllDeadTiles()
    {
        List<MTTile> tiles = RemoveDeadTiles();
        // Returns false when the board holds no stones; otherwise they are destroyed and the
        // columns dropped.
        if(tiles.Count == 0)
        {
            return false;
        }
        AniRemoveTiles(tiles, () => { EnterStatusDropping(Drop()); });
        return true;
    }

    private bool doubleTime;
    private bool freezeTime;

    private bool usingBomb;
    private float keepTime;
    public bool UsePowerup(MTPowerUp.Type type)
    {
        // Power-ups are refused unless the board is Ready and none is already active or armed.
        if(status != Status.Ready || usingBomb || doubleTime || freezeTime)
        {
            return false;
        }

        switch(type)
        {
            case MTPowerUp.Type.DoubleScore:
                doubleTime = true;
                keepTime = MTPowerUp.KeepTime(type);
                playCamera.EnterStatus(MTPlayCamera.Status.DoubleTime, keepTime);
                Game.player.UseOneItem(type);
                break;
            case MTPowerUp.Type.Bomb:
                // The bomb only arms targeting here; the item is used up in Bombed once a tile is
                // actually destroyed.
                EnterStatusUseBomb();
                break;
            case MTPowerUp.Type.PauseTime:
                // Stopping the pending fill holds back new tiles until the countdown in OnUpdate
                // ends and ResumeGame restarts it.
                CancelInvoke();
                freezeTime = true;
                keepTime = MTPowerUp.KeepTime(type);
                playCamera.EnterStatus(MTPlayCamera.Status.TimeFreeze, keepTime);
                Game.player.UseOneItem(type);
                break;
        }

        Debug.LogFormat("PlayScene Use Powerup 【{0}】", System.Enum.GetName(typeof(MTPowerUp.Type), type));
        return true;
    }

    private void EnterStatusUseBomb()
    {
        // 取消卡住的
        if(selectedCell != null)
        {
            selectedCell.tile.selected = false;
            selectedCell = null;
        }
        // With the selection cleared, the next tap goes through TapFirstCell to Bombed.
        usingBomb = true;

        foreach(Cell<MTTile> cell in nonEmptyCells)
        {
            cell.tile.ChangeStatus(MTTile.Status.Shake);
        }
    }
    private void Bombed(Cell<MTTile> cell)
    {
        // Bomb mode ends and every tile stops shaking before the target is checked, so tapping an
        // empty cell disarms the bomb without using the item.
        usingBomb = false;
        foreach(Cell<MTTile> c in nonEmptyCells)
        {
            c.tile.ChangeStatus(MTTile.Status.Normal);
        }

        if (cell == null || cell.tile == null)
        {
            return;
        }
        Destroy(cell.tile.gameObject);
        cell.tile = null;
        if(model == Game.Model.Drop)
        {
            EnterStatusDropping(Drop());
        }

        playEffectInCell(goExplodeEffect, cell);
        // The explosion is placed at the emptied cell's position, which stays fixed even after the
        // drop.
        Game.player.UseOneItem(MTPowerUp.Type.Bomb);
    }

    private void JudgeDangerous()
    {
        for(short col = 0; col < cols; col++)
        {
            List<Cell<MTTile>> cellList = new List<Cell<MTTile>>();
            for (short row = 0; row < rows; row++)
            {
                Cell<MTTile> cell = GetCell(new Coord(row, col));
                if (cell != null && cell.tile != null)
                {
                    cellList.Add(cell);
                }
            }

            for (int i = 0; i < cellList.Count; i++)
            {
                Cell<MTTile> cell = cellList[i];
                // A column warns when it holds more than rows - 2 tiles; with 7 rows, 6 or 7 tiles
                // light every tile in that column.
                cell.tile.EnterWarning(cellList.Count > (rows - 2) );
            }
        }
    }
}
