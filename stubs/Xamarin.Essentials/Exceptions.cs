// Stand-in for the Xamarin.Essentials exceptions the app catches. The stand-in device supports
// every feature the app uses and grants every permission, so nothing here throws them.
using System;

namespace Xamarin.Essentials
{
	public class FeatureNotSupportedException : NotSupportedException
	{
	}

	public class PermissionException : UnauthorizedAccessException
	{
	}
}
