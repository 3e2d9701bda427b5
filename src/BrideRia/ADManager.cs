using System;
using GoogleMobileAds.Api;
using UnityEngine;

namespace BrideRia
{
	public class ADManager : MonoBehaviour
	{
		public enum VideoStatus
		{
			None = 0,
			Loading = 1,
			LoadedSuccess = 2,
			LoadedFailed = 3,
			Playing = 4,
			Closed = 5,
			Rewarded = 6
		}

		public System.Action<string, int> actionRewardVideo;

		public string bannerUnitId_iOS;

		public string videoUnitId_iOS;

		public string interstitialUnitId_iOS;

		public string bannerUnitId_Android;
			
		public string videoUnitId_Android;

		public string interstitialUnitId_Android;

		private BannerView bannerView;

		private InterstitialAd interstitialAd;

		private RewardBasedVideoAd rewardBasedVideo;

		public bool showBanner = true;
			
		private Dialog indicator;

		private ADManager.VideoStatus videoStatus;

		public override void OnStart ()
		{
			base.OnStart ();
			this.RequestBanner ();
			this.RequestInterstitial ();
			this.RequestRewardBasedVideo ();
		}

		public override void OnUpdate ()
		{
			base.OnUpdate ();
			if (this.videoStatus != ADManager.VideoStatus.None) {
				this.UpdateVideoStatus ();
			}
		}

		public void ShowBanner (bool show)
		{
			this.showBanner = show;
			if (this.showBanner) {
				this.bannerView.Show ();
			} else {
				this.bannerView.Hide ();
			}
		}

		private void RequestBanner ()
		{
#if UNITY_IOS
			string adUnitId = this.bannerUnitId_iOS;

#elif UNITY_ANDROID
			string adUnitId = this.bannerUnitId_Android;
#else
        string adUnitId = "unexpected_platform";
#endif

			// Clean up banner before reusing

			if (bannerView != null) {
				bannerView.Destroy ();
			}

			// Create a smart banner at the bottom of the screen.
			bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

			// Create an empty ad request.
			AdRequest request = new AdRequest.Builder ()
				.Build ();

			// Load the banner with the request.
			this.bannerView.LoadAd(request);

			if (this.showBanner) {
				this.bannerView.Show ();
			} else {
				this.bannerView.Hide ();
			}
		}

		public void ShowInterstitial () 
		{
			if (this.interstitialAd.IsLoaded ()) {
				this.interstitialAd.Show ();
			} else {
				this.interstitialAd.LoadAd(new AdRequest.Builder ()
					.Build ());
			}
		}

		private void RequestInterstitial ()
		{
			#if UNITY_IOS
			string adUnitId = this.interstitialUnitId_iOS;
			#elif UNITY_ANDROID
			string adUnitId = this.interstitialUnitId_Android;
			#else
			string adUnitId = "unexpected_platform";
			#endif
			if (this.interstitialAd != null) {
				this.interstitialAd.Destroy ();
			}
			this.interstitialAd = new InterstitialAd (adUnitId);
			AdRequest request_interstitial = new AdRequest.Builder ()
				.Build ();
			this.interstitialAd.LoadAd (request_interstitial);
			this.interstitialAd.OnAdClosed += HandleInterstitialClosed;
		}

		public void HandleInterstitialClosed (object sender, EventArgs args)
		{
			if (this.interstitialAd.IsLoaded () == true) {
				return;
			}
			AdRequest request_interstitial = new AdRequest.Builder ()
				.Build ();
			this.interstitialAd.LoadAd (request_interstitial);
		}

		public void ShowVideo (System.Action<string, int> done)
		{
			this.indicator = UI.ShowIndicator (null);
			this.actionRewardVideo = done;

			if (this.rewardBasedVideo.IsLoaded ()) {
				this.rewardBasedVideo.Show ();
			} else {
				// Request a new rewarded video
				this.LoadVideo ();
			}
		}

		private void LoadVideo ()
		{
			//根据平台获取不同的Unit ID
			#if UNITY_IOS
			string adUnitId = this.videoUnitId_iOS;
			#elif UNITY_ANDROID
			string adUnitId = this.videoUnitId_Android;
			#else
			string adUnitId = "unexpected_platform";
			#endif
			
			// Request a new rewarded video
			AdRequest request_reward = new AdRequest.Builder ()
				.Build ();
			this.rewardBasedVideo.LoadAd (request_reward, adUnitId);

			this.videoStatus = ADManager.VideoStatus.Loading;
		}

		private void RequestRewardBasedVideo ()
		{
			// Get singleton reward based video ad reference.
			this.rewardBasedVideo = RewardBasedVideoAd.Instance;
			this.LoadVideo ();

			//RewardBasedVideoAd Events
			this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
			//Called when an ad request failed to load.
			this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
			//Called when the ad starts to play.
			this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
			//Called when the ad rewards the user.
			this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
			//Called when the ad is closed.
			this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
		}
			
		public void HandleRewardBasedVideoLoaded (object sender, EventArgs args)
		{
			Debug.Log (">>>>> HandleRewardBasedVideoLoaded");
			this.videoStatus = ADManager.VideoStatus.LoadedSuccess;
		}

		public void HandleRewardBasedVideoFailedToLoad (object sender, AdFailedToLoadEventArgs args)
		{
			Debug.Log (">>>>> HandleRewardBasedVideoFailedToLoad");
			this.videoStatus = ADManager.VideoStatus.LoadedFailed;
		}

		public void HandleRewardBasedVideoStarted (object sender, EventArgs args)
		{
			Debug.Log (">>>>> HandleRewardBasedVideoStarted");
			this.videoStatus = ADManager.VideoStatus.Playing;
		}

		public void HandleRewardBasedVideoRewarded (object sender, Reward args)
		{
			Debug.Log (">>>>> HandleRewardBasedVideoRewarded");
			this.videoStatus = ADManager.VideoStatus.Rewarded;
		}

		public void HandleRewardBasedVideoClosed (object sender, EventArgs args)
		{
			Debug.Log (">>>>> HandleRewardBasedVideoClosed");
			if (this.videoStatus != ADManager.VideoStatus.Rewarded) {
				this.videoStatus = ADManager.VideoStatus.Closed;
			}
		}

		private void UpdateVideoStatus ()
		{
			switch (this.videoStatus) {
			case ADManager.VideoStatus.LoadedSuccess: 
				{
					if (this.actionRewardVideo != null) {
						this.videoStatus = ADManager.VideoStatus.Playing;
						this.rewardBasedVideo.Show ();
					} else {
						this.videoStatus = ADManager.VideoStatus.None;
					}
					break;
				}
			case ADManager.VideoStatus.LoadedFailed:
				{
					if (this.actionRewardVideo != null) {
						this.actionRewardVideo ("error", 0);
						this.actionRewardVideo = null;
						if (this.indicator != null) {
							this.indicator.DestroyGameObject ();
							this.indicator = null;
						}
					}
					this.videoStatus = ADManager.VideoStatus.None;
					break;
				}
			case ADManager.VideoStatus.Closed:
			case ADManager.VideoStatus.Rewarded:
				{
					if (this.actionRewardVideo != null) {
						bool rewarded = this.videoStatus == ADManager.VideoStatus.Rewarded;
						this.actionRewardVideo (rewarded ? string.Empty : "closed", rewarded ? 1 : 0);
						this.actionRewardVideo = null;
						if (this.indicator != null) {
							this.indicator.DestroyGameObject ();
							this.indicator = null;
						}
					}
					this.videoStatus = ADManager.VideoStatus.None;
					break;
				}
			}
		}
			
		// Banner GoogleAD------------------------------------------------------------------------------------------------------
		public void BannerUnitIDChanged ()
		{
			this.RequestBanner ();
		}

		// Interstitial GoogleAD------------------------------------------------------------------------------------------------------
		public void InterstitialUnitIDChanged ()
		{
			this.RequestInterstitial ();
		}

		// Reward Video GoogleAD------------------------------------------------------------------------------------------------------
		public void RewardVideoUnitIDChanged ()
		{
			this.RequestRewardBasedVideo ();
		}
	}
}
