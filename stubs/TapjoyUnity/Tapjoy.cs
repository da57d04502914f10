// Stand-in for the Tapjoy ad SDK: content is blank and ready as soon as it is asked for, and showing it plays a whole video at once.
using System;

namespace TapjoyUnity
{
	public class TJPlacement
	{
		public static event Action<TJPlacement> OnRequestSuccess;
		public static event Action<TJPlacement, string> OnRequestFailure;
		public static event Action<TJPlacement> OnContentReady;
		public static event Action<TJPlacement> OnContentShow;
		public static event Action<TJPlacement> OnContentDismiss;
		bool ready;

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement();
		}

		public void RequestContent()
		{
			ready = true;
			if(OnRequestSuccess != null)
				OnRequestSuccess(this);
			if(OnContentReady != null)
				OnContentReady(this);
		}

		public bool IsContentAvailable()
		{
			return ready;
		}

		public void ShowContent()
		{
			ready = false;
			if(OnContentShow != null)
				OnContentShow(this);
			Tapjoy.PlayVideo();
			if(OnContentDismiss != null)
				OnContentDismiss(this);
		}
	}

	public static class Tapjoy
	{
		public static event Action OnVideoStart;
		public static event Action<string> OnVideoError;
		public static event Action OnVideoComplete;

		internal static void PlayVideo()
		{
			if(OnVideoStart != null)
				OnVideoStart();
			if(OnVideoComplete != null)
				OnVideoComplete();
		}
	}
}
