/*
 * Boot scene that loads the remote config for the "gp" tag and copies any ad unit ids, analytics
 * key and Apple id it contains over the defaults. It then starts analytics, loads the game config
 * and finally opens firstScene. firstScene defaults to HomeScene; BaseScene overwrites it when a
 * scene is opened without the Game object, so loading returns to that scene.
 */
using BrideRia;
using SmartLocalization;
using UnityEngine;

public class LoadingScene : BrideRia.Scene {

    private string _appleID = "YOUR_APPLE_ID";
    private string _UMengKey = "YOUR_UMENG_APP_KEY";    // 允许修改
    private string _channelID = "android";   	// 只能填写“ios”“android”“windows”
    private string _strOS = "gp";

	public static string firstScene = typeof(HomeScene).Name;

	public override void OnStart ()
	{
        base.OnStart();

            AppConfig.LoadConfig(this, _strOS, (JSONObject config) =>
            {
                // A null config is not treated as an error: the defaults are logged and the game
                // still starts.
                if (config != null)
                {
                    if (config["admobBanner"] != null)
                    {
                        Game.adManager.bannerUnitId_iOS = config["admobBanner"].str;
                        // The id is set before the change notification, so the ad manager sees the
                        // new value.
                        Game.adManager.BannerUnitIDChanged();
                    }

                    if (config["admobVideo"] != null)
                    {
                        Game.adManager.videoUnitId_iOS = config["admobVideo"].str;
                        Game.adManager.RewardVideoUnitIDChanged();
                    }

                    if (config["UMengKey"] != null)
                    {
                        _UMengKey = config["UMengKey"].str;
                    }

                    if (config["AppleID"] != null)
                    {
                        _appleID = config["AppleID"].str;
                    }
                    Debug.LogFormat("-------- config{0}", config.ToString());

                }

                string strConfig = string.Format("banner:{0}\n Interstitial:{1}\n Video:{2}\n UMeng:{3}\n AppleID:{4}", Game.adManager.bannerUnitId_iOS, Game.adManager.interstitialUnitId_iOS, Game.adManager.videoUnitId_iOS, _UMengKey, _appleID);
                Debug.Log(strConfig);

                GameStart();
            });

	}

    void GameStart()
    {
        Game.adManager.ShowBanner(false);
        Umeng.Analytics.StartWithAppKeyAndChannelId(_UMengKey, _channelID);
        Game.instance.loadConfig(() => 
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(firstScene);
        });
    }

    void OnDestroy()
    {
        Game.adManager.ShowBanner(true);
    }

    void OnGUI()
	{
		// Centers a 400×300 area: on a 1280×720 screen its corner sits at (440, 210).
		GUILayout.BeginArea(new Rect((Screen.width - 400)/2, (Screen.height - 300)/2, 400, 300));
		GUILayout.Label("Loading");
		GUILayout.EndArea();
	}
}
