/*
 * Gives the app version as a string through one method.
 */
namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IAppVersionProvider
    {
        string AppVersion();
    }
}
