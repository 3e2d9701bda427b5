/*
 * Tracks launches in PlayerPrefs during Awake. A parsable first-run time marks a repeat launch;
 * otherwise the current UTC time is recorded as the first run. Every Awake then stores now as the
 * last run time and saves the count.
 */
namespace BrideRia {
  using System;
  using System.Globalization;
  using UnityEngine;
  using UnityEngine.Serialization;

  public class Usage : MonoBehaviour {
    private const string KeyFirstRunTime = "CapKeyFristRunTime";
    private const string KeyLastRunTime = "CapKeyLastRunTime";
    private const string KeyRunTimeCount = "CapKeyRunTimeCount";
    public bool isFirstRun;
    public DateTime firstRunTime;
    public DateTime lastRunTime;
    public int runTimeCount;

    public override void OnAwake() {
      string firstRunTimeStr = PlayerPrefs.GetString(KeyFirstRunTime);
      if (DateTime.TryParse(firstRunTimeStr, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out firstRunTime)) {
        string lastRunTimeStr = PlayerPrefs.GetString(KeyLastRunTime);
        DateTime.TryParse(lastRunTimeStr, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out lastRunTime);
        // For example, a stored count of 2 gives 3 for this launch. lastRunTime holds the previous
        // launch's time, because the new one is written afterwards.
        runTimeCount = PlayerPrefs.GetInt(KeyRunTimeCount) + 1;
      }
      else {
        //首次运行
        isFirstRun = true;
        firstRunTime = DateTime.UtcNow;
        runTimeCount = 1;
        // The round-trip "o" format keeps the UTC kind, so the RoundtripKind parse above restores
        // it.
        PlayerPrefs.SetString(KeyFirstRunTime, firstRunTime.ToString("o", CultureInfo.InvariantCulture));
      }

      PlayerPrefs.SetString(KeyLastRunTime,DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
      PlayerPrefs.SetInt(KeyRunTimeCount,runTimeCount);
      Debug.LogFormat("Usage:firstTime:{0},firstRunTime:{1},lastRunTime:{2},runTimeCount:{3}",isFirstRun,firstRunTime,lastRunTime,runTimeCount);
    }
  }
}
