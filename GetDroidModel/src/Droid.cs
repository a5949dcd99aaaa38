namespace GetDroidModel
{
	/// <summary>
	/// One row of supported_devices.csv.
	/// </summary>
	public class Droid
	{
		public string Manufacturer { get; set; }
		public string MarketingName { get; set; }
		public string Device { get; set; }
		public string Model { get; set; }
	}
}
