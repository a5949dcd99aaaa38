/*
 * Checks how a device's model code is turned into a display name, by DeviceModelInfo and by
 * DeviceHardware.GetModel. ModelOf sets the BELTAFEN_DEVICE_MODEL variable for the length of one
 * read and puts the earlier value back in finally, also when the read throws.
 */
using System;
using BeltaFen.Start.Platform;
using GetDroidModel;
using Xunit;

namespace BeltaFen.Tests
{
	// The model code comes from a process-wide setting, so these run one at a time.
	[Collection("Device model")]
	public class DeviceModelTests
	{
		static string ModelOf(string modelCode, Func<string> read)
		{
			var before = Environment.GetEnvironmentVariable("BELTAFEN_DEVICE_MODEL");
			Environment.SetEnvironmentVariable("BELTAFEN_DEVICE_MODEL", modelCode);
			try { return read(); }
			finally { Environment.SetEnvironmentVariable("BELTAFEN_DEVICE_MODEL", before); }
		}

		[Fact]
		public void HeadNamesTheDeviceFromTheAsset()
		{
			Assert.Equal("Galaxy S9", ModelOf("SM-G960F", () => new DeviceModelInfo().DeviceModelName()));
			// The device code matches as well as the model code.
			Assert.Equal("Pixel 4a", ModelOf("sunfish", () => new DeviceModelInfo().DeviceModelName()));
		}

		[Fact]
		public void ManufacturerIsPutInFrontUnlessTheNameStartsWithIt()
		{
			// The manufacturer goes in front only when the name doesn't already start with it.
			Assert.Equal("Samsung Galaxy S9", ModelOf("SM-G960F", () => DeviceHardware.GetModel(includeManufacturer: true)));
			Assert.Equal("Motorola Edge", ModelOf("motorola edge", () => DeviceHardware.GetModel(includeManufacturer: true)));
		}

		[Fact]
		public void EmptyMarketingNameGivesTheModelCode()
		{
			// With no marketing name listed, the model code itself is returned.
			Assert.Equal("Redmi Note 7", ModelOf("Redmi Note 7", () => DeviceHardware.GetModel()));
		}

		[Fact]
		public void UnlistedModelGivesTheDefault()
		{
			Assert.Equal("Unknown", ModelOf("XY-1234", () => new DeviceModelInfo().DeviceModelName()));
			// A code not in the list gives "Unknown" from DeviceModelName, and from GetModel the
			// default passed in.
			Assert.Equal("phone", ModelOf("XY-1234", () => DeviceHardware.GetModel("phone")));
		}
	}
}
