using System.Reactive.Subjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
// XAML Performance: https://aka.ms/xamarinforms-startup-optimization

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HomeView : ContentPage
    {
    }
}
