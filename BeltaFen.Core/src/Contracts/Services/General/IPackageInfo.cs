/*
 * Exposes read-only platform, platform details, version and user agent strings.
 */
namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IPackageInfo
    {
        string Platform { get; }

        string PlatformDetails { get; }

        string Version { get; }

        string UserAgent { get; }
    }
}
