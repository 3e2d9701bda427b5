/// <summary>
/// Holds the tuning numbers for one game mode, filled in the constructor from Game.model. MTBoard
/// reads CleanNum, StartCount, CreateCount and the interval settings to pace tile creation, and
/// MTStatistic reads CleanNum and ComboBonus for scoring. The two modes share the clear value,
/// combo and flat-stretch settings but differ in start count, interval and coin chance; Drop waits
/// 4.0 seconds shrinking by 0.9, Pop waits 2.0 shrinking by 0.8.
/// </summary>
public class MTPlayConfig
{
    public int CleanNum;                    // 消除数值
    public int StartCount;                  // 初始方块个数
    public int CreateCount;               // 每组数量

    public float CreateInterval;            // 生成时间
    public int IntervalChangePeriod;        // 间隔变化周期
    public int FlatStartNum;                // 开始的n轮不变
    public int FlatLastNum;                 // 结束的n轮不变
    public float IntervalChangeRate;        // 间隔变化比率
    public float CoinProbability;			// 金币概率

    public int ComboBonus;					// combo奖励
    public int MaxCombo;					// 最高combo数
    public float ADCoinProbability;			// 看广告获得金币概率
    public int MinScoreTobeAwarded;			// 最小游戏奖励的分数

    /// <summary>
    /// A mode other than Drop or Pop leaves every field at its default of zero.
    /// </summary>
    public MTPlayConfig()
    {
        if(Game.model == Game.Model.Drop)
		{
            CleanNum = 10;                      // 消除数值
            StartCount = 8;                     // 初始方块个数
            CreateCount = 2;						// 每组数量

            CreateInterval = 4.0f;             // 生成时间
            IntervalChangePeriod = 15;          // 间隔变化周期
            FlatStartNum = 30;                  // 开始的n轮不变
            FlatLastNum = 30;                   // 结束的n轮不变
            IntervalChangeRate = 0.9f;            // 间隔变化比率

            CoinProbability = 0.1f;				// 金币概率
            ComboBonus = 5;						// combo奖励
            MaxCombo = 8;						// 最高combo数
            ADCoinProbability = 0.9f;			// 看广告获得金币概率
            MinScoreTobeAwarded = 1000;			// 最小游戏奖励的分数
        }
        else if(Game.model == Game.Model.Pop)
		{
            CleanNum = 10;                      // 消除数值
            StartCount = 6;                     // 初始方块个数
            CreateCount = 2;						// 每组数量

            CreateInterval = 2.0f;             // 生成时间
            IntervalChangePeriod = 15;          // 间隔变化周期
            FlatStartNum = 30;                  // 开始的n轮不变
            FlatLastNum = 30;                   // 结束的n轮不变
            IntervalChangeRate = 0.8f;            // 间隔变化比率

            CoinProbability = 0.05f;				// 金币概率
            ComboBonus = 5;						// combo奖励
            MaxCombo = 8;						// 最高combo数
            ADCoinProbability = 0.9f;			// 看广告获得金币概率
            MinScoreTobeAwarded = 1000;			// 最小游戏奖励的分数
        }
    }
}
