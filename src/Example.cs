using UnityEngine;

/// <summary>
/// 初始化： 开启Log打印，初始化预置条件。
/// </summary>
/// 
/// <summary>
/// 关卡统计： 用于记录关卡相关统计事件。
/// </summary>
/// 
/// <summary>
/// 物品统计： 用于记录游戏中与玩家交易物品相关统计事件。
/// </summary>
/// 
/// <summary>
/// 货币统计： 用于记录游戏中与玩家交易货币相关统计事件。
/// </summary>
/// 
/// <summary>
/// 事件统计： 事件统计用于记录某个事件的计数、数组累加。共三个统计接口。
/// </summary>
/// 


public class Example : MonoBehaviour {

	/// <summary>
	/// Usage sample for the analytics plugin, showing how to start with a key and channel and turn
	/// logging on.
	/// </summary>
	void Start () {
		Umeng.Analytics.StartWithAppKeyAndChannelId ("app key", "App Store");
		Umeng.Analytics.SetLogEnabled (true);
	}

	void OnGUI(){

		// Each button marks the start or the completion of a level under a fixed placeholder level
		// name.
		if (GUI.Button (new Rect(150, 100, 500, 100),"StartLevel")) {
			/// <summary>
			/// 开始关卡：标记玩家进入关卡。
			/// </summary>
			/// <param name="level">Level Name.</param>
			Umeng.GA.StartLevel("your level name");
		}
		if (GUI.Button (new Rect(150, 300, 500, 100),"FinishLevel")) {
			/// <summary>
			/// 结束关卡：标记玩家已成功完成某一关卡
			/// </summary>
			/// <param name="level">Level Name.</param>
			Umeng.GA.FinishLevel("your level name");
        }
	}
}
