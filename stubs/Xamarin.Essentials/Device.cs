// Stand-in for Xamarin.Essentials DeviceInfo, DeviceDisplay, AppInfo and FileSystem as an Android
// phone gives them: platform Android, a phone idiom, the model code from BELTAFEN_DEVICE_MODEL, a
// phone-sized portrait display (1080 pixels wide at density 3, as the Forms host stand-in), the
// running program's name and version, and a cache folder in the user's data folder.
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
	public enum DevicePlatform
	{
		Android,
		iOS
	}

	public enum DeviceIdiom
	{
		Phone
	}

	public static class DeviceInfo
	{
		public static DevicePlatform Platform => DevicePlatform.Android;

		public static DeviceIdiom Idiom => DeviceIdiom.Phone;

		public static string Model => Environment.GetEnvironmentVariable("BELTAFEN_DEVICE_MODEL") ?? string.Empty;
	}

	public enum DisplayOrientation
	{
		Portrait,
		Landscape
	}

	public readonly struct DisplayInfo
	{
		public DisplayInfo(double width, double density, DisplayOrientation orientation)
		{
			Width = width;
			Density = density;
			Orientation = orientation;
		}

		/// <summary>Width in pixels.</summary>
		public double Width { get; }

		public double Density { get; }

		public DisplayOrientation Orientation { get; }
	}

	public class DisplayInfoChangedEventArgs : EventArgs
	{
		public DisplayInfoChangedEventArgs(DisplayInfo displayInfo)
		{
			DisplayInfo = displayInfo;
		}

		public DisplayInfo DisplayInfo { get; }
	}

	public static class DeviceDisplay
	{
		public static DisplayInfo MainDisplayInfo => new DisplayInfo(1080, 3, DisplayOrientation.Portrait);

		/// <summary>The stand-in's display never turns or changes, so this is never raised.</summary>
		public static event EventHandler<DisplayInfoChangedEventArgs> MainDisplayInfoChanged
		{
			add { }
			remove { }
		}
	}

	public static class AppInfo
	{
		static Assembly App => Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly;

		public static string Name => App.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? App.GetName().Name;

		public static string VersionString => App.GetName().Version.ToString(3);

		public static string BuildString => App.GetName().Version.Revision.ToString();
	}

	public static class FileSystem
	{
		public static string CacheDirectory
		{
			get
			{
				var folder = Path.Combine(DataFolder.Path, "cache");
				Directory.CreateDirectory(folder);
				return folder;
			}
		}
	}
}
