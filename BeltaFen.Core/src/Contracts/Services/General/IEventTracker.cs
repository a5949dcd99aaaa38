using System.Collections.Generic;

namespace BeltaFen.Core.Contracts.Services.General
{
    /// <summary>
    /// The platform's analytics event sink.
    /// </summary>
    public interface IEventTracker
    {
        void SendEvent(string eventName, Dictionary<string, string> parameters);
    }
}
