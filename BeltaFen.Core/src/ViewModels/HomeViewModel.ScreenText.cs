/*
 * Fills the home screen's texts from stored settings. The user's ChargeTypeId is matched against
 * the reference payment list to get that payment's display label. That label is mapped back to its
 * key through PaymentTypeConstants.DisplayValues, and the key is passed to SetPaymentText. Then a
 * greeting is built from the first word of the user's name. Any exception inside the method ends
 * it without rethrowing, which leaves the later texts unset.
 */
using Plugin.LocalNotifications;
using Polly;
using System;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Net.Sockets;
using System.Threading.Tasks;
using BeltaFen.Core.Contracts.Services.Data;
using BeltaFen.Core.Contracts.Services.General;
using BeltaFen.Core.Enumerations;
using BeltaFen.Core.Exceptions;
using BeltaFen.Core.Extensions;
using BeltaFen.Core.Models;
using BeltaFen.Core.ViewModels.Base;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using PhoneNumbers;

namespace BeltaFen.Core.ViewModels
{
    public partial class HomeViewModel : ViewModelBase
    {
        #region Public Properties

        public async Task SetupScreenText()
        {
            try
            {
                Console.WriteLine("Start setup screen text....");
                var userSettings = await _userSettingsDataService.GetUserSettingsAsync();
                var referenceSettings = await _systemSettingsDataService.GetReferenceSettingsAsync();
                // SingleOrDefault yields null when no payment has the id, and the
                // null-conditionals carry null through when either settings object or list is
                // null; two payments sharing the id throw, which is caught below.
                string paymentDisplayString = referenceSettings?.PaymentsList?.SingleOrDefault(p => p.Id == userSettings.Settings.ChargeTypeId)?.Display;
                // The reference data gives the type's label; the payment text goes by its name.
                paymentDisplayString = Constants.PaymentTypeConstants.DisplayValues.FirstOrDefault(v => v.Value == paymentDisplayString).Key;
                await SetPaymentText(paymentDisplayString);
                if (IsServiceClient)
                {
                    // Service clients and others differ only in the opening word: a name of "Sam
                    // Smith" gives "OK Sam," or "Hi Sam,".
                    GreetingLabel = "OK " + userSettings.Settings.Name.Split(' ')[0] + ",";
                }
                else
                {
                    GreetingLabel = "Hi " + userSettings.Settings.Name.Split(' ')[0] + ",";
                }
                Console.WriteLine("End setup screen text....");
            }
            catch
            {
            }
        }
        #endregion
    }
}
