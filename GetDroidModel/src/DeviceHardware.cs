using System.Collections.Generic;
using System.Linq;
using System.IO;
using Android.App;
using Android.OS;

namespace GetDroidModel
{
	public static class DeviceHardware
	{
		/// <summary>
		/// Lazy: the asset stays open only while enumerated; FirstOrDefault stops at the first
		/// match and disposing the enumerator closes the reader.
		/// </summary>
		static IEnumerable<string> ReadDeviceFile() {
			using (StreamReader reader = new StreamReader (Application.Context.Assets.Open("supported_devices.csv"))) {
				string line;

				while ((line = reader.ReadLine()) != null) {					
					yield return line;
				}				
			}
		}

		static Droid ParseLine(string line) {
			// Plain comma split without quote handling; fewer than four fields throws, and a comma
			// inside a name shifts columns.
			string[] fields = line.Split ('\x002C');

			return new Droid {
				Manufacturer = fields [0],
				MarketingName = fields [1],
				Device = fields [2],
				Model = fields [3]
			};
		}

		public static string GetModel(string defaultValue = "Unknown", bool includeManufacturer = false) {
			// supported_devices.csv
			//   Manufacturer   MarketingName   Device   Model
			var results = 
				from line in ReadDeviceFile()
				let droid = ParseLine(line)
				where droid.Model == Build.Model || droid.Device == Build.Model
				select droid;

			// The first matching line wins.
			Droid result = results.FirstOrDefault ();

			if (result == null)
				return defaultValue;

			// An empty marketing name falls back to the model code.
			string modelName = result.MarketingName == "" ? 
				result.Model : result.MarketingName;

			// we may choose not to include the manufacturer
			// in the model name because it's already in
			// the model name.
			// 
			// For example, Motorola phones include Motorola 
			// in the model name.
			if(includeManufacturer && !modelName.StartsWith(result.Manufacturer, System.StringComparison.OrdinalIgnoreCase))
				return string.Format ("{0} {1}", result.Manufacturer, modelName);
			else
				return modelName;
		}
	}
}
