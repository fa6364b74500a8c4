// Stand-in for the Heyzap ads SDK: no ad network is reached. A fetch always fills, a show prints what it
// shows and uses the ad up. Like the native SDK's, the reports reach the listeners later: they are queued,
// and the host hands them on once a frame with DeliverReports.
using System;
using System.Collections.Generic;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		private static readonly Queue<Action> reports = new Queue<Action>();

		public static void start(string publisherId, int options) { }

		internal static void Report(Action report) { reports.Enqueue(report); }

		public static void DeliverReports()
		{
			while (reports.Count > 0) reports.Dequeue()();
		}
	}

	internal class AdUnit
	{
		private readonly string shownText;
		private readonly bool incentivized;
		public Action<string, string> listener;
		public bool available;

		public AdUnit(string shownText, bool incentivized)
		{
			this.shownText = shownText;
			this.incentivized = incentivized;
		}

		public void Fetch()
		{
			available = true;
			Report("available");
		}

		public void Show()
		{
			if (!available) return;
			available = false;
			Console.WriteLine(shownText);
			Report("show");
			if (incentivized) Report("incentivized_result_complete");
			Report("hide");
		}

		private void Report(string state)
		{
			HeyzapAds.Report(() => { if (listener != null) listener(state, "default"); });
		}
	}

	public static class HZInterstitialAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		private static readonly AdUnit ad = new AdUnit("interstitial shown", false);

		public static void setDisplayListener(AdDisplayListener listener) { ad.listener = listener.Invoke; }
		public static bool isAvailable() { return ad.available; }
		public static void fetch() { ad.Fetch(); }
		public static void show() { ad.Show(); }
	}

	public static class HZIncentivizedAd
	{
		public delegate void AdDisplayListener(string state, string tag);
		private static readonly AdUnit ad = new AdUnit("rewarded video shown", true);

		public static void setDisplayListener(AdDisplayListener listener) { ad.listener = listener.Invoke; }
		public static bool isAvailable() { return ad.available; }
		public static void fetch() { ad.Fetch(); }
		public static void show() { ad.Show(); }
	}
}
