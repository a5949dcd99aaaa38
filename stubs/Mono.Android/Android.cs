// Stand-in for the parts of Mono.Android (the Android SDK binding) that GetDroidModel calls:
// the application's assets and the device's model code. Assets are read from the Assets folder
// beside the running program; the model code comes from the BELTAFEN_DEVICE_MODEL setting.
using System;
using System.IO;

namespace Android.Content.Res
{
	public class AssetManager
	{
		public Stream Open(string fileName)
		{
			return File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName));
		}
	}
}

namespace Android.Content
{
	public class Context
	{
		public Res.AssetManager Assets { get; } = new Res.AssetManager();
	}
}

namespace Android.App
{
	public class Application
	{
		public static Content.Context Context { get; } = new Content.Context();
	}
}

namespace Android.OS
{
	public static class Build
	{
		public static string Model => Environment.GetEnvironmentVariable("BELTAFEN_DEVICE_MODEL") ?? string.Empty;
	}
}
