// Stand-in for the Plugin.DeviceInfo package: the stand-in device's platform is Android.
namespace Plugin.DeviceInfo
{
	public enum Platform { Android, iOS, WindowsPhone, Windows }

	public interface IDeviceInfo
	{
		Platform Platform { get; }
	}

	public static class CrossDeviceInfo
	{
		public static IDeviceInfo Current { get; } = new AndroidDeviceInfo();

		class AndroidDeviceInfo : IDeviceInfo
		{
			public Platform Platform => Platform.Android;
		}
	}
}
