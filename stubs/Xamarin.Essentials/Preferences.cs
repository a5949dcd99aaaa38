// Stand-in for Xamarin.Essentials Preferences: the app's key/value settings, kept in a JSON file in
// the user's data folder (BELTAFEN_DATA, or LocalApplicationData/BeltaFen), so they outlive a run
// as they outlive an app start on a phone. Every call reads and writes the file itself.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Xamarin.Essentials
{
	public static class Preferences
	{
		static readonly object _lock = new object();

		public static void Set(string key, string value) => Write(key, value == null ? null : new JValue(value));

		public static void Set(string key, bool value) => Write(key, new JValue(value));

		public static string Get(string key, string defaultValue)
		{
			var value = Read(key);
			return value != null && value.Type == JTokenType.String ? (string)value : defaultValue;
		}

		public static bool Get(string key, bool defaultValue)
		{
			var value = Read(key);
			return value != null && value.Type == JTokenType.Boolean ? (bool)value : defaultValue;
		}

		/// <summary>Removes every stored preference.</summary>
		public static void Clear()
		{
			lock (_lock)
			{
				if (File.Exists(FilePath))
					File.Delete(FilePath);
			}
		}

		static string FilePath => Path.Combine(DataFolder.Path, "preferences.json");

		static JToken Read(string key)
		{
			if (key == null)
				throw new ArgumentNullException(nameof(key));
			lock (_lock)
			{
				var all = Load();
				return all.TryGetValue(key, out var value) ? value : null;
			}
		}

		/// <summary>A null value removes the key.</summary>
		static void Write(string key, JToken value)
		{
			if (key == null)
				throw new ArgumentNullException(nameof(key));
			lock (_lock)
			{
				var all = Load();
				if (value == null)
					all.Remove(key);
				else
					all[key] = value;
				Directory.CreateDirectory(DataFolder.Path);
				File.WriteAllText(FilePath, JsonConvert.SerializeObject(all, Formatting.Indented));
			}
		}

		static Dictionary<string, JToken> Load()
		{
			if (!File.Exists(FilePath))
				return new Dictionary<string, JToken>();
			return JsonConvert.DeserializeObject<Dictionary<string, JToken>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JToken>();
		}
	}

	/// <summary>The app's own data folder on this machine.</summary>
	static class DataFolder
	{
		public static string Path
		{
			get
			{
				var folder = Environment.GetEnvironmentVariable("BELTAFEN_DATA");
				return string.IsNullOrEmpty(folder)
					? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BeltaFen")
					: folder;
			}
		}
	}
}
