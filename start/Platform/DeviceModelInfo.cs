/*
 * Reports the device model name by returning the result of DeviceHardware.GetModel() unchanged.
 */
using BeltaFen.Core.Contracts.Services.General;
using GetDroidModel;

namespace BeltaFen.Start.Platform
{
	public class DeviceModelInfo : IDeviceInfo
	{
		public string DeviceModelName()
		{
			return DeviceHardware.GetModel();
		}
	}
}
