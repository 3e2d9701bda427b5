/*
 * Rolls a random reward for watching an ad. One draw decides between coins and a power-up. A
 * second draw splits the power-ups by cumulative thresholds, and every power-up award has amount
 * 1.
 */
using UnityEngine;

public class MTADAwardGenerator {
    public enum Type {
        Coins,
        PuDoubleScore,
        PuBomb,
        PuFreezeTime
    }

    public static float CoinProbability = 0.9f;
    public static float DoubleScoreProbability = 0.5f;
    public static float BombProbability = 0.3f;
    public static float FreezeTimeProbability = 0.2f;
    public static int AwardCoinsMin = 10;
    public static int AwardCoinsMax = 100;

    public static void GenerateAward(out Type type, out int amount) {
        type = Type.Coins;
        amount = 10;  // default
        MTRandom random = new MTRandom();

        float value = random.value();
        Debug.LogFormat("----------  {0}", value);
        if (value < CoinProbability)
        {
            type = Type.Coins;
            // The coin amount comes from MTRandom.RangeNorm over AwardCoinsMin to AwardCoinsMax,
            // truncated to int.
            amount = (int)random.RangeNorm(AwardCoinsMin, AwardCoinsMax, 0.3f);

        } else {
            float value2 = random.value();
            if (value2 < DoubleScoreProbability)
            {
                type = Type.PuDoubleScore;

            } else if (value2 < DoubleScoreProbability + BombProbability)
            {
                type = Type.PuBomb;

            } else {
                type = Type.PuFreezeTime;
            }
            amount = 1;
        }
    }
}
