/*
 * Declares one method that closes the running application.
 */
namespace BeltaFen.Core.Contracts.Services.General
{
    public interface ICloseApplication
    {
        void closeApplication();
    }
}
