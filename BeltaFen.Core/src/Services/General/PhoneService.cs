/*
 * Opens the device's phone dialer and email composer through Plugin.Messaging and
 * Xamarin.Essentials. Failures are swallowed, so callers see no error when a device lacks the
 * feature.
 */
using Plugin.Messaging;
using BeltaFen.Core.Contracts.Services.General;
using System.Threading.Tasks;
using Xamarin.Essentials;
using System;
using System.Collections.Generic;
using System.IO;

namespace BeltaFen.Core.Services.General {
    public class PhoneService : IPhoneService
    {
        public void MakePhoneCall()
        {
            // Dials a fixed number through Plugin.Messaging rather than through the Essentials
            // dialer used by PlacePhoneCall.
            CrossMessaging.Current.PhoneDialer.MakePhoneCall("5550100123");
        }

        /// <summary>
        /// Marked async but awaits nothing, so the returned task is already complete once the
        /// dialer has been asked to open; null or blank numbers are caught and ignored.
        /// </summary>
        public async Task PlacePhoneCall(string number)
        {
            try
            {
                PhoneDialer.Open(number);
            }
            catch (ArgumentNullException)
            {
                // Number was null or white space
            }
            catch (FeatureNotSupportedException)
            {
                // Phone Dialer is not supported on this device.
            }
            catch (Exception)
            {
                // Other error has occurred.
            }
        }

        public async Task SendEmail(string subject, string body, List<string> recipients, string attachement)
        {
            try
            {
                var message = new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients,
                };


                // Null and empty attachment text add no attachment; text of only whitespace still
                // does.
                if (attachement != null && attachement != "") {

                    // The fixed name in the cache directory means each call overwrites the
                    // previous attachment file.
                    var attachmentFilename = "beltafen_info.txt";

                    var attachmentFilePath = Path.Combine(FileSystem.CacheDirectory, attachmentFilename);

                    File.WriteAllText(attachmentFilePath, attachement);

                    message.Attachments.Add(new EmailAttachment(attachmentFilePath));
                }

                // Only opens the composer, so the user still decides whether to send; any failure
                // is swallowed.
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException)
            {
                // Email is not supported on this device
            }
            catch (Exception)
            {
                // Some other exception occurred
            }
        }


    }
}
