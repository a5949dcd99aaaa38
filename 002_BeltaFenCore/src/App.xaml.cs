using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace BeltaFen.Core
{
    public partial class App : Application
    {
    }
}
