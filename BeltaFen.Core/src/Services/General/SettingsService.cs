/*
 * Stores the app's login and preference values in Xamarin.Essentials Preferences, with each typed
 * property mapped to one fixed key. String reads return an empty string for a missing key. The
 * credit-card warning flag is kept as text rather than as a bool.
 */
using System;
using Xamarin.Essentials;

using BeltaFen.Core.Contracts.Services.General;

namespace BeltaFen.Core.Services.General
{
    public class SettingsService : ISettingsService
    {
		const string UserName = "UserName";
		const string UserId = "UserId";
		const string SessionId = "SessionId";
		const string CountryCode = "CountryCode";
		const string PhoneNumber = "PhoneNumber";
		const string TermsAndConditions = "TermsAndConditions";
		const string PushDeviceToken = "PushDeviceToken";
		const string WarnAboutCC = "WarnAboutCC";
		const string TermsAndConditionsEtagKey = "TermsAndConditionsEtag";

		public SettingsService()
        {
		}

#region Generic Methods
		public void AddItem(string key, bool value)
		{
			Preferences.Set(key, value);
		}

		public void AddItem(string key, string value)
		{
			Preferences.Set(key, value);
		}

		/// <summary>
		/// Uses the enum member's name as the key, so renaming a ScreenType member loses its stored
		/// value.
		/// </summary>
		public void AddItem(ScreenType key, bool value)
		{
			Preferences.Set(key.ToString(), value);
		}


		/// <summary>
		/// Reads the key written by AddItem(ScreenType, bool), returning false by default.
		/// </summary>
		public bool GetItem(ScreenType key, bool @default = false)
		{
			return Preferences.Get(key.ToString(), @default);
		}

		public bool GetBoolItem(string key, bool @default = false)
		{
			return Preferences.Get(key.ToString(), @default);
		}

		public string GetItem(string key)
		{
			return Preferences.Get(key.ToString(), "");
		}

#endregion

		public string UserNameSetting
		{
			get { return GetItem(UserName); }
			set { AddItem(UserName, value); }
		}

		public bool WarnAboutCreditCard
		{
			get 
			{ 
				// The setter stores the flag as text: true.ToString() writes "True", which
				// Convert.ToBoolean reads back. A missing or empty value makes the property
				// default to true.
				var value = GetItem(WarnAboutCC);

				if (String.IsNullOrEmpty(value))
					return true;

				return Convert.ToBoolean(value); 
			}
			set { AddItem(WarnAboutCC, value.ToString()); }
		}

		public string UserIdSetting
		{
			get { return GetItem(UserId); }
			set { AddItem(UserId, value); }
		}

		public string CountryCodeSetting
		{
			get { return GetItem(CountryCode); }
			set { AddItem(CountryCode, value); }
		}

		public string PhoneNumberSetting
		{
			get { return GetItem(PhoneNumber); }
			set { AddItem(PhoneNumber, value); }
		}

		public string PushDeviceTokenSetting
		{
			get { return GetItem(PushDeviceToken); }
			set { AddItem(PushDeviceToken, value); }
		}

		/// <summary>
		/// Read by AuthenticationService.IsUserAuthenticated and sent with every authenticated
		/// AddressService request.
		/// </summary>
		public string SessionIdSetting
		{
			get { return GetItem(SessionId); }
			set { AddItem(SessionId, value); }
		}

		public string TermsAndConditionsAcknowledgement
		{
			get { return GetItem(TermsAndConditions); }
			set { AddItem(TermsAndConditions, value); }
		}

		public string TermsAndConditionsEtag
		{
			get { return GetItem(TermsAndConditionsEtagKey); }
			set { AddItem(TermsAndConditionsEtagKey, value); }
		}
    }
}
