/*
 * Tracks score, combo and clear count for one game, fed one merge at a time by MTBoard through
 * MergeTile.
 */
using UnityEngine;
using System;


public class MTStatistic
{
    public MTPlayConfig playConfig;

    public event Action<int, int> EventStatisticChanged;

	public int score;
	public int bestScore;
	public int combo;
	public int maxCombo;
	public int cleanTimes;

    public int earnCoins
    {
        get
        {
            // Integer division: a score of 1234 earns 123 coins.
            return score / 10;
        }
    }

    public MTStatistic(MTPlayConfig config, int bestScore = 0)
    {
        playConfig = config;
        this.bestScore = bestScore;
        score = 0;
        combo = 0;
        maxCombo = 0;
        cleanTimes = 0;
    }

    public int MergeTile(int numberA, int numberB, bool doubleScore = false)
    {
        int num = numberA + numberB;
        // A merge that passes CleanNum scores nothing; for example 4 + 6 with combo 2 scores 10 +
        // 5 * 2 = 20, raises combo to 3, and doubles to 40 under double score, while 7 + 6 scores
        // 0 and resets combo.
        int realScore = num > playConfig.CleanNum ? 0 : num;
        // combo 计算
        if (num == playConfig.CleanNum)
        {
            realScore += playConfig.ComboBonus * combo;

            combo++;
            if (combo > maxCombo)
            {
                maxCombo = combo;
            }
            cleanTimes++;
        }
        else
        {
            combo = 0;
        }

        if (doubleScore)
        {
            realScore *= 2;
        }
        score += realScore;

        // 更新统计信息
        if (score > bestScore)
        {
            bestScore = score;
        }

        if(EventStatisticChanged != null)
        {
            // After a clear, combo - 1 is the combo before this merge; after a reset it is -1.
            EventStatisticChanged(realScore, combo - 1);
        }

        return realScore;
    }
}
