/*
 * Player save data built on Player. It holds best scores for each play mode, counts of the three
 * power-ups and the number of finished games. OnAwake sets zero scores and one of each power-up.
 * GameOver, UseOneItem, BuyPowerUp and BuyStoreItem change these fields and save after a change. A
 * new best is also reported to the leaderboard named after the mode's BoardID member.
 */
using System;
using BrideRia;
using UnityEngine;

[Serializable]
public class MTPlayer : Player {

    public int bestDropModel;
    public int bestPopModel;
    public int itemDoubleAmount;
    public int itemBombAmount;
    public int itemClockAmount;
    public int gameTimes;

    public bool isFirstGame
    {
        get
        {
            // True until GameOver has run once.
            return gameTimes == 0;
        }
    }

    public int bestCurModel
    {
        get
        {
            // Reads the static Game.model when called, so the result follows the current mode.
            return Game.model == Game.Model.Drop ? bestDropModel : bestPopModel;
        }
    }

    public int PowerUpAmount(MTPowerUp.Type type)
    {
        if (type == MTPowerUp.Type.DoubleScore)
        {
            return itemDoubleAmount;
        } else if (type == MTPowerUp.Type.Bomb)
        {
            return itemBombAmount;
        } else if (type == MTPowerUp.Type.PauseTime)
        {
            return itemClockAmount;
        }
        // Types not listed count as zero.
        return 0;
    }

    public override void OnAwake()
    {
        base.OnAwake();
        bestDropModel = 0;
        bestPopModel = 0;
        itemDoubleAmount = 1;
        itemBombAmount = 1;
        itemClockAmount = 1;
        gameTimes = 0;
    }
    public void GameOver(MTStatistic stat)
    {
        // Only the current mode's record is compared. A score equal to the best is neither stored
        // nor reported.
        if (Game.model == Game.Model.Drop && stat.bestScore > bestDropModel)
        {
            bestDropModel = stat.bestScore;
            // The leaderboard id is the enum member's name, here "LeaderboardDrop".
            Game.gcManager.ReportScore(Enum.GetName(typeof(MTRankText.BoardID), MTRankText.BoardID.LeaderboardDrop), bestDropModel);
          
        } else if (Game.model == Game.Model.Pop && stat.bestScore > bestPopModel)
        {
            bestPopModel = stat.bestScore;
            Game.gcManager.ReportScore(Enum.GetName(typeof(MTRankText.BoardID), MTRankText.BoardID.LeaderboardPop), bestPopModel);
        }
        gameTimes++;
        Save();
    }

    public void UseOneItem(MTPowerUp.Type type)
    {
        switch(type)
        {
            case MTPowerUp.Type.DoubleScore:
                itemDoubleAmount--;
                break;
            case MTPowerUp.Type.Bomb:
                itemBombAmount--;
                break;
            case MTPowerUp.Type.PauseTime:
                itemClockAmount--;
                break;
            default:
                break;
        }
        Save();
    }

    public void BuyPowerUp(MTPowerUp.Type type, int amount)
    {
        // Example: a unit price of 50 and amount 3 costs 150. With 120 coins nothing changes and
        // only a warning is logged.
        int price = MTPowerUp.Price(type) * amount;
        if (coins < price)
        {
            Debug.LogWarning("Coins not enough");
            return;
        }

        switch(type)
        {
            case MTPowerUp.Type.DoubleScore:
                itemDoubleAmount += amount;
                break;
            case MTPowerUp.Type.Bomb:
                itemBombAmount += amount;
                break;
            case MTPowerUp.Type.PauseTime:
                itemClockAmount += amount;
                break;
            default:
                break;
        }
        coins -= price;
        Save();
    }

    public void BuyStoreItem(StoreItem item)
    {
        // Only items whose valueType is "coin", in any letter case, add coins and save. Other
        // items change nothing.
        if (item.valueType.ToLower().Equals("coin"))
        {
            coins += item.value;
            Save();
        }
    }
}
