/*
 * Declares one method that hides the on-screen keyboard.
 */
namespace BeltaFen.Core.Contracts.Services.General
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
