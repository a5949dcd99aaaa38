using Xamarin.Forms;

namespace BeltaFen.Core.Effects
{
    /// <summary>
    /// Adds a clear button to an entry where the platform has an effect registered under
    /// "BeltaFen.ClearEntryEffect"; elsewhere it does nothing.
    /// </summary>
    public class ClearEntryEffect : RoutingEffect
    {
        public ClearEntryEffect() : base("BeltaFen.ClearEntryEffect")
        {
        }
    }
}
