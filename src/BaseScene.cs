/*
 * If no Game object exists, remembers this scene as LoadingScene's first scene and loads
 * LoadingScene.
 */
using BrideRia;
using SmartLocalization;
using UnityEngine;

public class BaseScene : BrideRia.Scene {

	public override void OnAwake ()
	{
		base.OnAwake ();
		GameObject game = GameObject.Find ("Game");
		if (game == null) {
			LoadingScene.firstScene = sceneName;
			UnityEngine.SceneManagement.SceneManager.LoadScene (typeof(LoadingScene).Name);
		}
	}
}
