using SmartLocalization;
using UnityEngine;

namespace BrideRia
{
	/// <summary>
	/// The persistent "Game" object. The managers sit on the same GameObject; the object lives
	/// across scenes, and BaseScene looks it up by that name.
	/// </summary>
	public class Game : MonoBehaviour
	{
		public static Game instance;
		public static AudioManager audioManager;
		public static LanguageManager languageManager;
		public static GCManager gcManager;
		public static PromoteManager promoteManager;
		/// <summary>
		/// Where FeedbackDialog posts; set by whoever starts the game.
		/// </summary>
		public static string appCenterURL;

		public override void OnAwake()
		{
			base.OnAwake();
			instance = this;
			audioManager = GetComponent<AudioManager>();
			gcManager = GetComponent<GCManager>();
			promoteManager = GetComponent<PromoteManager>();
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// Loads the game's own data (the language table), then calls done.
		/// </summary>
		public void loadConfig(System.Action done)
		{
			languageManager = LanguageManager.Instance;
			done();
		}
	}
}
