// Stand-in for the AdMob plugin: no ad network is here. It keeps the ad unit ids, the one banner's position
// and whether an interstitial is ready, fills each request at once unless a test turns filling off, and logs
// what it shows.
using UnityEngine;

namespace admob
{
	public delegate void AdmobEventHandler(string eventName, string msg);

	public class AdSize
	{
		public int width, height;
		public AdSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
		public static AdSize Banner = new AdSize(320, 50);
	}

	public class AdPosition
	{
		public const int BOTTOM_CENTER = 2;
	}

	public class AdmobEvent
	{
		public const string onAdLoaded = "onAdLoaded";
		public const string onAdOpened = "onAdOpened";
		public const string onAdClosed = "onAdClosed";
	}

	public class Admob
	{
		static Admob instance = new Admob();
		public event AdmobEventHandler bannerEventHandler, interstitialEventHandler, rewardedVideoEventHandler;
		public string bannerId, interstitialId;
		// The shown banner's position; null when none is shown.
		public int? bannerPosition;
		// Off stands for a network with no ad to give.
		public bool fillsRequests = true;
		bool interstitialReady;

		public static Admob Instance()
		{
			return instance;
		}

		public void initAdmob(string bannerId, string interstitialId)
		{
			this.bannerId = bannerId;
			this.interstitialId = interstitialId;
		}

		public void showBannerRelative(AdSize size, int position, int marginY)
		{
			bannerPosition = position;
			Debug.Log("banner " + size.width + "x" + size.height + " shown at position " + position);
		}

		public void removeBanner()
		{
			bannerPosition = null;
			Debug.Log("banner removed");
		}

		public bool isInterstitialReady()
		{
			return interstitialReady;
		}

		public void loadInterstitial()
		{
			if (!fillsRequests)
				return;
			interstitialReady = true;
			interstitialEventHandler?.Invoke(AdmobEvent.onAdLoaded, "");
		}

		// Nobody is here to look at it, so the ad opens and closes at once.
		public void showInterstitial()
		{
			interstitialReady = false;
			Debug.Log("interstitial shown");
			interstitialEventHandler?.Invoke(AdmobEvent.onAdOpened, "");
			interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
		}
	}
}
