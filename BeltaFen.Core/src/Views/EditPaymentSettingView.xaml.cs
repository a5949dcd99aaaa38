/*
 * Code-behind for the payment settings screen. The add-card button loads the payment and user
 * settings, builds a Judo card-registration configuration from them, and then pushes either the
 * Judo card registration page or a separate card editing view, depending on the view model's
 * payment method. The Judo page reports its result to the view model's handler. Changing the
 * charge type picker shows or hides the credit card and charge account sections.
 */
using System;
using System.Linq;
using JudoDotNetXamarin;
using JudoPayDotNet.Models;
using BeltaFen.Core.Bootstrap;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Models;
using BeltaFen.Core.Templates;
using BeltaFen.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PaymentMethod = BeltaFen.Core.Models.PaymentMethod;

namespace BeltaFen.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EditPaymentSettingView
    {
        public EditPaymentSettingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Yields null when the BindingContext is not an EditPaymentSettingViewModel, and
        /// AddCreditCard_Click reads it without a check.
        /// </summary>
        public EditPaymentSettingViewModel ViewModel
        {
            get { return BindingContext as EditPaymentSettingViewModel; }
        }

        async void AddCreditCard_Click(object sender, EventArgs e)
        {
            // Both settings objects are awaited before the configuration is built, and
            // JudopayPaymentSettings, DriverCountryCode and the user settings are dereferenced
            // with no null check, so all must be present.
            var paymentService = AppContainer.Resolve<IPaymentSettingsService>();
            var paymentSettings = await paymentService.GetPaymentSettingsAsync();
            var userService = AppContainer.Resolve<IUserSettingsDataService>();
            var settings = await userService.GetUserSettingsAsync();


            // Currency resolves to CAD only for country code "CA"; "US" and every other code give
            // USD. The consumer reference is the user settings Id as text.
            var judo = new Judo()
            {
                JudoId = paymentSettings.JudopayPaymentSettings.JudoId,
                Token = paymentSettings.JudopayPaymentSettings.AppToken,
                Secret = paymentSettings.JudopayPaymentSettings.AppSecret,
                Environment = paymentSettings.JudopayPaymentSettings.IsSandbox ? JudoPayDotNet.Enums.JudoEnvironment.Sandbox : JudoPayDotNet.Enums.JudoEnvironment.Live,
                MaestroAccepted = false,
                Currency = paymentSettings.DriverCountryCode.Code == "CA" ? "CAD" : paymentSettings.DriverCountryCode.Code == "US" ? "USD" : "USD",
                Amount = 1.50M,
                AmexAccepted = !paymentSettings.DisableAMEX,
                AvsEnabled = paymentSettings.EnableAddressVerification,
                ConsumerReference = settings.Id.ToString(),
                Theme = new Theme
                {
                    PageTitle = "Card Details",
                    ButtonLabel = "Register Card",

                    ShowSecurityMessage = true,
                    SecurityMessageTextColor = Color.Black,

                    LabelActiveTextColor = Color.Black,
                    LabelInactiveTextColor = Color.DarkGray,
                    PlaceholderTextColor = Color.Gray,
                    ButtonTextColor = Color.FromHex("#000000"),
                    ButtonBackgroundColor = Color.FromHex("#1b335f"),
                    OverlayBackgroundColor = Color.Black.MultiplyAlpha(0.7),
                    BackgroundColor = Color.White,
                    ErrorTextColor = Color.DarkRed,
                }
            };

            // The Judo configuration is only handed on in this branch; the other branch ignores
            // it.
            if (ViewModel.PaymentMethod == PaymentMethod.Judopay)
            {
                var page = new RegisterCardPage(judo);
                // The view model's RegisterCardHandler receives the registration outcome from the
                // page.
                page.ResultHandler += ViewModel.RegisterCardHandler;

                if (Device.RuntimePlatform == Device.Android)
                {
                    // Only on Android, the page is moved down by a 50-unit top padding.
                    page.Padding = new Thickness(0, 50, 0, 0);
                }

                await Navigation.PushAsync(page);
            }

            else
            {
                var page = new EditCreditCardUpdatedView();
                await Navigation.PushAsync(page);
            }

        }
        public void SelectedChargeTypeChanged(object sender, EventArgs e)
        {
            // First() throws when no charge type's Display matches the picker text, and a null
            // selection fails before the lookup.
            var chargeTypeId = ChargeTypes.GetList().Where(x => x.Display == ValuePicker.SelectedItem.ToString()).First().Id;

            // Any charge type id not matched below leaves both sections' visibility as it was.
            if (ChargeTypes.PaymentInCar.Id == chargeTypeId)
            {
                CreditCards.IsVisible = false;
                ChargeAccounts.IsVisible = false;
            }
            else if (ChargeTypes.Account.Id == chargeTypeId)
            {
                CreditCards.IsVisible = false;
                ChargeAccounts.IsVisible = true;
            }
            else if (ChargeTypes.CardOnFile.Id == chargeTypeId)
            {
                CreditCards.IsVisible = true;
                ChargeAccounts.IsVisible = false;
            }
        }
    }
}
