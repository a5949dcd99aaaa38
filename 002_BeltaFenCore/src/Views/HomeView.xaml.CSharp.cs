using BeltaFen.Core.ViewModels;
using Autofac;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using BeltaFen.Core.Services;
using BeltaFen.Core.Services.Interfaces;
using Xamarin.Forms.Internals;
using System.Reactive.Linq;
using System.Reactive;
using BeltaFen.Core.ValueConverters;
using Acr.UserDialogs;
using BeltaFen.Core.Api;
using Polly;
using BeltaFen.Core.Models;

namespace BeltaFen.Core.Views
{
    public partial class HomeView
    {
    }
}
