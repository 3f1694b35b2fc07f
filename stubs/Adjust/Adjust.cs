// Stand-in for the Adjust SDK (analytics) beside the project's com/adjust/sdk/AdjustEnum.cs: the
// config, events, attribution and the Android bridge. Nothing is sent anywhere: the bridge keeps
// the events it is given (AdjustAndroid.Tracked) while it is enabled and online.
using System;
using System.Collections.Generic;
using System.Linq;

namespace com.adjust.sdk
{
	/// <summary>
	/// Imitates the Adjust SDK's config, event, attribution and Android bridge types; the bridge
	/// sends nothing over the network and keeps tracked events in memory, holding them back while
	/// offline.
	/// </summary>
	public interface IAdjust
	{
		void start(AdjustConfig adjustConfig);
		void trackEvent(AdjustEvent adjustEvent);
		bool isEnabled();
		void setEnabled(bool enabled);
		void setOfflineMode(bool enabled);
		void setReferrer(string referrer);
		void onPause();
		void onResume();
	}

	public class AdjustConfig
	{
		public readonly string appToken;
		public readonly AdjustEnvironment environment;
		public AdjustLogLevel logLevel = AdjustLogLevel.Info;
		public bool eventBufferingEnabled;
		public string sceneName;
		Action<AdjustAttribution> attributionChangedDelegate;

		public AdjustConfig(string appToken, AdjustEnvironment environment)
		{
			this.appToken = appToken;
			this.environment = environment;
		}

		public void setLogLevel(AdjustLogLevel level) { logLevel = level; }
		public void setEventBufferingEnabled(bool enabled) { eventBufferingEnabled = enabled; }

		/// <summary>The delegate and the scene object the native side reports attribution to.</summary>
		public void setAttributionChangedDelegate(Action<AdjustAttribution> callback, string sceneName)
		{
			attributionChangedDelegate = callback;
			this.sceneName = sceneName;
		}

		public Action<AdjustAttribution> getAttributionChangedDelegate() { return attributionChangedDelegate; }
	}

	public class AdjustEvent
	{
		public readonly string eventToken;
		public double? revenue;
		public string currency;

		public AdjustEvent(string eventToken) { this.eventToken = eventToken; }

		public void setRevenue(double amount, string currency)
		{
			revenue = amount;
			this.currency = currency;
		}
	}

	public class AdjustAttribution
	{
		public string trackerToken;
		public string trackerName;
		public string network;
		public string campaign;
		public string adgroup;
		public string creative;
		public string clickLabel;

		/// <summary>From the native side's text: "key=value" pairs joined by '&amp;'.</summary>
		public AdjustAttribution(string text)
			: this(text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(pair => pair.Split(new[] { '=' }, 2))
				.Where(pair => pair.Length == 2)
				.GroupBy(pair => pair[0])
				.ToDictionary(g => g.Key, g => Uri.UnescapeDataString(g.Last()[1])))
		{
		}

		public AdjustAttribution(Dictionary<string, string> values)
		{
			values.TryGetValue("trackerToken", out trackerToken);
			values.TryGetValue("trackerName", out trackerName);
			values.TryGetValue("network", out network);
			values.TryGetValue("campaign", out campaign);
			values.TryGetValue("adgroup", out adgroup);
			values.TryGetValue("creative", out creative);
			values.TryGetValue("clickLabel", out clickLabel);
		}
	}

	public class AdjustAndroid : IAdjust
	{
		/// <summary>Every event kept, across bridges (the app makes one).</summary>
		public static readonly List<AdjustEvent> Tracked = new List<AdjustEvent>();

		AdjustConfig config;
		bool enabled = true;
		bool offline;
		bool paused;
		readonly List<AdjustEvent> buffered = new List<AdjustEvent>();

		public string Referrer { get; private set; }

		public void start(AdjustConfig adjustConfig) { config = adjustConfig; }

		/// <summary>
		/// Unlike the Adjust SDK, which passes the event to native Android code to send, this stub
		/// stores it in the static Tracked list, or in this bridge's buffer while offline; events
		/// arriving before start or while disabled are dropped.
		/// </summary>
		public void trackEvent(AdjustEvent adjustEvent)
		{
			if (config == null || !enabled) return;
			if (offline) buffered.Add(adjustEvent);
			else Tracked.Add(adjustEvent);
		}

		public bool isEnabled() { return enabled; }
		public void setEnabled(bool value) { enabled = value; }

		public void setOfflineMode(bool value)
		{
			offline = value;
			if (offline) return;
			Tracked.AddRange(buffered);
			buffered.Clear();
		}

		public void setReferrer(string referrer) { Referrer = referrer; }
		/// <summary>
		/// Nothing reads the paused flag, so pausing does not change tracking in this stub.
		/// </summary>
		public void onPause() { paused = true; }
		public void onResume() { paused = false; }
	}
}
