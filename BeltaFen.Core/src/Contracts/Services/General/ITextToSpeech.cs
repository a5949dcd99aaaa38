/*
 * Declares one method that reads the given text aloud.
 */
namespace BeltaFen.Core.Contracts.Services.General
{
    public interface ITextToSpeech
    {
        void ReadText(string text);
    }
}
