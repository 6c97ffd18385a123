// Stand-in for Xamarin.Android's Mono.Android bindings and the Android support library: namespaces
// Android.OS, Android.Util, Android.Net, Android.Telephony, Android.Provider, Android.Runtime,
// Android.Support.V4.App, Java.Util and Java.Net, with the stand-in device's own fixed values.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace Android.OS
{
	public class Bundle
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public object Get(string key) => values.TryGetValue(key, out var value) ? value : null;
		internal void Put(string key, object value) => values[key] = value;
	}

	public static class Build
	{
		public static readonly string Host = "standin-host";
		public static readonly string Brand = "StandIn";
		public static readonly string Model = "Device 1";

		public static class VERSION
		{
			public static readonly string Release = "4.4.2";
		}
	}
}

namespace Android.Util
{
	public static class Log
	{
		public static void Verbose(string tag, string msg) => Write("V", tag, msg);
		public static void Debug(string tag, string msg) => Write("D", tag, msg);
		public static void Info(string tag, string msg) => Write("I", tag, msg);
		public static void Info(string tag, string format, params object[] args) => Write("I", tag, string.Format(format, args));
		public static void Warn(string tag, string msg) => Write("W", tag, msg);
		public static void Error(string tag, string msg) => Write("E", tag, msg);

		/// <summary>
		/// Entries go to standard error as "priority/tag: message" in this stub, whereas Android
		/// writes them to the system log.
		/// </summary>
		static void Write(string priority, string tag, string msg) => Console.Error.WriteLine("{0}/{1}: {2}", priority, tag, msg);
	}
}

namespace Android.Net
{
	public class ConnectivityManager
	{
		/// <summary>
		/// This stub never gives null here and always reports a connection, whereas on Android
		/// ActiveNetworkInfo is null when no network is active and IsConnected follows the actual
		/// link.
		/// </summary>
		public NetworkInfo ActiveNetworkInfo { get; } = new NetworkInfo();
	}

	public class NetworkInfo
	{
		public bool IsConnected => true;
	}
}

namespace Android.Telephony
{
	public class TelephonyManager
	{
		public string DeviceId => "356938035643809";
		public string SimSerialNumber => "8954079144214321987";
	}
}

namespace Android.Provider
{
	public static class Settings
	{
		public static class Secure
		{
			public const string AndroidId = "android_id";

			public static string GetString(ContentResolver resolver, string name) => name == AndroidId ? "5f2a9c03e7b14d68" : null;
		}
	}
}

namespace Android.Runtime
{
	public static class ResourceIdManager
	{
		static bool updated;

		/// <summary>Calls the app's Resource.UpdateIdValues() once, which sets the libraries' resource ids.</summary>
		public static void UpdateIdValues()
		{
			if (updated || Device.Resource == null)
				return;
			updated = true;
			Device.Resource.GetMethod("UpdateIdValues").Invoke(null, null);
		}
	}
}

namespace Android.Support.V4.App
{
	public static class NotificationCompat
	{
		public class Builder : IDisposable
		{
			readonly Notification notification = new Notification();

			public Builder(Context context) { }
			public Builder SetSmallIcon(int icon) { notification.SmallIcon = icon; return this; }
			public Builder SetContentTitle(string title) { notification.ContentTitle = title; return this; }
			public Builder SetContentText(string text) { notification.ContentText = text; return this; }
			public Builder SetSubText(string text) { notification.SubText = text; return this; }
			public Builder SetNumber(int number) { notification.Number = number; return this; }
			public Builder SetContentIntent(PendingIntent intent) { notification.ContentIntent = intent; return this; }
			public Builder SetAutoCancel(bool autoCancel) { notification.AutoCancel = autoCancel; return this; }
			public Builder SetOngoing(bool ongoing) { notification.Ongoing = ongoing; return this; }
			public Notification Build() => notification;
			public void Dispose() { }
		}
	}
}

namespace Java.Util
{
	public class UUID
	{
		readonly long mostSigBits, leastSigBits;

		public UUID(long mostSigBits, long leastSigBits)
		{
			this.mostSigBits = mostSigBits;
			this.leastSigBits = leastSigBits;
		}

		/// <summary>Java's form: 8-4-4-4-12 lowercase hex digits.</summary>
		public override string ToString()
		{
			var hex = mostSigBits.ToString("x16") + leastSigBits.ToString("x16");
			return string.Join("-", hex.Substring(0, 8), hex.Substring(8, 4), hex.Substring(12, 4), hex.Substring(16, 4), hex.Substring(20));
		}
	}
}

namespace Java.Net
{
	public class MalformedURLException : Exception { }

	public class ConnectException : Exception { }
}
