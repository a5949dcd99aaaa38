/*
 * Gives the device model name as a string.
 */
namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IDeviceInfo
    {
        string DeviceModelName();
    }
}
