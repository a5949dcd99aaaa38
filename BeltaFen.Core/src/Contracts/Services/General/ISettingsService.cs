namespace BeltaFen.Core.Contracts.Services.General
{
    public enum ScreenType
    {
        MainMap,
        SelectVehicle,
        ConfirmOrder,
        OrderStatus,
        Menu,
    }

    public interface ISettingsService
    {
        string UserNameSetting { get; set; }

        string UserIdSetting { get; set; }

        string SessionIdSetting { get; set; }

        string CountryCodeSetting { get; set; }

        string PhoneNumberSetting { get; set; }

        string TermsAndConditionsAcknowledgement { get; set; }

        string PushDeviceTokenSetting { get; set; }

        void AddItem(string key, string value);

        string GetItem(string key);

        /// <summary>
        /// Bools stored under a string key are read with GetBoolItem, under a ScreenType key with
        /// GetItem; both return false by default.
        /// </summary>
        void AddItem(string key, bool value);
        void AddItem(ScreenType key, bool value);

        bool GetItem(ScreenType key, bool @default = false);

        bool GetBoolItem(string key, bool @default = false);

        bool WarnAboutCreditCard { get; set; }

        string TermsAndConditionsEtag { get; set; }
    }
}
