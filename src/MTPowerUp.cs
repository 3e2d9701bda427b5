/*
 * In-game power-up button that polls the player's stock of its type every frame and refreshes the
 * count label when it changes. With stock left, a click asks the board to use the power-up and, if
 * the board accepts, shows the using-status image for KeepTime seconds. With no stock, it pauses
 * the board and opens a buy dialog for this type with 3, then resumes the board when the dialog
 * completes.
 */
using BrideRia;
using UnityEngine;
using UnityEngine.UI;

public class MTPowerUp : UnityEngine.MonoBehaviour
{
    public enum Type
	{
		DoubleScore,
		Bomb,
		PauseTime,
	}

    public Text textAmount;			// should be set in editor
    public GameObject buyItemPrefab;
	public Type type;

	public Image imgUsingStatus;
	private PlayScene playScene; 

	public static float KeepTime(Type type)
	{
		// Timed effects last 5s. Bomb and any other type return 0, so the status image is hidden
		// on the next Invoke.
		if (type == Type.DoubleScore || type == Type.PauseTime)
		{
			return 5f;
		}
		return 0;
	}

	public static int Price(Type type)
	{
		switch (type)
		{
			case Type.DoubleScore: return 500;
			case Type.Bomb: 		return 200;
			case Type.PauseTime:  return 300;
		}
		return 0;
	}

    private int playerAmount 
    { 
        get 
        {
            int result = 0;
            switch (type)
            {
                case Type.DoubleScore: result = Game.player.itemDoubleAmount; break;
                case Type.Bomb: result = Game.player.itemBombAmount; break;
                case Type.PauseTime: result = Game.player.itemClockAmount; break;
                default: result = 0; break;
            }
            return result;
        } 
    }
	/// <summary>
	/// Starts at 0, so Start shows 0 until the first Update finds the real stock.
	/// </summary>
	private int amount;
    
	void Start()
	{
		playScene = FindObjectOfType<PlayScene>();
		UpdateText();
	}

	void Update()
	{
		if (amount != playerAmount)
		{
			amount = playerAmount;
			UpdateText();
		}
	}

	public void OnClick()
	{
		if (playerAmount > 0)
		{
			if (playScene.board.UsePowerup(type))
			{
				imgUsingStatus.enabled = true;
				Invoke("HideUsingStatus", KeepTime(type));
			}
		}
		else
			ShowBuyItemDialog();
	}

	void UpdateText()
	{
        textAmount.text = amount.ToString();
	}

    void ShowBuyItemDialog()
    {
        playScene.board.PauseGame();
        var dialog = UI.ShowDialog(buyItemPrefab, null);
        var itemDialog = dialog.GetComponentInParent<MTGetItemDialog>();
		itemDialog.SetupInfo(type, 3);
        itemDialog.actionComplete = () =>
        {
            playScene.board.ResumeGame();
        };
    }

	void HideUsingStatus()
	{
		imgUsingStatus.enabled = false;
	}
}
