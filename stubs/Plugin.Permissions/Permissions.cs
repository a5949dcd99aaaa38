// Stand-in for Plugin.Permissions: the phone's answer to a permission check. The stand-in device
// has granted the app every permission it asks about.
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions.Abstractions
{
	public enum Permission
	{
		LocationWhenInUse
	}

	public enum PermissionStatus
	{
		Granted
	}

	public interface IPermissions
	{
		Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);
	}
}

namespace Plugin.Permissions
{
	public static class CrossPermissions
	{
		public static IPermissions Current { get; } = new GrantedPermissions();
	}

	class GrantedPermissions : IPermissions
	{
		public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission) => Task.FromResult(PermissionStatus.Granted);
	}
}
