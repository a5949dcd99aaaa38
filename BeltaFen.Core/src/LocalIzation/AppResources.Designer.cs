namespace BeltaFen.Core.LocalIzation
{
    using System;
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BeltaFen.Core.LocalIzation.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ApplicationName {
            get {
                return ResourceManager.GetString("ApplicationName", resourceCulture);
            }
        }
        
        public static string Callbox_ApplicationName {
            get {
                return ResourceManager.GetString("Callbox.ApplicationName", resourceCulture);
            }
        }
        
        public static string GoogleMapKey {
            get {
                return ResourceManager.GetString("GoogleMapKey", resourceCulture);
            }
        }
        
        public static string Language {
            get {
                return ResourceManager.GetString("Language", resourceCulture);
            }
        }
        
        public static string LanguageCode {
            get {
                return ResourceManager.GetString("LanguageCode", resourceCulture);
            }
        }
        
        public static string TabBook {
            get {
                return ResourceManager.GetString("TabBook", resourceCulture);
            }
        }
        
        public static string TabLocations {
            get {
                return ResourceManager.GetString("TabLocations", resourceCulture);
            }
        }
        
        public static string TabHistory {
            get {
                return ResourceManager.GetString("TabHistory", resourceCulture);
            }
        }
        
        public static string TabSearch {
            get {
                return ResourceManager.GetString("TabSearch", resourceCulture);
            }
        }
        
        public static string TabFavorites {
            get {
                return ResourceManager.GetString("TabFavorites", resourceCulture);
            }
        }
        
        public static string TabContacts {
            get {
                return ResourceManager.GetString("TabContacts", resourceCulture);
            }
        }
        
        public static string TabPlaces {
            get {
                return ResourceManager.GetString("TabPlaces", resourceCulture);
            }
        }
        
        public static string Close {
            get {
                return ResourceManager.GetString("Close", resourceCulture);
            }
        }
        
        public static string GenericTitle {
            get {
                return ResourceManager.GetString("GenericTitle", resourceCulture);
            }
        }
        
        public static string NoConnectionTitle {
            get {
                return ResourceManager.GetString("NoConnectionTitle", resourceCulture);
            }
        }
        
        public static string NoConnectionMessage {
            get {
                return ResourceManager.GetString("NoConnectionMessage", resourceCulture);
            }
        }
        
        public static string FavoriteLocationsTitle {
            get {
                return ResourceManager.GetString("FavoriteLocationsTitle", resourceCulture);
            }
        }
        
        public static string NearbyPlacesTitle {
            get {
                return ResourceManager.GetString("NearbyPlacesTitle", resourceCulture);
            }
        }
        
        public static string BookItLaterButton {
            get {
                return ResourceManager.GetString("BookItLaterButton", resourceCulture);
            }
        }
        
        public static string LocationHistoryTitle {
            get {
                return ResourceManager.GetString("LocationHistoryTitle", resourceCulture);
            }
        }
        
        public static string HistoryViewTitle {
            get {
                return ResourceManager.GetString("HistoryViewTitle", resourceCulture);
            }
        }
        
        public static string LocationViewTitle {
            get {
                return ResourceManager.GetString("LocationViewTitle", resourceCulture);
            }
        }
        
        public static string SettingsViewTitle {
            get {
                return ResourceManager.GetString("SettingsViewTitle", resourceCulture);
            }
        }
        
        public static string DefaultRideSettingsViewTitle {
            get {
                return ResourceManager.GetString("DefaultRideSettingsViewTitle", resourceCulture);
            }
        }
        
        public static string EmailLabel {
            get {
                return ResourceManager.GetString("EmailLabel", resourceCulture);
            }
        }
        
        public static string Modify {
            get {
                return ResourceManager.GetString("Modify", resourceCulture);
            }
        }
        
        public static string PasswordLabel {
            get {
                return ResourceManager.GetString("PasswordLabel", resourceCulture);
            }
        }
        
        public static string SignIn {
            get {
                return ResourceManager.GetString("SignIn", resourceCulture);
            }
        }
        
        public static string Register {
            get {
                return ResourceManager.GetString("Register", resourceCulture);
            }
        }
        
        public static string View_TermsAndConditions {
            get {
                return ResourceManager.GetString("View_TermsAndConditions", resourceCulture);
            }
        }
        
        public static string View_UpdatedTermsAndConditions {
            get {
                return ResourceManager.GetString("View_UpdatedTermsAndConditions", resourceCulture);
            }
        }
        
        public static string UpdatedTermsAndConditionsAcceptButton {
            get {
                return ResourceManager.GetString("UpdatedTermsAndConditionsAcceptButton", resourceCulture);
            }
        }
        
        public static string TermsAndConditionsAcknowledgment {
            get {
                return ResourceManager.GetString("TermsAndConditionsAcknowledgment", resourceCulture);
            }
        }
        
        public static string TermsAndConditionsLabel {
            get {
                return ResourceManager.GetString("TermsAndConditionsLabel", resourceCulture);
            }
        }
        
        public static string AcceptButton {
            get {
                return ResourceManager.GetString("AcceptButton", resourceCulture);
            }
        }
        
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        public static string LocationServiceErrorTitle {
            get {
                return ResourceManager.GetString("LocationServiceErrorTitle", resourceCulture);
            }
        }
        
        public static string LocationServiceErrorMessage {
            get {
                return ResourceManager.GetString("LocationServiceErrorMessage", resourceCulture);
            }
        }
        
        public static string app_id {
            get {
                return ResourceManager.GetString("app_id", resourceCulture);
            }
        }
        
        public static string ChangeServer {
            get {
                return ResourceManager.GetString("ChangeServer", resourceCulture);
            }
        }
        
        public static string Facebook {
            get {
                return ResourceManager.GetString("Facebook", resourceCulture);
            }
        }
        
        public static string Twitter {
            get {
                return ResourceManager.GetString("Twitter", resourceCulture);
            }
        }
        
        public static string DontHaveAnAccountLabel {
            get {
                return ResourceManager.GetString("DontHaveAnAccountLabel", resourceCulture);
            }
        }
        
        public static string LoadingMessage {
            get {
                return ResourceManager.GetString("LoadingMessage", resourceCulture);
            }
        }
        
        public static string InvalidLoginMessageTitle {
            get {
                return ResourceManager.GetString("InvalidLoginMessageTitle", resourceCulture);
            }
        }
        
        public static string InvalidLoginMessage {
            get {
                return ResourceManager.GetString("InvalidLoginMessage", resourceCulture);
            }
        }
        
        public static string AccountDisabled {
            get {
                return ResourceManager.GetString("AccountDisabled", resourceCulture);
            }
        }
        
        public static string AccountNotActivated {
            get {
                return ResourceManager.GetString("AccountNotActivated", resourceCulture);
            }
        }
        
        public static string AccountNotActivatedCodeBySMS {
            get {
                return ResourceManager.GetString("AccountNotActivatedCodeBySMS", resourceCulture);
            }
        }
        
        public static string FacebookLoginErrorTitle {
            get {
                return ResourceManager.GetString("FacebookLoginErrorTitle", resourceCulture);
            }
        }
        
        public static string FacebookLoginErrorMessage {
            get {
                return ResourceManager.GetString("FacebookLoginErrorMessage", resourceCulture);
            }
        }
        
        public static string BookItButton {
            get {
                return ResourceManager.GetString("BookItButton", resourceCulture);
            }
        }
        
        public static string BookPickupLabel {
            get {
                return ResourceManager.GetString("BookPickupLabel", resourceCulture);
            }
        }
        
        public static string PickupTextPlaceholder {
            get {
                return ResourceManager.GetString("PickupTextPlaceholder", resourceCulture);
            }
        }
        
        public static string RingCodeTextPlaceholder {
            get {
                return ResourceManager.GetString("RingCodeTextPlaceholder", resourceCulture);
            }
        }
        
        public static string PickupDateTextPlaceholder {
            get {
                return ResourceManager.GetString("PickupDateTextPlaceholder", resourceCulture);
            }
        }
        
        public static string PickupTimeTextPlaceholder {
            get {
                return ResourceManager.GetString("PickupTimeTextPlaceholder", resourceCulture);
            }
        }
        
        public static string BookDestinationLabel {
            get {
                return ResourceManager.GetString("BookDestinationLabel", resourceCulture);
            }
        }
        
        public static string DestinationTextPlaceholder {
            get {
                return ResourceManager.GetString("DestinationTextPlaceholder", resourceCulture);
            }
        }
        
        public static string InvalidBookinInfoTitle {
            get {
                return ResourceManager.GetString("InvalidBookinInfoTitle", resourceCulture);
            }
        }
        
        public static string InvalidBookinInfo {
            get {
                return ResourceManager.GetString("InvalidBookinInfo", resourceCulture);
            }
        }
        
        public static string InvalidBookinInfoWhenDestinationIsRequired {
            get {
                return ResourceManager.GetString("InvalidBookinInfoWhenDestinationIsRequired", resourceCulture);
            }
        }
        
        public static string InvalidPickupAddress {
            get {
                return ResourceManager.GetString("InvalidPickupAddress", resourceCulture);
            }
        }
        
        public static string DestinationMapTitle {
            get {
                return ResourceManager.GetString("DestinationMapTitle", resourceCulture);
            }
        }
        
        public static string PickupMapTitle {
            get {
                return ResourceManager.GetString("PickupMapTitle", resourceCulture);
            }
        }
        
        public static string HistoryDetailAuthorizationLabel {
            get {
                return ResourceManager.GetString("HistoryDetailAuthorizationLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailPromoLabel {
            get {
                return ResourceManager.GetString("HistoryDetailPromoLabel", resourceCulture);
            }
        }
        
        public static string Reset {
            get {
                return ResourceManager.GetString("Reset", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
        
        public static string Continue {
            get {
                return ResourceManager.GetString("Continue", resourceCulture);
            }
        }
        
        public static string WarningTitle {
            get {
                return ResourceManager.GetString("WarningTitle", resourceCulture);
            }
        }
        
        public static string Confirm {
            get {
                return ResourceManager.GetString("Confirm", resourceCulture);
            }
        }
        
        public static string ConfirmRideInformationTitle {
            get {
                return ResourceManager.GetString("ConfirmRideInformationTitle", resourceCulture);
            }
        }
        
        public static string ConfirmOriginLablel {
            get {
                return ResourceManager.GetString("ConfirmOriginLablel", resourceCulture);
            }
        }
        
        public static string ConfirmDestinationLabel {
            get {
                return ResourceManager.GetString("ConfirmDestinationLabel", resourceCulture);
            }
        }
        
        public static string ConfirmDateTimeLabel {
            get {
                return ResourceManager.GetString("ConfirmDateTimeLabel", resourceCulture);
            }
        }
        
        public static string ConfirmNameLabel {
            get {
                return ResourceManager.GetString("ConfirmNameLabel", resourceCulture);
            }
        }
        
        public static string ConfirmPhoneLabel {
            get {
                return ResourceManager.GetString("ConfirmPhoneLabel", resourceCulture);
            }
        }
        
        public static string ConfirmCompanyLabel {
            get {
                return ResourceManager.GetString("ConfirmCompanyLabel", resourceCulture);
            }
        }
        
        public static string ConfirmPassengersLabel {
            get {
                return ResourceManager.GetString("ConfirmPassengersLabel", resourceCulture);
            }
        }
        
        public static string ConfirmVehiculeTypeLabel {
            get {
                return ResourceManager.GetString("ConfirmVehiculeTypeLabel", resourceCulture);
            }
        }
        
        public static string ChargeTypeLabel {
            get {
                return ResourceManager.GetString("ChargeTypeLabel", resourceCulture);
            }
        }
        
        public static string NoAptText {
            get {
                return ResourceManager.GetString("NoAptText", resourceCulture);
            }
        }
        
        public static string NoRingCodeText {
            get {
                return ResourceManager.GetString("NoRingCodeText", resourceCulture);
            }
        }
        
        public static string DestinationNotSpecifiedText {
            get {
                return ResourceManager.GetString("DestinationNotSpecifiedText", resourceCulture);
            }
        }
        
        public static string DateToday {
            get {
                return ResourceManager.GetString("DateToday", resourceCulture);
            }
        }
        
        public static string TimeNow {
            get {
                return ResourceManager.GetString("TimeNow", resourceCulture);
            }
        }
        
        public static string StatusViewTitle {
            get {
                return ResourceManager.GetString("StatusViewTitle", resourceCulture);
            }
        }
        
        public static string Order {
            get {
                return ResourceManager.GetString("Order", resourceCulture);
            }
        }
        
        public static string StatusDescription {
            get {
                return ResourceManager.GetString("StatusDescription", resourceCulture);
            }
        }
        
        public static string ChangeBookingSettingsButton {
            get {
                return ResourceManager.GetString("ChangeBookingSettingsButton", resourceCulture);
            }
        }
        
        public static string HistoryViewNoHistoryLabel {
            get {
                return ResourceManager.GetString("HistoryViewNoHistoryLabel", resourceCulture);
            }
        }
        
        public static string LocationNoHistory {
            get {
                return ResourceManager.GetString("LocationNoHistory", resourceCulture);
            }
        }
        
        public static string LocationAddFavoriteTitle {
            get {
                return ResourceManager.GetString("LocationAddFavoriteTitle", resourceCulture);
            }
        }
        
        public static string LocationAddFavoriteSubtitle {
            get {
                return ResourceManager.GetString("LocationAddFavoriteSubtitle", resourceCulture);
            }
        }
        
        public static string LoginViewEmailPlaceHolder {
            get {
                return ResourceManager.GetString("LoginViewEmailPlaceHolder", resourceCulture);
            }
        }
        
        public static string LoginViewPasswordPlaceHolder {
            get {
                return ResourceManager.GetString("LoginViewPasswordPlaceHolder", resourceCulture);
            }
        }
        
        public static string View_ConfirmCarNumber {
            get {
                return ResourceManager.GetString("View_ConfirmCarNumber", resourceCulture);
            }
        }
        
        public static string View_LocationDetail {
            get {
                return ResourceManager.GetString("View_LocationDetail", resourceCulture);
            }
        }
        
        public static string LocationDetailNameLabel {
            get {
                return ResourceManager.GetString("LocationDetailNameLabel", resourceCulture);
            }
        }
        
        public static string LocationDetailAddressLabel {
            get {
                return ResourceManager.GetString("LocationDetailAddressLabel", resourceCulture);
            }
        }
        
        public static string LocationDetailApartmentLabel {
            get {
                return ResourceManager.GetString("LocationDetailApartmentLabel", resourceCulture);
            }
        }
        
        public static string LocationDetailRingCodeLabel {
            get {
                return ResourceManager.GetString("LocationDetailRingCodeLabel", resourceCulture);
            }
        }
        
        public static string Rebook {
            get {
                return ResourceManager.GetString("Rebook", resourceCulture);
            }
        }
        
        public static string ApartmentLabel {
            get {
                return ResourceManager.GetString("ApartmentLabel", resourceCulture);
            }
        }
        
        public static string EntryCodeLabel {
            get {
                return ResourceManager.GetString("EntryCodeLabel", resourceCulture);
            }
        }
        
        public static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }
        
        public static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }
        
        public static string InvalidAddressTextEdit {
            get {
                return ResourceManager.GetString("InvalidAddressTextEdit", resourceCulture);
            }
        }
        
        public static string InvalidAddressMessage {
            get {
                return ResourceManager.GetString("InvalidAddressMessage", resourceCulture);
            }
        }
        
        public static string InvalidAddressTitle {
            get {
                return ResourceManager.GetString("InvalidAddressTitle", resourceCulture);
            }
        }
        
        public static string Now {
            get {
                return ResourceManager.GetString("Now", resourceCulture);
            }
        }
        
        public static string Date {
            get {
                return ResourceManager.GetString("Date", resourceCulture);
            }
        }
        
        public static string Time {
            get {
                return ResourceManager.GetString("Time", resourceCulture);
            }
        }
        
        public static string CreateAccountEmailPlaceHolder {
            get {
                return ResourceManager.GetString("CreateAccountEmailPlaceHolder", resourceCulture);
            }
        }
        
        public static string CreateAccountFullNamePlaceHolder {
            get {
                return ResourceManager.GetString("CreateAccountFullNamePlaceHolder", resourceCulture);
            }
        }
        
        public static string CreateAccountPhonePlaceHolder {
            get {
                return ResourceManager.GetString("CreateAccountPhonePlaceHolder", resourceCulture);
            }
        }
        
        public static string CreateAccountPasswordPlaceHolder {
            get {
                return ResourceManager.GetString("CreateAccountPasswordPlaceHolder", resourceCulture);
            }
        }
        
        public static string CreateAccountPasswordConfirmationPlaceHolder {
            get {
                return ResourceManager.GetString("CreateAccountPasswordConfirmationPlaceHolder", resourceCulture);
            }
        }
        
        public static string SettingViewLoginInfo {
            get {
                return ResourceManager.GetString("SettingViewLoginInfo", resourceCulture);
            }
        }
        
        public static string SettingViewNotSignedIn {
            get {
                return ResourceManager.GetString("SettingViewNotSignedIn", resourceCulture);
            }
        }
        
        public static string BookItButtonImageName {
            get {
                return ResourceManager.GetString("BookItButtonImageName", resourceCulture);
            }
        }
        
        public static string DeleteBookItButtonImageNamePressed {
            get {
                return ResourceManager.GetString("DeleteBookItButtonImageNamePressed", resourceCulture);
            }
        }
        
        public static string InvalidAccountOnActivatedMessage {
            get {
                return ResourceManager.GetString("InvalidAccountOnActivatedMessage", resourceCulture);
            }
        }
        
        public static string InvalidAccountOnActivatedTitle {
            get {
                return ResourceManager.GetString("InvalidAccountOnActivatedTitle", resourceCulture);
            }
        }
        
        public static string SaveAddressEmptyFieldMessage {
            get {
                return ResourceManager.GetString("SaveAddressEmptyFieldMessage", resourceCulture);
            }
        }
        
        public static string SaveAddressEmptyFieldTitle {
            get {
                return ResourceManager.GetString("SaveAddressEmptyFieldTitle", resourceCulture);
            }
        }
        
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        public static string FavoritesButton {
            get {
                return ResourceManager.GetString("FavoritesButton", resourceCulture);
            }
        }
        
        public static string RideHistoryButton {
            get {
                return ResourceManager.GetString("RideHistoryButton", resourceCulture);
            }
        }
        
        public static string SendErrorLogButton {
            get {
                return ResourceManager.GetString("SendErrorLogButton", resourceCulture);
            }
        }
        
        public static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        public static string ServerInfo {
            get {
                return ResourceManager.GetString("ServerInfo", resourceCulture);
            }
        }
        
        public static string RideSettingsCannotLoadListMessage {
            get {
                return ResourceManager.GetString("RideSettingsCannotLoadListMessage", resourceCulture);
            }
        }
        
        public static string RideSettingsCannotLoadListTitle {
            get {
                return ResourceManager.GetString("RideSettingsCannotLoadListTitle", resourceCulture);
            }
        }
        
        public static string RideSettingsName {
            get {
                return ResourceManager.GetString("RideSettingsName", resourceCulture);
            }
        }
        
        public static string RideSettingsPhone {
            get {
                return ResourceManager.GetString("RideSettingsPhone", resourceCulture);
            }
        }
        
        public static string RideSettingsPassengers {
            get {
                return ResourceManager.GetString("RideSettingsPassengers", resourceCulture);
            }
        }
        
        public static string RideSettingsVehiculeType {
            get {
                return ResourceManager.GetString("RideSettingsVehiculeType", resourceCulture);
            }
        }
        
        public static string RideSettingsEmailTitle {
            get {
                return ResourceManager.GetString("RideSettingsEmailTitle", resourceCulture);
            }
        }
        
        public static string RideSettingsCompany {
            get {
                return ResourceManager.GetString("RideSettingsCompany", resourceCulture);
            }
        }
        
        public static string HistoryDetailDestinationLabel {
            get {
                return ResourceManager.GetString("HistoryDetailDestinationLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailRequestedLabel {
            get {
                return ResourceManager.GetString("HistoryDetailRequestedLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailPickupLabel {
            get {
                return ResourceManager.GetString("HistoryDetailPickupLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailStatusLabel {
            get {
                return ResourceManager.GetString("HistoryDetailStatusLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailOrderLabel {
            get {
                return ResourceManager.GetString("HistoryDetailOrderLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailPickupDateLabel {
            get {
                return ResourceManager.GetString("HistoryDetailPickupDateLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailAptRingCodeLabel {
            get {
                return ResourceManager.GetString("HistoryDetailAptRingCodeLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailBuildingNameLabel {
            get {
                return ResourceManager.GetString("HistoryDetailBuildingNameLabel", resourceCulture);
            }
        }
        
        public static string HistoryDetailBuildingNameNotSpecified {
            get {
                return ResourceManager.GetString("HistoryDetailBuildingNameNotSpecified", resourceCulture);
            }
        }
        
        public static string DestinationViewDestinationLabel {
            get {
                return ResourceManager.GetString("DestinationViewDestinationLabel", resourceCulture);
            }
        }
        
        public static string PickupViewPickupLabel {
            get {
                return ResourceManager.GetString("PickupViewPickupLabel", resourceCulture);
            }
        }
        
        public static string PickupViewDestinationLabel {
            get {
                return ResourceManager.GetString("PickupViewDestinationLabel", resourceCulture);
            }
        }
        
        public static string CallButton {
            get {
                return ResourceManager.GetString("CallButton", resourceCulture);
            }
        }
        
        public static string TaxiMapTitle {
            get {
                return ResourceManager.GetString("TaxiMapTitle", resourceCulture);
            }
        }
        
        public static string UnexpectedError {
            get {
                return ResourceManager.GetString("UnexpectedError", resourceCulture);
            }
        }
        
        public static string StatusActionButton {
            get {
                return ResourceManager.GetString("StatusActionButton", resourceCulture);
            }
        }
        
        public static string StatusCallButton {
            get {
                return ResourceManager.GetString("StatusCallButton", resourceCulture);
            }
        }
        
        public static string StatusCancelButton {
            get {
                return ResourceManager.GetString("StatusCancelButton", resourceCulture);
            }
        }
        
        public static string StatusNewRideButton {
            get {
                return ResourceManager.GetString("StatusNewRideButton", resourceCulture);
            }
        }
        
        public static string StatusActionCancelButton {
            get {
                return ResourceManager.GetString("StatusActionCancelButton", resourceCulture);
            }
        }
        
        public static string StatusActionBookButton {
            get {
                return ResourceManager.GetString("StatusActionBookButton", resourceCulture);
            }
        }
        
        public static string StatusConfirmCancelRide {
            get {
                return ResourceManager.GetString("StatusConfirmCancelRide", resourceCulture);
            }
        }
        
        public static string StatusConfirmCancelRideError {
            get {
                return ResourceManager.GetString("StatusConfirmCancelRideError", resourceCulture);
            }
        }
        
        public static string StatusConfirmCancelRideErrorTitle {
            get {
                return ResourceManager.GetString("StatusConfirmCancelRideErrorTitle", resourceCulture);
            }
        }
        
        public static string StatusConfirmNewBooking {
            get {
                return ResourceManager.GetString("StatusConfirmNewBooking", resourceCulture);
            }
        }
        
        public static string YesButton {
            get {
                return ResourceManager.GetString("YesButton", resourceCulture);
            }
        }
        
        public static string NoButton {
            get {
                return ResourceManager.GetString("NoButton", resourceCulture);
            }
        }
        
        public static string HistoryViewStatusButton {
            get {
                return ResourceManager.GetString("HistoryViewStatusButton", resourceCulture);
            }
        }
        
        public static string View {
            get {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }
        
        public static string ResetPasswordTitleText {
            get {
                return ResourceManager.GetString("ResetPasswordTitleText", resourceCulture);
            }
        }
        
        public static string ResetPasswordSubtitleText {
            get {
                return ResourceManager.GetString("ResetPasswordSubtitleText", resourceCulture);
            }
        }
        
        public static string ResetPasswordEmailPlaceHolder {
            get {
                return ResourceManager.GetString("ResetPasswordEmailPlaceHolder", resourceCulture);
            }
        }
        
        public static string LoginForgotPassword {
            get {
                return ResourceManager.GetString("LoginForgotPassword", resourceCulture);
            }
        }
        
        public static string LoginSupport {
            get {
                return ResourceManager.GetString("LoginSupport", resourceCulture);
            }
        }
        
        public static string LoginForgotPasswordDetail {
            get {
                return ResourceManager.GetString("LoginForgotPasswordDetail", resourceCulture);
            }
        }
        
        public static string TechSupportEmailTitle {
            get {
                return ResourceManager.GetString("TechSupportEmailTitle", resourceCulture);
            }
        }
        
        public static string BookViewInvalidDate {
            get {
                return ResourceManager.GetString("BookViewInvalidDate", resourceCulture);
            }
        }
        
        public static string Locating {
            get {
                return ResourceManager.GetString("Locating", resourceCulture);
            }
        }
        
        public static string OrderNote {
            get {
                return ResourceManager.GetString("OrderNote", resourceCulture);
            }
        }
        
        public static string OrderNoteGPS {
            get {
                return ResourceManager.GetString("OrderNoteGPS", resourceCulture);
            }
        }
        
        public static string OrderNoteGPSApproximate {
            get {
                return ResourceManager.GetString("OrderNoteGPSApproximate", resourceCulture);
            }
        }
        
        public static string StatusInvalid {
            get {
                return ResourceManager.GetString("StatusInvalid", resourceCulture);
            }
        }
        
        public static string ParameterButton {
            get {
                return ResourceManager.GetString("ParameterButton", resourceCulture);
            }
        }
        
        public static string EstimatePriceFormat {
            get {
                return ResourceManager.GetString("EstimatePriceFormat", resourceCulture);
            }
        }
        
        public static string CurrencyPriceFormat {
            get {
                return ResourceManager.GetString("CurrencyPriceFormat", resourceCulture);
            }
        }
        
        public static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        public static string EstimatedFareNotAvailable {
            get {
                return ResourceManager.GetString("EstimatedFareNotAvailable", resourceCulture);
            }
        }
        
        public static string InvalidEmailTitle {
            get {
                return ResourceManager.GetString("InvalidEmailTitle", resourceCulture);
            }
        }
        
        public static string InvalidEmailMessage {
            get {
                return ResourceManager.GetString("InvalidEmailMessage", resourceCulture);
            }
        }
        
        public static string Create {
            get {
                return ResourceManager.GetString("Create", resourceCulture);
            }
        }
        
        public static string RideSettingsChargeType {
            get {
                return ResourceManager.GetString("RideSettingsChargeType", resourceCulture);
            }
        }
        
        public static string RideSettingsPassword {
            get {
                return ResourceManager.GetString("RideSettingsPassword", resourceCulture);
            }
        }
        
        public static string RideSettingsAccountNumber {
            get {
                return ResourceManager.GetString("RideSettingsAccountNumber", resourceCulture);
            }
        }
        
        public static string RideSettingsCustomerNumber {
            get {
                return ResourceManager.GetString("RideSettingsCustomerNumber", resourceCulture);
            }
        }
        
        public static string CreateAccountInvalidPassword {
            get {
                return ResourceManager.GetString("CreateAccountInvalidPassword", resourceCulture);
            }
        }
        
        public static string InvalidPhoneErrorMessage {
            get {
                return ResourceManager.GetString("InvalidPhoneErrorMessage", resourceCulture);
            }
        }
        
        public static string CreateAccountEmptyField {
            get {
                return ResourceManager.GetString("CreateAccountEmptyField", resourceCulture);
            }
        }
        
        public static string CreateAccountInvalidDataTitle {
            get {
                return ResourceManager.GetString("CreateAccountInvalidDataTitle", resourceCulture);
            }
        }
        
        public static string CreateAccountTitleMr {
            get {
                return ResourceManager.GetString("CreateAccountTitleMr", resourceCulture);
            }
        }
        
        public static string CreateAccountTitleMrs {
            get {
                return ResourceManager.GetString("CreateAccountTitleMrs", resourceCulture);
            }
        }
        
        public static string CreateAccountLanguageFrench {
            get {
                return ResourceManager.GetString("CreateAccountLanguageFrench", resourceCulture);
            }
        }
        
        public static string CreateAccountLanguageEnglish {
            get {
                return ResourceManager.GetString("CreateAccountLanguageEnglish", resourceCulture);
            }
        }
        
        public static string CreateAccountErrorTitle {
            get {
                return ResourceManager.GetString("CreateAccountErrorTitle", resourceCulture);
            }
        }
        
        public static string CreateAccountErrorMessage {
            get {
                return ResourceManager.GetString("CreateAccountErrorMessage", resourceCulture);
            }
        }
        
        public static string CreateAccountErrorNotSpecified {
            get {
                return ResourceManager.GetString("CreateAccountErrorNotSpecified", resourceCulture);
            }
        }
        
        public static string WarningEstimate {
            get {
                return ResourceManager.GetString("WarningEstimate", resourceCulture);
            }
        }
        
        public static string WarningEstimateTitle {
            get {
                return ResourceManager.GetString("WarningEstimateTitle", resourceCulture);
            }
        }
        
        public static string WarningEstimateDontShow {
            get {
                return ResourceManager.GetString("WarningEstimateDontShow", resourceCulture);
            }
        }
        
        public static string WarningLocationService {
            get {
                return ResourceManager.GetString("WarningLocationService", resourceCulture);
            }
        }
        
        public static string WarningLocationServiceTitle {
            get {
                return ResourceManager.GetString("WarningLocationServiceTitle", resourceCulture);
            }
        }
        
        public static string WarningLocationServiceDontShow {
            get {
                return ResourceManager.GetString("WarningLocationServiceDontShow", resourceCulture);
            }
        }
        
        public static string WarningLocationServiceCancel {
            get {
                return ResourceManager.GetString("WarningLocationServiceCancel", resourceCulture);
            }
        }
        
        public static string ResetPasswordConfirmationTitle {
            get {
                return ResourceManager.GetString("ResetPasswordConfirmationTitle", resourceCulture);
            }
        }
        
        public static string ResetPasswordConfirmationMessage {
            get {
                return ResourceManager.GetString("ResetPasswordConfirmationMessage", resourceCulture);
            }
        }
        
        public static string EstimatePriceOver100 {
            get {
                return ResourceManager.GetString("EstimatePriceOver100", resourceCulture);
            }
        }
        
        public static string HistoryInfo {
            get {
                return ResourceManager.GetString("HistoryInfo", resourceCulture);
            }
        }
        
        public static string CarAssigned {
            get {
                return ResourceManager.GetString("CarAssigned", resourceCulture);
            }
        }
        
        public static string SupportEmail {
            get {
                return ResourceManager.GetString("SupportEmail", resourceCulture);
            }
        }
        
        public static string NoMailClient {
            get {
                return ResourceManager.GetString("NoMailClient", resourceCulture);
            }
        }
        
        public static string ListPromptSelectOne {
            get {
                return ResourceManager.GetString("ListPromptSelectOne", resourceCulture);
            }
        }
        
        public static string DateTimePickerPickDate {
            get {
                return ResourceManager.GetString("DateTimePickerPickDate", resourceCulture);
            }
        }
        
        public static string DateTimePickerPickTime {
            get {
                return ResourceManager.GetString("DateTimePickerPickTime", resourceCulture);
            }
        }
        
        public static string DateTimePickerPickTitle {
            get {
                return ResourceManager.GetString("DateTimePickerPickTitle", resourceCulture);
            }
        }
        
        public static string DateTimePickerPickInvalidDateTitle {
            get {
                return ResourceManager.GetString("DateTimePickerPickInvalidDateTitle", resourceCulture);
            }
        }
        
        public static string InvalidChoiceTitle {
            get {
                return ResourceManager.GetString("InvalidChoiceTitle", resourceCulture);
            }
        }
        
        public static string DateTimePickerPickInvalidDateMessage {
            get {
                return ResourceManager.GetString("DateTimePickerPickInvalidDateMessage", resourceCulture);
            }
        }
        
        public static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }
        
        public static string StatusCannotBeDisplayed {
            get {
                return ResourceManager.GetString("StatusCannotBeDisplayed", resourceCulture);
            }
        }
        
        public static string UpdateBookingSettingsInvalidDataTitle {
            get {
                return ResourceManager.GetString("UpdateBookingSettingsInvalidDataTitle", resourceCulture);
            }
        }
        
        public static string UpdateBookingSettingsEmptyField {
            get {
                return ResourceManager.GetString("UpdateBookingSettingsEmptyField", resourceCulture);
            }
        }
        
        public static string AccountActivationTitle {
            get {
                return ResourceManager.GetString("AccountActivationTitle", resourceCulture);
            }
        }
        
        public static string AccountActivationMessage {
            get {
                return ResourceManager.GetString("AccountActivationMessage", resourceCulture);
            }
        }
        
        public static string BookDateLabel {
            get {
                return ResourceManager.GetString("BookDateLabel", resourceCulture);
            }
        }
        
        public static string OrderHistoryListTitle {
            get {
                return ResourceManager.GetString("OrderHistoryListTitle", resourceCulture);
            }
        }
        
        public static string searchHint {
            get {
                return ResourceManager.GetString("searchHint", resourceCulture);
            }
        }
        
        public static string BookPickupLocationButtonTitle {
            get {
                return ResourceManager.GetString("BookPickupLocationButtonTitle", resourceCulture);
            }
        }
        
        public static string BookDropoffLocationButtonTitle {
            get {
                return ResourceManager.GetString("BookDropoffLocationButtonTitle", resourceCulture);
            }
        }
        
        public static string BookPickupLocationEmptyPlaceholder {
            get {
                return ResourceManager.GetString("BookPickupLocationEmptyPlaceholder", resourceCulture);
            }
        }
        
        public static string BookDropoffLocationEmptyPlaceholder {
            get {
                return ResourceManager.GetString("BookDropoffLocationEmptyPlaceholder", resourceCulture);
            }
        }
        
        public static string AddressSearchingText {
            get {
                return ResourceManager.GetString("AddressSearchingText", resourceCulture);
            }
        }
        
        public static string NoFareText {
            get {
                return ResourceManager.GetString("NoFareText", resourceCulture);
            }
        }
        
        public static string NoFareTextIfDestinationIsRequired {
            get {
                return ResourceManager.GetString("NoFareTextIfDestinationIsRequired", resourceCulture);
            }
        }
        
        public static string PickupDateDisplay {
            get {
                return ResourceManager.GetString("PickupDateDisplay", resourceCulture);
            }
        }
        
        public static string DateTimePickerSetButton {
            get {
                return ResourceManager.GetString("DateTimePickerSetButton", resourceCulture);
            }
        }
        
        public static string SendEmail {
            get {
                return ResourceManager.GetString("SendEmail", resourceCulture);
            }
        }
        
        public static string RefineAddressTitle {
            get {
                return ResourceManager.GetString("RefineAddressTitle", resourceCulture);
            }
        }
        
        public static string CannotCancelOrderTitle {
            get {
                return ResourceManager.GetString("CannotCancelOrderTitle", resourceCulture);
            }
        }
        
        public static string CannotCancelOrderMessage {
            get {
                return ResourceManager.GetString("CannotCancelOrderMessage", resourceCulture);
            }
        }
        
        public static string AptNumber {
            get {
                return ResourceManager.GetString("AptNumber", resourceCulture);
            }
        }
        
        public static string RingCode {
            get {
                return ResourceManager.GetString("RingCode", resourceCulture);
            }
        }
        
        public static string BuildingName {
            get {
                return ResourceManager.GetString("BuildingName", resourceCulture);
            }
        }
        
        public static string InvalidLocalContactTitle {
            get {
                return ResourceManager.GetString("InvalidLocalContactTitle", resourceCulture);
            }
        }
        
        public static string InvalidLocalContactMessage {
            get {
                return ResourceManager.GetString("InvalidLocalContactMessage", resourceCulture);
            }
        }
        
        public static string ErrorCreatingOrderTitle {
            get {
                return ResourceManager.GetString("ErrorCreatingOrderTitle", resourceCulture);
            }
        }
        
        public static string AccountDisabled_NoCall {
            get {
                return ResourceManager.GetString("AccountDisabled_NoCall", resourceCulture);
            }
        }
        
        public static string LocalContactCannotBeResolverTitle {
            get {
                return ResourceManager.GetString("LocalContactCannotBeResolverTitle", resourceCulture);
            }
        }
        
        public static string LocalContactCannotBeResolverMessage {
            get {
                return ResourceManager.GetString("LocalContactCannotBeResolverMessage", resourceCulture);
            }
        }
        
        public static string NetworkErrorTitle {
            get {
                return ResourceManager.GetString("NetworkErrorTitle", resourceCulture);
            }
        }
        
        public static string NetworkErrorMessage {
            get {
                return ResourceManager.GetString("NetworkErrorMessage", resourceCulture);
            }
        }
        
        public static string View_SearchAddress {
            get {
                return ResourceManager.GetString("View_SearchAddress", resourceCulture);
            }
        }
        
        public static string View_AboutUs {
            get {
                return ResourceManager.GetString("View_AboutUs", resourceCulture);
            }
        }
        
        public static string View_BookingDetail {
            get {
                return ResourceManager.GetString("View_BookingDetail", resourceCulture);
            }
        }
        
        public static string View_BookingStatus {
            get {
                return ResourceManager.GetString("View_BookingStatus", resourceCulture);
            }
        }
        
        public static string View_BookSettingMenu {
            get {
                return ResourceManager.GetString("View_BookSettingMenu", resourceCulture);
            }
        }
        
        public static string View_HistoryDetail {
            get {
                return ResourceManager.GetString("View_HistoryDetail", resourceCulture);
            }
        }
        
        public static string View_History {
            get {
                return ResourceManager.GetString("View_History", resourceCulture);
            }
        }
        
        public static string View_MyLocations {
            get {
                return ResourceManager.GetString("View_MyLocations", resourceCulture);
            }
        }
        
        public static string View_CreateAccount {
            get {
                return ResourceManager.GetString("View_CreateAccount", resourceCulture);
            }
        }
        
        public static string View_SignIn {
            get {
                return ResourceManager.GetString("View_SignIn", resourceCulture);
            }
        }
        
        public static string View_RideSettings {
            get {
                return ResourceManager.GetString("View_RideSettings", resourceCulture);
            }
        }
        
        public static string PanelMenuViewLocationsText {
            get {
                return ResourceManager.GetString("PanelMenuViewLocationsText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewOrderHistoryText {
            get {
                return ResourceManager.GetString("PanelMenuViewOrderHistoryText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewUpdateProfileText {
            get {
                return ResourceManager.GetString("PanelMenuViewUpdateProfileText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewPaymentInfoText {
            get {
                return ResourceManager.GetString("PanelMenuViewPaymentInfoText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewTutorialText {
            get {
                return ResourceManager.GetString("PanelMenuViewTutorialText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewCallDispatchText {
            get {
                return ResourceManager.GetString("PanelMenuViewCallDispatchText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewAboutUsText {
            get {
                return ResourceManager.GetString("PanelMenuViewAboutUsText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewReportProblemText {
            get {
                return ResourceManager.GetString("PanelMenuViewReportProblemText", resourceCulture);
            }
        }
        
        public static string PanelMenuViewSignOutText {
            get {
                return ResourceManager.GetString("PanelMenuViewSignOutText", resourceCulture);
            }
        }
        
        public static string View_RefineAddress {
            get {
                return ResourceManager.GetString("View_RefineAddress", resourceCulture);
            }
        }
        
        public static string BookingService_MobileBookingNote {
            get {
                return ResourceManager.GetString("BookingService_MobileBookingNote", resourceCulture);
            }
        }
        
        public static string BookingService_MobileBookingNoteBuildingName {
            get {
                return ResourceManager.GetString("BookingService_MobileBookingNoteBuildingName", resourceCulture);
            }
        }
        
        public static string CreateAccount_AccountAlreadyExist {
            get {
                return ResourceManager.GetString("CreateAccount_AccountAlreadyExist", resourceCulture);
            }
        }
        
        public static string CreateAccount_PhoneAlreadyExist {
            get {
                return ResourceManager.GetString("CreateAccount_PhoneAlreadyExist", resourceCulture);
            }
        }
        
        public static string CreateAccount_TeleSignScoreTooHigh {
            get {
                return ResourceManager.GetString("CreateAccount_TeleSignScoreTooHigh", resourceCulture);
            }
        }
        
        public static string CreateAccount_EmailAgeScoreTooHigh {
            get {
                return ResourceManager.GetString("CreateAccount_EmailAgeScoreTooHigh", resourceCulture);
            }
        }
        
        public static string UpdatePasswordCurrentPasswordLabel {
            get {
                return ResourceManager.GetString("UpdatePasswordCurrentPasswordLabel", resourceCulture);
            }
        }
        
        public static string UpdatePasswordNewPasswordLabel {
            get {
                return ResourceManager.GetString("UpdatePasswordNewPasswordLabel", resourceCulture);
            }
        }
        
        public static string UpdatePasswordConfirmationLabel {
            get {
                return ResourceManager.GetString("UpdatePasswordConfirmationLabel", resourceCulture);
            }
        }
        
        public static string ConfirmPassengerSettingsTitle {
            get {
                return ResourceManager.GetString("ConfirmPassengerSettingsTitle", resourceCulture);
            }
        }
        
        public static string HistoryViewSendReceiptButton {
            get {
                return ResourceManager.GetString("HistoryViewSendReceiptButton", resourceCulture);
            }
        }
        
        public static string HistoryViewSendReceiptError {
            get {
                return ResourceManager.GetString("HistoryViewSendReceiptError", resourceCulture);
            }
        }
        
        public static string View_UpdatePassword {
            get {
                return ResourceManager.GetString("View_UpdatePassword", resourceCulture);
            }
        }
        
        public static string NbPassenger {
            get {
                return ResourceManager.GetString("NbPassenger", resourceCulture);
            }
        }
        
        public static string NbPassengers {
            get {
                return ResourceManager.GetString("NbPassengers", resourceCulture);
            }
        }
        
        public static string CreateAccountTitleArray {
            get {
                return ResourceManager.GetString("CreateAccountTitleArray", resourceCulture);
            }
        }
        
        public static string View_BookingDetail_TitleRideSettings {
            get {
                return ResourceManager.GetString("View_BookingDetail_TitleRideSettings", resourceCulture);
            }
        }
        
        public static string View_BookingDetail_TitlePickupDetails {
            get {
                return ResourceManager.GetString("View_BookingDetail_TitlePickupDetails", resourceCulture);
            }
        }
        
        public static string Notes {
            get {
                return ResourceManager.GetString("Notes", resourceCulture);
            }
        }
        
        public static string NotesToDriveLabel {
            get {
                return ResourceManager.GetString("NotesToDriveLabel", resourceCulture);
            }
        }
        
        public static string DriverBonusTitle {
            get {
                return ResourceManager.GetString("DriverBonusTitle", resourceCulture);
            }
        }
        
        public static string DriverBonusDescription {
            get {
                return ResourceManager.GetString("DriverBonusDescription", resourceCulture);
            }
        }
        
        public static string DriverBonusWarningTitle {
            get {
                return ResourceManager.GetString("DriverBonusWarningTitle", resourceCulture);
            }
        }
        
        public static string DriverBonusWarningMessage {
            get {
                return ResourceManager.GetString("DriverBonusWarningMessage", resourceCulture);
            }
        }
        
        public static string Submit {
            get {
                return ResourceManager.GetString("Submit", resourceCulture);
            }
        }
        
        public static string ViewRatingBtn {
            get {
                return ResourceManager.GetString("ViewRatingBtn", resourceCulture);
            }
        }
        
        public static string View_BookRating {
            get {
                return ResourceManager.GetString("View_BookRating", resourceCulture);
            }
        }
        
        public static string ResetPasswordSucessMessage {
            get {
                return ResourceManager.GetString("ResetPasswordSucessMessage", resourceCulture);
            }
        }
        
        public static string ResetPasswordSucessTitle {
            get {
                return ResourceManager.GetString("ResetPasswordSucessTitle", resourceCulture);
            }
        }
        
        public static string ChooseProviderDialogTitle {
            get {
                return ResourceManager.GetString("ChooseProviderDialogTitle", resourceCulture);
            }
        }
        
        public static string ChangePasswordConfirmmation {
            get {
                return ResourceManager.GetString("ChangePasswordConfirmmation", resourceCulture);
            }
        }
        
        public static string Tuto01Bottom {
            get {
                return ResourceManager.GetString("Tuto01Bottom", resourceCulture);
            }
        }
        
        public static string Tuto01Top {
            get {
                return ResourceManager.GetString("Tuto01Top", resourceCulture);
            }
        }
        
        public static string Tuto02Bottom {
            get {
                return ResourceManager.GetString("Tuto02Bottom", resourceCulture);
            }
        }
        
        public static string Tuto02Top {
            get {
                return ResourceManager.GetString("Tuto02Top", resourceCulture);
            }
        }
        
        public static string Tuto03Bottom {
            get {
                return ResourceManager.GetString("Tuto03Bottom", resourceCulture);
            }
        }
        
        public static string Tuto03Top {
            get {
                return ResourceManager.GetString("Tuto03Top", resourceCulture);
            }
        }
        
        public static string Tuto04Bottom {
            get {
                return ResourceManager.GetString("Tuto04Bottom", resourceCulture);
            }
        }
        
        public static string Tuto04Top {
            get {
                return ResourceManager.GetString("Tuto04Top", resourceCulture);
            }
        }
        
        public static string Tuto05Bottom {
            get {
                return ResourceManager.GetString("Tuto05Bottom", resourceCulture);
            }
        }
        
        public static string Tuto05Top {
            get {
                return ResourceManager.GetString("Tuto05Top", resourceCulture);
            }
        }
        
        public static string Tuto06Bottom {
            get {
                return ResourceManager.GetString("Tuto06Bottom", resourceCulture);
            }
        }
        
        public static string Tuto06Top {
            get {
                return ResourceManager.GetString("Tuto06Top", resourceCulture);
            }
        }
        
        public static string Tuto07Bottom {
            get {
                return ResourceManager.GetString("Tuto07Bottom", resourceCulture);
            }
        }
        
        public static string Tuto07Top {
            get {
                return ResourceManager.GetString("Tuto07Top", resourceCulture);
            }
        }
        
        public static string Tuto08Bottom {
            get {
                return ResourceManager.GetString("Tuto08Bottom", resourceCulture);
            }
        }
        
        public static string Tuto08Top {
            get {
                return ResourceManager.GetString("Tuto08Top", resourceCulture);
            }
        }
        
        public static string StreetNumberTitle {
            get {
                return ResourceManager.GetString("StreetNumberTitle", resourceCulture);
            }
        }
        
        public static string StreetNumberLabel {
            get {
                return ResourceManager.GetString("StreetNumberLabel", resourceCulture);
            }
        }
        
        public static string StreetNumberSearchBt {
            get {
                return ResourceManager.GetString("StreetNumberSearchBt", resourceCulture);
            }
        }
        
        public static string StreetNumberDoneBt {
            get {
                return ResourceManager.GetString("StreetNumberDoneBt", resourceCulture);
            }
        }
        
        public static string AddReminderMessage {
            get {
                return ResourceManager.GetString("AddReminderMessage", resourceCulture);
            }
        }
        
        public static string AddReminderTitle {
            get {
                return ResourceManager.GetString("AddReminderTitle", resourceCulture);
            }
        }
        
        public static string View_PaymentPreference {
            get {
                return ResourceManager.GetString("View_PaymentPreference", resourceCulture);
            }
        }
        
        public static string View_CreditCardsList {
            get {
                return ResourceManager.GetString("View_CreditCardsList", resourceCulture);
            }
        }
        
        public static string PaymentDetails_PaymentMethodsLabel {
            get {
                return ResourceManager.GetString("PaymentDetails.PaymentMethodsLabel", resourceCulture);
            }
        }
        
        public static string PaymentDetails_AddNewCreditCardButtonLabel {
            get {
                return ResourceManager.GetString("PaymentDetails.AddNewCreditCardButtonLabel", resourceCulture);
            }
        }
        
        public static string PaymentDetails_CreditCardLabel {
            get {
                return ResourceManager.GetString("PaymentDetails.CreditCardLabel", resourceCulture);
            }
        }
        
        public static string PaymentDetails_Optional {
            get {
                return ResourceManager.GetString("PaymentDetails.Optional", resourceCulture);
            }
        }
        
        public static string PaymentDetails_TipAmountLabel {
            get {
                return ResourceManager.GetString("PaymentDetails.TipAmountLabel", resourceCulture);
            }
        }
        
        public static string PaymentDetails_Label_Personal {
            get {
                return ResourceManager.GetString("PaymentDetails.Label.Personal", resourceCulture);
            }
        }
        
        public static string PaymentDetails_Label_Business {
            get {
                return ResourceManager.GetString("PaymentDetails.Label.Business", resourceCulture);
            }
        }
        
        public static string PaymentDetails_LabelName {
            get {
                return ResourceManager.GetString("PaymentDetails.LabelName", resourceCulture);
            }
        }
        
        public static string PaymentDetails_InvalidTipAmount {
            get {
                return ResourceManager.GetString("PaymentDetails.InvalidTipAmount", resourceCulture);
            }
        }
        
        public static string PaymentDetails_InvalidDataTitle {
            get {
                return ResourceManager.GetString("PaymentDetails.InvalidDataTitle", resourceCulture);
            }
        }
        
        public static string CreditCardZipCode {
            get {
                return ResourceManager.GetString("CreditCardZipCode", resourceCulture);
            }
        }
        
        public static string View_CreditCard {
            get {
                return ResourceManager.GetString("View_CreditCard", resourceCulture);
            }
        }
        
        public static string CreditCardInstructions {
            get {
                return ResourceManager.GetString("CreditCardInstructions", resourceCulture);
            }
        }
        
        public static string CreditCardRemoveErrorTitle {
            get {
                return ResourceManager.GetString("CreditCardRemoveErrorTitle", resourceCulture);
            }
        }
        
        public static string CreditCardRemoveErrorMessage {
            get {
                return ResourceManager.GetString("CreditCardRemoveErrorMessage", resourceCulture);
            }
        }
        
        public static string CreditCardRemoveErrorScheduledOrderMessage {
            get {
                return ResourceManager.GetString("CreditCardRemoveErrorScheduledOrderMessage", resourceCulture);
            }
        }
        
        public static string CreditCardLabel {
            get {
                return ResourceManager.GetString("CreditCardLabel", resourceCulture);
            }
        }
        
        public static string CreditCardName {
            get {
                return ResourceManager.GetString("CreditCardName", resourceCulture);
            }
        }
        
        public static string CreditCardNumber {
            get {
                return ResourceManager.GetString("CreditCardNumber", resourceCulture);
            }
        }
        
        public static string CreditCardType {
            get {
                return ResourceManager.GetString("CreditCardType", resourceCulture);
            }
        }
        
        public static string CreditCardExpMonth {
            get {
                return ResourceManager.GetString("CreditCardExpMonth", resourceCulture);
            }
        }
        
        public static string CreditCardExpYear {
            get {
                return ResourceManager.GetString("CreditCardExpYear", resourceCulture);
            }
        }
        
        public static string CreditCardCCV {
            get {
                return ResourceManager.GetString("CreditCardCCV", resourceCulture);
            }
        }
        
        public static string CreditCardErrorTitle {
            get {
                return ResourceManager.GetString("CreditCardErrorTitle", resourceCulture);
            }
        }
        
        public static string CreditCardError_Label {
            get {
                return ResourceManager.GetString("CreditCardError_Label", resourceCulture);
            }
        }
        
        public static string CreditCardRequiredFields {
            get {
                return ResourceManager.GetString("CreditCardRequiredFields", resourceCulture);
            }
        }
        
        public static string CreditCardInvalidCrediCardNumber {
            get {
                return ResourceManager.GetString("CreditCardInvalidCrediCardNumber", resourceCulture);
            }
        }
        
        public static string CreditCardInvalidCrediCardTypeAmex {
            get {
                return ResourceManager.GetString("CreditCardInvalidCrediCardTypeAmex", resourceCulture);
            }
        }
        
        public static string CreditCardInvalidCrediCardTypeVisaMastercard {
            get {
                return ResourceManager.GetString("CreditCardInvalidCrediCardTypeVisaMastercard", resourceCulture);
            }
        }
        
        public static string CreditCardInvalidCrediCardTypeDiscover {
            get {
                return ResourceManager.GetString("CreditCardInvalidCrediCardTypeDiscover", resourceCulture);
            }
        }
        
        public static string CreditCardErrorInvalid {
            get {
                return ResourceManager.GetString("CreditCardErrorInvalid", resourceCulture);
            }
        }
        
        public static string CreditCardErrorDeclined {
            get {
                return ResourceManager.GetString("CreditCardErrorDeclined", resourceCulture);
            }
        }
        
        public static string ReminderTitle {
            get {
                return ResourceManager.GetString("ReminderTitle", resourceCulture);
            }
        }
        
        public static string ReminderDetails {
            get {
                return ResourceManager.GetString("ReminderDetails", resourceCulture);
            }
        }
        
        public static string ChargeTypeCreditCardFile {
            get {
                return ResourceManager.GetString("ChargeTypeCreditCardFile", resourceCulture);
            }
        }
        
        public static string RemoveCreditCardMessage {
            get {
                return ResourceManager.GetString("RemoveCreditCardMessage", resourceCulture);
            }
        }
        
        public static string RemoveCreditCardTitle {
            get {
                return ResourceManager.GetString("RemoveCreditCardTitle", resourceCulture);
            }
        }
        
        public static string NoCreditCardSelected {
            get {
                return ResourceManager.GetString("NoCreditCardSelected", resourceCulture);
            }
        }
        
        public static string View_Payment {
            get {
                return ResourceManager.GetString("View_Payment", resourceCulture);
            }
        }
        
        public static string BackButton {
            get {
                return ResourceManager.GetString("BackButton", resourceCulture);
            }
        }
        
        public static string NoPreference {
            get {
                return ResourceManager.GetString("NoPreference", resourceCulture);
            }
        }
        
        public static string StreetNumberPlacesBt {
            get {
                return ResourceManager.GetString("StreetNumberPlacesBt", resourceCulture);
            }
        }
        
        public static string DriverInfoColor {
            get {
                return ResourceManager.GetString("DriverInfoColor", resourceCulture);
            }
        }
        
        public static string DriverInfoLicence {
            get {
                return ResourceManager.GetString("DriverInfoLicence", resourceCulture);
            }
        }
        
        public static string DriverInfoMake {
            get {
                return ResourceManager.GetString("DriverInfoMake", resourceCulture);
            }
        }
        
        public static string DriverInfoModel {
            get {
                return ResourceManager.GetString("DriverInfoModel", resourceCulture);
            }
        }
        
        public static string DriverInfoTaxiType {
            get {
                return ResourceManager.GetString("DriverInfoTaxiType", resourceCulture);
            }
        }
        
        public static string NoPhoneNumberMessage {
            get {
                return ResourceManager.GetString("NoPhoneNumberMessage", resourceCulture);
            }
        }
        
        public static string NoPhoneNumberTitle {
            get {
                return ResourceManager.GetString("NoPhoneNumberTitle", resourceCulture);
            }
        }
        
        public static string DeleteAddressBt {
            get {
                return ResourceManager.GetString("DeleteAddressBt", resourceCulture);
            }
        }
        
        public static string PassengerNameLabel {
            get {
                return ResourceManager.GetString("PassengerNameLabel", resourceCulture);
            }
        }
        
        public static string PassengerNumberLabel {
            get {
                return ResourceManager.GetString("PassengerNumberLabel", resourceCulture);
            }
        }
        
        public static string PassengerPhoneLabel {
            get {
                return ResourceManager.GetString("PassengerPhoneLabel", resourceCulture);
            }
        }
        
        public static string LargeBagsLabel {
            get {
                return ResourceManager.GetString("LargeBagsLabel", resourceCulture);
            }
        }
        
        public static string View_RideSummary {
            get {
                return ResourceManager.GetString("View_RideSummary", resourceCulture);
            }
        }
        
        public static string PayNow {
            get {
                return ResourceManager.GetString("PayNow", resourceCulture);
            }
        }
        
        public static string ReSendConfirmation {
            get {
                return ResourceManager.GetString("ReSendConfirmation", resourceCulture);
            }
        }
        
        public static string RideSummaryTitleText {
            get {
                return ResourceManager.GetString("RideSummaryTitleText", resourceCulture);
            }
        }
        
        public static string RideSummarySubTitleText {
            get {
                return ResourceManager.GetString("RideSummarySubTitleText", resourceCulture);
            }
        }
        
        public static string SendReceipt {
            get {
                return ResourceManager.GetString("SendReceipt", resourceCulture);
            }
        }
        
        public static string RateRide {
            get {
                return ResourceManager.GetString("RateRide", resourceCulture);
            }
        }
        
        public static string ReceiptSent {
            get {
                return ResourceManager.GetString("ReceiptSent", resourceCulture);
            }
        }
        
        public static string CmtTransactionSuccessMessage {
            get {
                return ResourceManager.GetString("CmtTransactionSuccessMessage", resourceCulture);
            }
        }
        
        public static string CmtTransactionSuccessTitle {
            get {
                return ResourceManager.GetString("CmtTransactionSuccessTitle", resourceCulture);
            }
        }
        
        public static string CmtTransactionResendConfirmationButtonText {
            get {
                return ResourceManager.GetString("CmtTransactionResendConfirmationButtonText", resourceCulture);
            }
        }
        
        public static string PaymentConfirmationMessageToDriver {
            get {
                return ResourceManager.GetString("PaymentConfirmationMessageToDriver", resourceCulture);
            }
        }
        
        public static string SendMessageErrorMessage {
            get {
                return ResourceManager.GetString("SendMessageErrorMessage", resourceCulture);
            }
        }
        
        public static string ConfirmationOfPaymentSent {
            get {
                return ResourceManager.GetString("ConfirmationOfPaymentSent", resourceCulture);
            }
        }
        
        public static string OkButtonText {
            get {
                return ResourceManager.GetString("OkButtonText", resourceCulture);
            }
        }
        
        public static string TaxiServerDownMessage {
            get {
                return ResourceManager.GetString("TaxiServerDownMessage", resourceCulture);
            }
        }
        
        public static string OrderNumber {
            get {
                return ResourceManager.GetString("OrderNumber", resourceCulture);
            }
        }
        
        public static string January {
            get {
                return ResourceManager.GetString("January", resourceCulture);
            }
        }
        
        public static string View_PayPal {
            get {
                return ResourceManager.GetString("View_PayPal", resourceCulture);
            }
        }
        
        public static string February {
            get {
                return ResourceManager.GetString("February", resourceCulture);
            }
        }
        
        public static string March {
            get {
                return ResourceManager.GetString("March", resourceCulture);
            }
        }
        
        public static string April {
            get {
                return ResourceManager.GetString("April", resourceCulture);
            }
        }
        
        public static string May {
            get {
                return ResourceManager.GetString("May", resourceCulture);
            }
        }
        
        public static string June {
            get {
                return ResourceManager.GetString("June", resourceCulture);
            }
        }
        
        public static string July {
            get {
                return ResourceManager.GetString("July", resourceCulture);
            }
        }
        
        public static string August {
            get {
                return ResourceManager.GetString("August", resourceCulture);
            }
        }
        
        public static string September {
            get {
                return ResourceManager.GetString("September", resourceCulture);
            }
        }
        
        public static string October {
            get {
                return ResourceManager.GetString("October", resourceCulture);
            }
        }
        
        public static string November {
            get {
                return ResourceManager.GetString("November", resourceCulture);
            }
        }
        
        public static string December {
            get {
                return ResourceManager.GetString("December", resourceCulture);
            }
        }
        
        public static string VehicleNumberErrorTitle {
            get {
                return ResourceManager.GetString("VehicleNumberErrorTitle", resourceCulture);
            }
        }
        
        public static string VehicleNumberErrorMessage {
            get {
                return ResourceManager.GetString("VehicleNumberErrorMessage", resourceCulture);
            }
        }
        
        public static string CreditCard {
            get {
                return ResourceManager.GetString("CreditCard", resourceCulture);
            }
        }
        
        public static string VehicleNumberInfo {
            get {
                return ResourceManager.GetString("VehicleNumberInfo", resourceCulture);
            }
        }
        
        public static string VehicleNumberNotice {
            get {
                return ResourceManager.GetString("VehicleNumberNotice", resourceCulture);
            }
        }
        
        public static string EmptyString {
            get {
                return ResourceManager.GetString("EmptyString", resourceCulture);
            }
        }
        
        public static string EstimatingFare {
            get {
                return ResourceManager.GetString("EstimatingFare", resourceCulture);
            }
        }
        
        public static string CmtCancelPayment {
            get {
                return ResourceManager.GetString("CmtCancelPayment", resourceCulture);
            }
        }
        
        public static string CmtCardNumber {
            get {
                return ResourceManager.GetString("CmtCardNumber", resourceCulture);
            }
        }
        
        public static string CmtCarNumber {
            get {
                return ResourceManager.GetString("CmtCarNumber", resourceCulture);
            }
        }
        
        public static string CmtChangePaymentInfo {
            get {
                return ResourceManager.GetString("CmtChangePaymentInfo", resourceCulture);
            }
        }
        
        public static string CmtRideLinqConfirmPairView {
            get {
                return ResourceManager.GetString("CmtRideLinqConfirmPairView", resourceCulture);
            }
        }
        
        public static string CmtConfirmPayment {
            get {
                return ResourceManager.GetString("CmtConfirmPayment", resourceCulture);
            }
        }
        
        public static string UnpairPayInCar {
            get {
                return ResourceManager.GetString("UnpairPayInCar", resourceCulture);
            }
        }
        
        public static string UnpairCancelOrder {
            get {
                return ResourceManager.GetString("UnpairCancelOrder", resourceCulture);
            }
        }
        
        public static string CmtRideLinqCancelChanges {
            get {
                return ResourceManager.GetString("CmtRideLinqCancelChanges", resourceCulture);
            }
        }
        
        public static string CmtRideLinqSaveChanges {
            get {
                return ResourceManager.GetString("CmtRideLinqSaveChanges", resourceCulture);
            }
        }
        
        public static string CmtRideLinqErrorTitle {
            get {
                return ResourceManager.GetString("CmtRideLinqErrorTitle", resourceCulture);
            }
        }
        
        public static string CmtRideLinqGenericErrorMessage {
            get {
                return ResourceManager.GetString("CmtRideLinqGenericErrorMessage", resourceCulture);
            }
        }
        
        public static string UnpairErrorMessage {
            get {
                return ResourceManager.GetString("UnpairErrorMessage", resourceCulture);
            }
        }
        
        public static string CmtTipAmount {
            get {
                return ResourceManager.GetString("CmtTipAmount", resourceCulture);
            }
        }
        
        public static string View_Payments_CmtRideLinqConfirmPairTitle {
            get {
                return ResourceManager.GetString("View_Payments_CmtRideLinqConfirmPairTitle", resourceCulture);
            }
        }
        
        public static string View_Payments_CmtRideLinqChangePaymentTitle {
            get {
                return ResourceManager.GetString("View_Payments_CmtRideLinqChangePaymentTitle", resourceCulture);
            }
        }
        
        public static string GooglePlayServicesNotAvailableTitle {
            get {
                return ResourceManager.GetString("GooglePlayServicesNotAvailableTitle", resourceCulture);
            }
        }
        
        public static string GooglePlayServicesNotAvailableMessage {
            get {
                return ResourceManager.GetString("GooglePlayServicesNotAvailableMessage", resourceCulture);
            }
        }
        
        public static string PaymentViewTotalText {
            get {
                return ResourceManager.GetString("PaymentViewTotalText", resourceCulture);
            }
        }
        
        public static string PaymentViewTipText {
            get {
                return ResourceManager.GetString("PaymentViewTipText", resourceCulture);
            }
        }
        
        public static string PaymentViewMeterAmountText {
            get {
                return ResourceManager.GetString("PaymentViewMeterAmountText", resourceCulture);
            }
        }
        
        public static string BookRatingErrorTitle {
            get {
                return ResourceManager.GetString("BookRatingErrorTitle", resourceCulture);
            }
        }
        
        public static string BookRatingErrorMessage {
            get {
                return ResourceManager.GetString("BookRatingErrorMessage", resourceCulture);
            }
        }
        
        public static string telrilioUrl {
            get {
                return ResourceManager.GetString("telrilioUrl", resourceCulture);
            }
        }
        
        public static string mobileKnowledgeUrl {
            get {
                return ResourceManager.GetString("mobileKnowledgeUrl", resourceCulture);
            }
        }
        
        public static string Destination {
            get {
                return ResourceManager.GetString("Destination", resourceCulture);
            }
        }
        
        public static string CmtRideLinqConfirmPairViewConfirmPairDetailText {
            get {
                return ResourceManager.GetString("CmtRideLinqConfirmPairViewConfirmPairDetailText", resourceCulture);
            }
        }
        
        public static string ViewAll {
            get {
                return ResourceManager.GetString("ViewAll", resourceCulture);
            }
        }
        
        public static string Collapse {
            get {
                return ResourceManager.GetString("Collapse", resourceCulture);
            }
        }
        
        public static string ScanCreditCard {
            get {
                return ResourceManager.GetString("ScanCreditCard", resourceCulture);
            }
        }
        
        public static string SetAsDefaultCreditCard {
            get {
                return ResourceManager.GetString("SetAsDefaultCreditCard", resourceCulture);
            }
        }
        
        public static string View_InitializeOrderForAccountPayment {
            get {
                return ResourceManager.GetString("View_InitializeOrderForAccountPayment", resourceCulture);
            }
        }
        
        public static string Error_AccountPaymentTitle {
            get {
                return ResourceManager.GetString("Error_AccountPaymentTitle", resourceCulture);
            }
        }
        
        public static string AccountPaymentNumberRequiredTitle {
            get {
                return ResourceManager.GetString("AccountPaymentNumberRequiredTitle", resourceCulture);
            }
        }
        
        public static string AccountPaymentNumberRequiredMessage {
            get {
                return ResourceManager.GetString("AccountPaymentNumberRequiredMessage", resourceCulture);
            }
        }
        
        public static string AccountPaymentCustomerNumberRequiredTitle {
            get {
                return ResourceManager.GetString("AccountPaymentCustomerNumberRequiredTitle", resourceCulture);
            }
        }
        
        public static string AccountPaymentCustomerNumberRequiredMessage {
            get {
                return ResourceManager.GetString("AccountPaymentCustomerNumberRequiredMessage", resourceCulture);
            }
        }
        
        public static string Error_AccountPaymentMessage {
            get {
                return ResourceManager.GetString("Error_AccountPaymentMessage", resourceCulture);
            }
        }
        
        public static string Error_AccountPaymentQuestionRequiredMessage {
            get {
                return ResourceManager.GetString("Error_AccountPaymentQuestionRequiredMessage", resourceCulture);
            }
        }
        
        public static string AccountPaymentQuestionsRequired {
            get {
                return ResourceManager.GetString("AccountPaymentQuestionsRequired", resourceCulture);
            }
        }
        
        public static string AccountPaymentQuestionsPlaceHolder {
            get {
                return ResourceManager.GetString("AccountPaymentQuestionsPlaceHolder", resourceCulture);
            }
        }
        
        public static string TAXI {
            get {
                return ResourceManager.GetString("TAXI", resourceCulture);
            }
        }
        
        public static string WarningPushServiceTitle {
            get {
                return ResourceManager.GetString("WarningPushServiceTitle", resourceCulture);
            }
        }
        
        public static string WarningPushServiceMessage {
            get {
                return ResourceManager.GetString("WarningPushServiceMessage", resourceCulture);
            }
        }
        
        public static string WarningPushServiceAction {
            get {
                return ResourceManager.GetString("WarningPushServiceAction", resourceCulture);
            }
        }
        
        public static string View_AccountConfirmation_Button {
            get {
                return ResourceManager.GetString("View_AccountConfirmation_Button", resourceCulture);
            }
        }
        
        public static string View_AccountConfirmationTitle {
            get {
                return ResourceManager.GetString("View_AccountConfirmationTitle", resourceCulture);
            }
        }
        
        public static string View_AccountConfirmation_Label_Code {
            get {
                return ResourceManager.GetString("View_AccountConfirmation_Label_Code", resourceCulture);
            }
        }
        
        public static string View_AccountConfirmation_Label_Instructions {
            get {
                return ResourceManager.GetString("View_AccountConfirmation_Label_Instructions", resourceCulture);
            }
        }
        
        public static string AccountConfirmation_ErrorTitle {
            get {
                return ResourceManager.GetString("AccountConfirmation_ErrorTitle", resourceCulture);
            }
        }
        
        public static string DeleteCreditCard {
            get {
                return ResourceManager.GetString("DeleteCreditCard", resourceCulture);
            }
        }
        
        public static string DeleteCreditCardTitle {
            get {
                return ResourceManager.GetString("DeleteCreditCardTitle", resourceCulture);
            }
        }
        
        public static string PayInCar {
            get {
                return ResourceManager.GetString("PayInCar", resourceCulture);
            }
        }
        
        public static string CreditCardAdded {
            get {
                return ResourceManager.GetString("CreditCardAdded", resourceCulture);
            }
        }
        
        public static string CreditCardAdded_PayInCarDisabled {
            get {
                return ResourceManager.GetString("CreditCardAdded_PayInCarDisabled", resourceCulture);
            }
        }
        
        public static string PendingOrderMessage {
            get {
                return ResourceManager.GetString("PendingOrderMessage", resourceCulture);
            }
        }
        
        public static string PendingOrderView {
            get {
                return ResourceManager.GetString("PendingOrderView", resourceCulture);
            }
        }
        
        public static string PendingOrderCancel {
            get {
                return ResourceManager.GetString("PendingOrderCancel", resourceCulture);
            }
        }
        
        public static string Eta {
            get {
                return ResourceManager.GetString("Eta", resourceCulture);
            }
        }
        
        public static string EtaDurationUnit {
            get {
                return ResourceManager.GetString("EtaDurationUnit", resourceCulture);
            }
        }
        
        public static string EtaDurationUnitPlural {
            get {
                return ResourceManager.GetString("EtaDurationUnitPlural", resourceCulture);
            }
        }
        
        public static string StatusEta {
            get {
                return ResourceManager.GetString("StatusEta", resourceCulture);
            }
        }
        
        public static string NoCardOnFileMessage {
            get {
                return ResourceManager.GetString("NoCardOnFileMessage", resourceCulture);
            }
        }
        
        public static string CardExpiredMessage {
            get {
                return ResourceManager.GetString("CardExpiredMessage", resourceCulture);
            }
        }
        
        public static string CreditCardExpiredTitle {
            get {
                return ResourceManager.GetString("CreditCardExpiredTitle", resourceCulture);
            }
        }
        
        public static string CardExpiredNonMandatoryMessage {
            get {
                return ResourceManager.GetString("CardExpiredNonMandatoryMessage", resourceCulture);
            }
        }
        
        public static string CreditCardExpiredUpdateNow {
            get {
                return ResourceManager.GetString("CreditCardExpiredUpdateNow", resourceCulture);
            }
        }
        
        public static string AddACardButton {
            get {
                return ResourceManager.GetString("AddACardButton", resourceCulture);
            }
        }
        
        public static string View_NotificationSettings {
            get {
                return ResourceManager.GetString("View_NotificationSettings", resourceCulture);
            }
        }
        
        public static string EtaNotAvailable {
            get {
                return ResourceManager.GetString("EtaNotAvailable", resourceCulture);
            }
        }
        
        public static string DontAsk {
            get {
                return ResourceManager.GetString("DontAsk", resourceCulture);
            }
        }
        
        public static string PanelMenuViewNotificationsText {
            get {
                return ResourceManager.GetString("PanelMenuViewNotificationsText", resourceCulture);
            }
        }
        
        public static string NotNow {
            get {
                return ResourceManager.GetString("NotNow", resourceCulture);
            }
        }
        
        public static string Notification_OrderCancellationConfirmationPush {
            get {
                return ResourceManager.GetString("Notification_OrderCancellationConfirmationPush", resourceCulture);
            }
        }
        
        public static string Notification_UnpairingReminderPush {
            get {
                return ResourceManager.GetString("Notification_UnpairingReminderPush", resourceCulture);
            }
        }
        
        public static string Notification_BookingConfirmationEmail {
            get {
                return ResourceManager.GetString("Notification_BookingConfirmationEmail", resourceCulture);
            }
        }
        
        public static string RateLastRide {
            get {
                return ResourceManager.GetString("RateLastRide", resourceCulture);
            }
        }
        
        public static string Notification_ConfirmPairingPush {
            get {
                return ResourceManager.GetString("Notification_ConfirmPairingPush", resourceCulture);
            }
        }
        
        public static string RateLastRideMessage {
            get {
                return ResourceManager.GetString("RateLastRideMessage", resourceCulture);
            }
        }
        
        public static string Notification_DriverAssignedEmail {
            get {
                return ResourceManager.GetString("Notification_DriverAssignedEmail", resourceCulture);
            }
        }
        
        public static string RateLastRideTitle {
            get {
                return ResourceManager.GetString("RateLastRideTitle", resourceCulture);
            }
        }
        
        public static string Notification_DriverAssignedPush {
            get {
                return ResourceManager.GetString("Notification_DriverAssignedPush", resourceCulture);
            }
        }
        
        public static string Notification_Enabled {
            get {
                return ResourceManager.GetString("Notification_Enabled", resourceCulture);
            }
        }
        
        public static string Notification_NearbyTaxiPush {
            get {
                return ResourceManager.GetString("Notification_NearbyTaxiPush", resourceCulture);
            }
        }
        
        public static string Notification_PaymentConfirmationPush {
            get {
                return ResourceManager.GetString("Notification_PaymentConfirmationPush", resourceCulture);
            }
        }
        
        public static string Notification_ReceiptEmail {
            get {
                return ResourceManager.GetString("Notification_ReceiptEmail", resourceCulture);
            }
        }
        
        public static string Notification_DriverBailedPush {
            get {
                return ResourceManager.GetString("Notification_DriverBailedPush", resourceCulture);
            }
        }
        
        public static string Notification_NoShowPush {
            get {
                return ResourceManager.GetString("Notification_NoShowPush", resourceCulture);
            }
        }
        
        public static string Notification_VehicleAtPickupPush {
            get {
                return ResourceManager.GetString("Notification_VehicleAtPickupPush", resourceCulture);
            }
        }
        
        public static string Toggle_Off {
            get {
                return ResourceManager.GetString("Toggle_Off", resourceCulture);
            }
        }
        
        public static string Toggle_On {
            get {
                return ResourceManager.GetString("Toggle_On", resourceCulture);
            }
        }
        
        public static string PaymentInCar {
            get {
                return ResourceManager.GetString("PaymentInCar", resourceCulture);
            }
        }
        
        public static string ChargeAccount {
            get {
                return ResourceManager.GetString("ChargeAccount", resourceCulture);
            }
        }
        
        public static string CardOnFile {
            get {
                return ResourceManager.GetString("CardOnFile", resourceCulture);
            }
        }
        
        public static string EstimateFareCalculating {
            get {
                return ResourceManager.GetString("EstimateFareCalculating", resourceCulture);
            }
        }
        
        public static string Knowledgabledriver {
            get {
                return ResourceManager.GetString("Knowledgabledriver", resourceCulture);
            }
        }
        
        public static string Safety {
            get {
                return ResourceManager.GetString("Safety", resourceCulture);
            }
        }
        
        public static string Politeness {
            get {
                return ResourceManager.GetString("Politeness", resourceCulture);
            }
        }
        
        public static string CallDriverUsingProxyMessage {
            get {
                return ResourceManager.GetString("CallDriverUsingProxyMessage", resourceCulture);
            }
        }
        
        public static string CallDriverUsingProxyErrorMessage {
            get {
                return ResourceManager.GetString("CallDriverUsingProxyErrorMessage", resourceCulture);
            }
        }
        
        public static string TaxiHailNetworkTimeOutPopupTitle {
            get {
                return ResourceManager.GetString("TaxiHailNetworkTimeOutPopupTitle", resourceCulture);
            }
        }
        
        public static string TaxiHailNetworkTimeOutPopupMessage {
            get {
                return ResourceManager.GetString("TaxiHailNetworkTimeOutPopupMessage", resourceCulture);
            }
        }
        
        public static string TaxiHailNetworkTimeOutPopupAccept {
            get {
                return ResourceManager.GetString("TaxiHailNetworkTimeOutPopupAccept", resourceCulture);
            }
        }
        
        public static string TaxiHailNetworkTimeOutPopupRefuse {
            get {
                return ResourceManager.GetString("TaxiHailNetworkTimeOutPopupRefuse", resourceCulture);
            }
        }
        
        public static string DriverInfoCompany {
            get {
                return ResourceManager.GetString("DriverInfoCompany", resourceCulture);
            }
        }
        
        public static string TaxiHailNetworkTimeOutErrorTitle {
            get {
                return ResourceManager.GetString("TaxiHailNetworkTimeOutErrorTitle", resourceCulture);
            }
        }
        
        public static string NetworkTimeOutPopupAlways {
            get {
                return ResourceManager.GetString("NetworkTimeOutPopupAlways", resourceCulture);
            }
        }
        
        public static string TaxiHailNetworkTimeOutPopupAlways {
            get {
                return ResourceManager.GetString("TaxiHailNetworkTimeOutPopupAlways", resourceCulture);
            }
        }
        
        public static string NetworkContactingNextDispatchDescription {
            get {
                return ResourceManager.GetString("NetworkContactingNextDispatchDescription", resourceCulture);
            }
        }
        
        public static string UpdateBookingSettingsEmptyAccount {
            get {
                return ResourceManager.GetString("UpdateBookingSettingsEmptyAccount", resourceCulture);
            }
        }
        
        public static string UpdateBookingSettingsInvalidAccount {
            get {
                return ResourceManager.GetString("UpdateBookingSettingsInvalidAccount", resourceCulture);
            }
        }
        
        public static string CreditCardBookingSettingsError {
            get {
                return ResourceManager.GetString("CreditCardBookingSettingsError", resourceCulture);
            }
        }
        
        public static string UpdateBookingSettingsGenericError {
            get {
                return ResourceManager.GetString("UpdateBookingSettingsGenericError", resourceCulture);
            }
        }
        
        public static string UpdateBookingSettingsInvalidCoF {
            get {
                return ResourceManager.GetString("UpdateBookingSettingsInvalidCoF", resourceCulture);
            }
        }
        
        public static string MarketChangedMessage {
            get {
                return ResourceManager.GetString("MarketChangedMessage", resourceCulture);
            }
        }
        
        public static string MarketChangedMessageTitle {
            get {
                return ResourceManager.GetString("MarketChangedMessageTitle", resourceCulture);
            }
        }
        
        public static string PanelMenuViewTaxiHailNetworkText {
            get {
                return ResourceManager.GetString("PanelMenuViewTaxiHailNetworkText", resourceCulture);
            }
        }
        
        public static string UserTaxiHailNetwork_Enabled {
            get {
                return ResourceManager.GetString("UserTaxiHailNetwork_Enabled", resourceCulture);
            }
        }
        
        public static string View_UserTaxiHailNetworkSettings {
            get {
                return ResourceManager.GetString("View_UserTaxiHailNetworkSettings", resourceCulture);
            }
        }
        
        public static string PromoCodeLabel {
            get {
                return ResourceManager.GetString("PromoCodeLabel", resourceCulture);
            }
        }
        
        public static string PromoMustUseCardOnFileMessage {
            get {
                return ResourceManager.GetString("PromoMustUseCardOnFileMessage", resourceCulture);
            }
        }
        
        public static string PromoMustHavePaymentMethodSetMessage_Multiple {
            get {
                return ResourceManager.GetString("PromoMustHavePaymentMethodSetMessage_Multiple", resourceCulture);
            }
        }
        
        public static string PromoMustHavePaymentMethodSetMessage_PayPal {
            get {
                return ResourceManager.GetString("PromoMustHavePaymentMethodSetMessage_PayPal", resourceCulture);
            }
        }
        
        public static string PromoMustHavePaymentMethodSetMessage_CreditCard {
            get {
                return ResourceManager.GetString("PromoMustHavePaymentMethodSetMessage_CreditCard", resourceCulture);
            }
        }
        
        public static string PromoMustUseCardOnFileWarningMessage {
            get {
                return ResourceManager.GetString("PromoMustUseCardOnFileWarningMessage", resourceCulture);
            }
        }
        
        public static string WarningPromoCodeDontShow {
            get {
                return ResourceManager.GetString("WarningPromoCodeDontShow", resourceCulture);
            }
        }
        
        public static string WarningCardOnFileDontShow {
            get {
                return ResourceManager.GetString("WarningCardOnFileDontShow", resourceCulture);
            }
        }
        
        public static string PanelMenuViewPromotionsText {
            get {
                return ResourceManager.GetString("PanelMenuViewPromotionsText", resourceCulture);
            }
        }
        
        public static string UnpairPayInCarWarningMessage {
            get {
                return ResourceManager.GetString("UnpairPayInCarWarningMessage", resourceCulture);
            }
        }
        
        public static string UnpairPayInCarWarningMessageWithPromo {
            get {
                return ResourceManager.GetString("UnpairPayInCarWarningMessageWithPromo", resourceCulture);
            }
        }
        
        public static string UnpairCancelWarningMessage {
            get {
                return ResourceManager.GetString("UnpairCancelWarningMessage", resourceCulture);
            }
        }
        
        public static string UnpairCancelWarningMessageWithPromo {
            get {
                return ResourceManager.GetString("UnpairCancelWarningMessageWithPromo", resourceCulture);
            }
        }
        
        public static string UnpairWarningOkButton {
            get {
                return ResourceManager.GetString("UnpairWarningOkButton", resourceCulture);
            }
        }
        
        public static string UnpairWarningCancelButton {
            get {
                return ResourceManager.GetString("UnpairWarningCancelButton", resourceCulture);
            }
        }
        
        public static string View_Promotions {
            get {
                return ResourceManager.GetString("View_Promotions", resourceCulture);
            }
        }
        
        public static string PromoExpiringSoonMessage {
            get {
                return ResourceManager.GetString("PromoExpiringSoonMessage", resourceCulture);
            }
        }
        
        public static string PromoExpiringIn1DayMessage {
            get {
                return ResourceManager.GetString("PromoExpiringIn1DayMessage", resourceCulture);
            }
        }
        
        public static string PromoExpiringToday {
            get {
                return ResourceManager.GetString("PromoExpiringToday", resourceCulture);
            }
        }
        
        public static string PromoBookRide {
            get {
                return ResourceManager.GetString("PromoBookRide", resourceCulture);
            }
        }
        
        public static string PromotionViewNoPromotionLabel {
            get {
                return ResourceManager.GetString("PromotionViewNoPromotionLabel", resourceCulture);
            }
        }
        
        public static string Processing {
            get {
                return ResourceManager.GetString("Processing", resourceCulture);
            }
        }
        
        public static string Notification_PromotionUnlockedEmail {
            get {
                return ResourceManager.GetString("Notification_PromotionUnlockedEmail", resourceCulture);
            }
        }
        
        public static string Notification_PromotionUnlockedPush {
            get {
                return ResourceManager.GetString("Notification_PromotionUnlockedPush", resourceCulture);
            }
        }
        
        public static string PromoProgress {
            get {
                return ResourceManager.GetString("PromoProgress", resourceCulture);
            }
        }
        
        public static string ErrorCreateOrder_PendingOrder {
            get {
                return ResourceManager.GetString("ErrorCreateOrder_PendingOrder", resourceCulture);
            }
        }
        
        public static string LinkPayPal {
            get {
                return ResourceManager.GetString("LinkPayPal", resourceCulture);
            }
        }
        
        public static string UnlinkPayPal {
            get {
                return ResourceManager.GetString("UnlinkPayPal", resourceCulture);
            }
        }
        
        public static string LinkPayPalCCWarning {
            get {
                return ResourceManager.GetString("LinkPayPalCCWarning", resourceCulture);
            }
        }
        
        public static string AddCoFPayPalWarning {
            get {
                return ResourceManager.GetString("AddCoFPayPalWarning", resourceCulture);
            }
        }
        
        public static string PayPalErrorTitle {
            get {
                return ResourceManager.GetString("PayPalErrorTitle", resourceCulture);
            }
        }
        
        public static string PayPalLinkError {
            get {
                return ResourceManager.GetString("PayPalLinkError", resourceCulture);
            }
        }
        
        public static string PayPalUnlinkError {
            get {
                return ResourceManager.GetString("PayPalUnlinkError", resourceCulture);
            }
        }
        
        public static string LinkPayPalConfirmation {
            get {
                return ResourceManager.GetString("LinkPayPalConfirmation", resourceCulture);
            }
        }
        
        public static string PayPalLinked {
            get {
                return ResourceManager.GetString("PayPalLinked", resourceCulture);
            }
        }
        
        public static string PayPalLinkedInfo {
            get {
                return ResourceManager.GetString("PayPalLinkedInfo", resourceCulture);
            }
        }
        
        public static string NoPairingCreditCard {
            get {
                return ResourceManager.GetString("NoPairingCreditCard", resourceCulture);
            }
        }
        
        public static string InvalidPassengersNumberTitle {
            get {
                return ResourceManager.GetString("InvalidPassengersNumberTitle", resourceCulture);
            }
        }
        
        public static string InvalidPassengersNumber {
            get {
                return ResourceManager.GetString("InvalidPassengersNumber", resourceCulture);
            }
        }
        
        public static string Overdue_TransactionId {
            get {
                return ResourceManager.GetString("Overdue_TransactionId", resourceCulture);
            }
        }
        
        public static string Overdue_Date {
            get {
                return ResourceManager.GetString("Overdue_Date", resourceCulture);
            }
        }
        
        public static string Overdue_Amount {
            get {
                return ResourceManager.GetString("Overdue_Amount", resourceCulture);
            }
        }
        
        public static string Overdue_Retry {
            get {
                return ResourceManager.GetString("Overdue_Retry", resourceCulture);
            }
        }
        
        public static string Overdue_AddNewCard {
            get {
                return ResourceManager.GetString("Overdue_AddNewCard", resourceCulture);
            }
        }
        
        public static string View_Overdue {
            get {
                return ResourceManager.GetString("View_Overdue", resourceCulture);
            }
        }
        
        public static string Overdue_Failed_Message {
            get {
                return ResourceManager.GetString("Overdue_Failed_Message", resourceCulture);
            }
        }
        
        public static string Overdue_Failed_Title {
            get {
                return ResourceManager.GetString("Overdue_Failed_Title", resourceCulture);
            }
        }
        
        public static string Overdue_Succeed_Message {
            get {
                return ResourceManager.GetString("Overdue_Succeed_Message", resourceCulture);
            }
        }
        
        public static string Overdue_Succeed_Title {
            get {
                return ResourceManager.GetString("Overdue_Succeed_Title", resourceCulture);
            }
        }
        
        public static string Overdue_Instructions {
            get {
                return ResourceManager.GetString("Overdue_Instructions", resourceCulture);
            }
        }
        
        public static string Overdue_IBSOrderId {
            get {
                return ResourceManager.GetString("Overdue_IBSOrderId", resourceCulture);
            }
        }
        
        public static string Overdue_OutstandingPaymentExists {
            get {
                return ResourceManager.GetString("Overdue_OutstandingPaymentExists", resourceCulture);
            }
        }
        
        public static string PromoDescriptionCode {
            get {
                return ResourceManager.GetString("PromoDescriptionCode", resourceCulture);
            }
        }
        
        public static string PromoApply {
            get {
                return ResourceManager.GetString("PromoApply", resourceCulture);
            }
        }
        
        public static string CreateAccountPayBackPlaceHolder {
            get {
                return ResourceManager.GetString("CreateAccountPayBackPlaceHolder", resourceCulture);
            }
        }
        
        public static string PromotionButton {
            get {
                return ResourceManager.GetString("PromotionButton", resourceCulture);
            }
        }
        
        public static string NoPayBackErrorMessage {
            get {
                return ResourceManager.GetString("NoPayBackErrorMessage", resourceCulture);
            }
        }
        
        public static string InvalidPayBackErrorMessage {
            get {
                return ResourceManager.GetString("InvalidPayBackErrorMessage", resourceCulture);
            }
        }
        
        public static string RideSettingsPayBack {
            get {
                return ResourceManager.GetString("RideSettingsPayBack", resourceCulture);
            }
        }
        
        public static string FilteredAddresses_Error_Title {
            get {
                return ResourceManager.GetString("FilteredAddresses_Error_Title", resourceCulture);
            }
        }
        
        public static string FilteredAddresses_Error_Message {
            get {
                return ResourceManager.GetString("FilteredAddresses_Error_Message", resourceCulture);
            }
        }
        
        public static string View_RideLinqStatus {
            get {
                return ResourceManager.GetString("View_RideLinqStatus", resourceCulture);
            }
        }
        
        public static string View_RideLinqSummary {
            get {
                return ResourceManager.GetString("View_RideLinqSummary", resourceCulture);
            }
        }
        
        public static string HistoryLoadError {
            get {
                return ResourceManager.GetString("HistoryLoadError", resourceCulture);
            }
        }
        
        public static string View_RideLinqPair {
            get {
                return ResourceManager.GetString("View_RideLinqPair", resourceCulture);
            }
        }
        
        public static string PromotionLoadError {
            get {
                return ResourceManager.GetString("PromotionLoadError", resourceCulture);
            }
        }
        
        public static string HomeView_ManualPairing {
            get {
                return ResourceManager.GetString("HomeView_ManualPairing", resourceCulture);
            }
        }
        
        public static string HomeView_BookTaxi {
            get {
                return ResourceManager.GetString("HomeView_BookTaxi", resourceCulture);
            }
        }
        
        public static string RideSettingsLoadError {
            get {
                return ResourceManager.GetString("RideSettingsLoadError", resourceCulture);
            }
        }
        
        public static string ManualPairingForRideLinQ_Pair {
            get {
                return ResourceManager.GetString("ManualPairingForRideLinQ_Pair", resourceCulture);
            }
        }
        
        public static string PaymentLoadError {
            get {
                return ResourceManager.GetString("PaymentLoadError", resourceCulture);
            }
        }
        
        public static string ManualPairingForRideLinQ_Instructions {
            get {
                return ResourceManager.GetString("ManualPairingForRideLinQ_Instructions", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Distance {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Distance", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Total {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Total", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Fare {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Fare", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Tax {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Tax", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Tip {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Tip", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Unpair {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Unpair", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_PairingError {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_PairingError", resourceCulture);
            }
        }
        
        public static string ManualPairingForRideLinQ_Error_Title {
            get {
                return ResourceManager.GetString("ManualPairingForRideLinQ_Error_Title", resourceCulture);
            }
        }
        
        public static string ManualPairingForRideLinQ_Error_Message {
            get {
                return ResourceManager.GetString("ManualPairingForRideLinQ_Error_Message", resourceCulture);
            }
        }
        
        public static string ManualPairingForRideLinQ_InvalidCode_Title {
            get {
                return ResourceManager.GetString("ManualPairingForRideLinQ_InvalidCode_Title", resourceCulture);
            }
        }
        
        public static string ManualPairingForRideLinQ_InvalidCode_Message {
            get {
                return ResourceManager.GetString("ManualPairingForRideLinQ_InvalidCode_Message", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Driver {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Driver", resourceCulture);
            }
        }
        
        public static string ManualRideLinqSummary_Done {
            get {
                return ResourceManager.GetString("ManualRideLinqSummary_Done", resourceCulture);
            }
        }
        
        public static string ManualUnPairingForRideLinQ_Error_Message {
            get {
                return ResourceManager.GetString("ManualUnPairingForRideLinQ_Error_Message", resourceCulture);
            }
        }
        
        public static string StatusConfirmCancelRideAndWarnForCancellationFees {
            get {
                return ResourceManager.GetString("StatusConfirmCancelRideAndWarnForCancellationFees", resourceCulture);
            }
        }
        
        public static string BookATaxi_Message {
            get {
                return ResourceManager.GetString("BookATaxi_Message", resourceCulture);
            }
        }
        
        public static string InvalidChargeType {
            get {
                return ResourceManager.GetString("InvalidChargeType", resourceCulture);
            }
        }
        
        public static string InvalidChargeTypeTitle {
            get {
                return ResourceManager.GetString("InvalidChargeTypeTitle", resourceCulture);
            }
        }
        
        public static string AddPaymentMethod_Multiple {
            get {
                return ResourceManager.GetString("AddPaymentMethod_Multiple", resourceCulture);
            }
        }
        
        public static string AddPaymentMethod_CreditCard {
            get {
                return ResourceManager.GetString("AddPaymentMethod_CreditCard", resourceCulture);
            }
        }
        
        public static string AddPaymentMethod_PayPal {
            get {
                return ResourceManager.GetString("AddPaymentMethod_PayPal", resourceCulture);
            }
        }
        
        public static string CurrentBookingDisabledTitle {
            get {
                return ResourceManager.GetString("CurrentBookingDisabledTitle", resourceCulture);
            }
        }
        
        public static string ManualRideLinqNoCardOnFile {
            get {
                return ResourceManager.GetString("ManualRideLinqNoCardOnFile", resourceCulture);
            }
        }
        
        public static string ManualRideLinqDeactivatedCardOnFile {
            get {
                return ResourceManager.GetString("ManualRideLinqDeactivatedCardOnFile", resourceCulture);
            }
        }
        
        public static string CvvRequiredTitle {
            get {
                return ResourceManager.GetString("CvvRequiredTitle", resourceCulture);
            }
        }
        
        public static string CvvRequiredMessage {
            get {
                return ResourceManager.GetString("CvvRequiredMessage", resourceCulture);
            }
        }
        
        public static string Error_InvalidCvvTitle {
            get {
                return ResourceManager.GetString("Error_InvalidCvvTitle", resourceCulture);
            }
        }
        
        public static string Error_InvalidCvvMessage {
            get {
                return ResourceManager.GetString("Error_InvalidCvvMessage", resourceCulture);
            }
        }
        
        public static string ManualRideLinqCreditCardDisabled {
            get {
                return ResourceManager.GetString("ManualRideLinqCreditCardDisabled", resourceCulture);
            }
        }
        
        public static string GenericErrorTitle {
            get {
                return ResourceManager.GetString("GenericErrorTitle", resourceCulture);
            }
        }
        
        public static string MenuButton {
            get {
                return ResourceManager.GetString("MenuButton", resourceCulture);
            }
        }
        
        public static string CallDriverUsingProxyPrompt {
            get {
                return ResourceManager.GetString("CallDriverUsingProxyPrompt", resourceCulture);
            }
        }
        
        public static string LocateMeButton {
            get {
                return ResourceManager.GetString("LocateMeButton", resourceCulture);
            }
        }
        
        public static string StatusEditAutoTipButton {
            get {
                return ResourceManager.GetString("StatusEditAutoTipButton", resourceCulture);
            }
        }
        
        public static string StatusEditAutoPaymentButton {
            get {
                return ResourceManager.GetString("StatusEditAutoPaymentButton", resourceCulture);
            }
        }
        
        public static string AirportsButton {
            get {
                return ResourceManager.GetString("AirportsButton", resourceCulture);
            }
        }
        
        public static string View_EditAutoTip {
            get {
                return ResourceManager.GetString("View_EditAutoTip", resourceCulture);
            }
        }
        
        public static string View_EditAutoPayment {
            get {
                return ResourceManager.GetString("View_EditAutoPayment", resourceCulture);
            }
        }
        
        public static string TrainStationsButton {
            get {
                return ResourceManager.GetString("TrainStationsButton", resourceCulture);
            }
        }
        
        public static string Error_EditAutoTipMessage {
            get {
                return ResourceManager.GetString("Error_EditAutoTipMessage", resourceCulture);
            }
        }
        
        public static string StreetNumber {
            get {
                return ResourceManager.GetString("StreetNumber", resourceCulture);
            }
        }
        
        public static string Error_EditAutoTipTitle {
            get {
                return ResourceManager.GetString("Error_EditAutoTipTitle", resourceCulture);
            }
        }
        
        public static string CloseTutorial {
            get {
                return ResourceManager.GetString("CloseTutorial", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Extra {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Extra", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Toll {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Toll", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Medallion {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Medallion", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Payment {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Payment", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Email {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Email", resourceCulture);
            }
        }
        
        public static string ManualRideLinqStatus_Greetings {
            get {
                return ResourceManager.GetString("ManualRideLinqStatus_Greetings", resourceCulture);
            }
        }
        
        public static string MessageToDriverTitle {
            get {
                return ResourceManager.GetString("MessageToDriverTitle", resourceCulture);
            }
        }
        
        public static string ServiceError_ErrorCreatingOrderMessage {
            get {
                return ResourceManager.GetString("ServiceError_ErrorCreatingOrderMessage", resourceCulture);
            }
        }
        
        public static string SendMessageToDriverErrorMessage {
            get {
                return ResourceManager.GetString("SendMessageToDriverErrorMessage", resourceCulture);
            }
        }
        
        public static string ServiceError_ErrorCreatingOrderMessage_NoCall {
            get {
                return ResourceManager.GetString("ServiceError_ErrorCreatingOrderMessage_NoCall", resourceCulture);
            }
        }
        
        public static string DialCodeSelectorTitle {
            get {
                return ResourceManager.GetString("DialCodeSelectorTitle", resourceCulture);
            }
        }
        
        public static string ServiceError_EmailClientAbsent {
            get {
                return ResourceManager.GetString("ServiceError_EmailClientAbsent", resourceCulture);
            }
        }
        
        public static string DriverInfoVehicleMedallion {
            get {
                return ResourceManager.GetString("DriverInfoVehicleMedallion", resourceCulture);
            }
        }
        
        public static string ResendConfirmationCodeButtonText {
            get {
                return ResourceManager.GetString("ResendConfirmationCodeButtonText", resourceCulture);
            }
        }
        
        public static string ResendConfirmationCodeTitle {
            get {
                return ResourceManager.GetString("ResendConfirmationCodeTitle", resourceCulture);
            }
        }
        
        public static string ResendConfirmationCodeText {
            get {
                return ResourceManager.GetString("ResendConfirmationCodeText", resourceCulture);
            }
        }
        
        public static string OtherListItemLabel {
            get {
                return ResourceManager.GetString("OtherListItemLabel", resourceCulture);
            }
        }
        
        public static string OtherListItemPromptLabel {
            get {
                return ResourceManager.GetString("OtherListItemPromptLabel", resourceCulture);
            }
        }
        
        public static string EtaLessThanAMinute {
            get {
                return ResourceManager.GetString("EtaLessThanAMinute", resourceCulture);
            }
        }

        public static string TipPercent_Error
        {
            get
            {
                return ResourceManager.GetString("TipPercent_Error", resourceCulture);
            }
        }

        public static string SetCreditCardAsDefault_Error
        {
            get
            {
                return ResourceManager.GetString("SetCreditCardAsDefault_Error", resourceCulture);
            }
        }

        public static string DefaultCreditCard_Label
        {
            get
            {
                return ResourceManager.GetString("DefaultCreditCard_Label", resourceCulture);
            }
        }

        public static string EtaNoTaxiAvailable
        {
            get
            {
                return ResourceManager.GetString("EtaNoTaxiAvailable", resourceCulture);
            }
        }

        public static string PanelMenuViewSignOutPopupMessage
        {
            get
            {
                return ResourceManager.GetString("PanelMenuViewSignOutPopupMessage", resourceCulture);
            }
        }

        public static string BookingAirportTitle
        {
            get
            {
                return ResourceManager.GetString("BookingAirportTitle", resourceCulture);
            }
        }

        public static string PanelMenuViewSignOutPopupLogout
        {
            get
            {
                return ResourceManager.GetString("PanelMenuViewSignOutPopupLogout", resourceCulture);
            }
        }

        public static string BookingAirportAirlineslbl
        {
            get
            {
                return ResourceManager.GetString("BookingAirportAirlineslbl", resourceCulture);
            }
        }

        public static string BookingAirportFlightNumlbl
        {
            get
            {
                return ResourceManager.GetString("BookingAirportFlightNumlbl", resourceCulture);
            }
        }

        public static string BookingAirportPUPointslbl
        {
            get
            {
                return ResourceManager.GetString("BookingAirportPUPointslbl", resourceCulture);
            }
        }

        public static string BookingAirportPUDatelbl
        {
            get
            {
                return ResourceManager.GetString("BookingAirportPUDatelbl", resourceCulture);
            }
        }

        public static string Next
        {
            get
            {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }

        public static string BookingAirportNoFlights_Title
        {
            get
            {
                return ResourceManager.GetString("BookingAirportNoFlights_Title", resourceCulture);
            }
        }

        public static string BookingAirportMissingInfo_Title
        {
            get
            {
                return ResourceManager.GetString("BookingAirportMissingInfo_Title", resourceCulture);
            }
        }

        public static string BookingAirportMissingInfo_Message
        {
            get
            {
                return ResourceManager.GetString("BookingAirportMissingInfo_Message", resourceCulture);
            }
        }

        public static string BookingAirportNoFlights_Message
        {
            get
            {
                return ResourceManager.GetString("BookingAirportNoFlights_Message", resourceCulture);
            }
        }

        public static string BookingAirportPickupPointFee
        {
            get
            {
                return ResourceManager.GetString("BookingAirportPickupPointFee", resourceCulture);
            }
        }

        public static string BookingAirportDetails
        {
            get
            {
                return ResourceManager.GetString("BookingAirportDetails", resourceCulture);
            }
        }

        public static string BookingAirportDetailsFee
        {
            get
            {
                return ResourceManager.GetString("BookingAirportDetailsFee", resourceCulture);
            }
        }

        public static string BookingAirportDetailsTerminal
        {
            get
            {
                return ResourceManager.GetString("BookingAirportDetailsTerminal", resourceCulture);
            }
        }

        public static string ManualRideLinqStatus_Cancelled
        {
            get
            {
                return ResourceManager.GetString("ManualRideLinqStatus_Cancelled", resourceCulture);
            }
        }

        public static string CallDriver
        {
            get
            {
                return ResourceManager.GetString("CallDriver", resourceCulture);
            }
        }

        public static string AddressSearch
        {
            get
            {
                return ResourceManager.GetString("AddressSearch", resourceCulture);
            }
        }

        public static string SendMessageDriver
        {
            get
            {
                return ResourceManager.GetString("SendMessageDriver", resourceCulture);
            }
        }

        public static string PickupAddress
        {
            get
            {
                return ResourceManager.GetString("PickupAddress", resourceCulture);
            }
        }

        public static string Rating1
        {
            get
            {
                return ResourceManager.GetString("Rating1", resourceCulture);
            }
        }

        public static string DestinationAddress
        {
            get
            {
                return ResourceManager.GetString("DestinationAddress", resourceCulture);
            }
        }

        public static string Rating2
        {
            get
            {
                return ResourceManager.GetString("Rating2", resourceCulture);
            }
        }

        public static string Rating3
        {
            get
            {
                return ResourceManager.GetString("Rating3", resourceCulture);
            }
        }

        public static string TutorialActivityName
        {
            get
            {
                return ResourceManager.GetString("TutorialActivityName", resourceCulture);
            }
        }

        public static string Rating4
        {
            get
            {
                return ResourceManager.GetString("Rating4", resourceCulture);
            }
        }

        public static string HomeActivityName
        {
            get
            {
                return ResourceManager.GetString("HomeActivityName", resourceCulture);
            }
        }

        public static string Rating5
        {
            get
            {
                return ResourceManager.GetString("Rating5", resourceCulture);
            }
        }

        public static string PasswordRecoveryActivityName
        {
            get
            {
                return ResourceManager.GetString("PasswordRecoveryActivityName", resourceCulture);
            }
        }

        public static string LocationDetailsActivityName
        {
            get
            {
                return ResourceManager.GetString("LocationDetailsActivityName", resourceCulture);
            }
        }

        public static string LoginActivityName
        {
            get
            {
                return ResourceManager.GetString("LoginActivityName", resourceCulture);
            }
        }

        public static string LocationsActivityName
        {
            get
            {
                return ResourceManager.GetString("LocationsActivityName", resourceCulture);
            }
        }

        public static string PromotionActivityName
        {
            get
            {
                return ResourceManager.GetString("PromotionActivityName", resourceCulture);
            }
        }

        public static string BookingRateActivityName
        {
            get
            {
                return ResourceManager.GetString("BookingRateActivityName", resourceCulture);
            }
        }

        public static string AboutActivityName
        {
            get
            {
                return ResourceManager.GetString("AboutActivityName", resourceCulture);
            }
        }

        public static string HistoryActivityName
        {
            get
            {
                return ResourceManager.GetString("HistoryActivityName", resourceCulture);
            }
        }

        public static string HistoryDetailsActivityName
        {
            get
            {
                return ResourceManager.GetString("HistoryDetailsActivityName", resourceCulture);
            }
        }

        public static string TermsAndConditionsActivityName
        {
            get
            {
                return ResourceManager.GetString("TermsAndConditionsActivityName", resourceCulture);
            }
        }

        public static string CreditCardAddingActivityName
        {
            get
            {
                return ResourceManager.GetString("CreditCardAddingActivityName", resourceCulture);
            }
        }

        public static string CreditCardMultipleActivityName
        {
            get
            {
                return ResourceManager.GetString("CreditCardMultipleActivityName", resourceCulture);
            }
        }

        public static string AccountCreationActivityName
        {
            get
            {
                return ResourceManager.GetString("AccountCreationActivityName", resourceCulture);
            }
        }

        public static string OverduePaymentActivityName
        {
            get
            {
                return ResourceManager.GetString("OverduePaymentActivityName", resourceCulture);
            }
        }

        public static string ProfileSettingsActivityName
        {
            get
            {
                return ResourceManager.GetString("ProfileSettingsActivityName", resourceCulture);
            }
        }

        public static string NotificationSettingsActivityName
        {
            get
            {
                return ResourceManager.GetString("NotificationSettingsActivityName", resourceCulture);
            }
        }

        public static string InitializeOrderForAccountPaymentActivityName
        {
            get
            {
                return ResourceManager.GetString("InitializeOrderForAccountPaymentActivityName", resourceCulture);
            }
        }

        public static string AccountConfirmationActivityName
        {
            get
            {
                return ResourceManager.GetString("AccountConfirmationActivityName", resourceCulture);
            }
        }

        public static string UpdatePasswordActivityName
        {
            get
            {
                return ResourceManager.GetString("UpdatePasswordActivityName", resourceCulture);
            }
        }

        public static string BookStatusActivityName
        {
            get
            {
                return ResourceManager.GetString("BookStatusActivityName", resourceCulture);
            }
        }

        public static string UserTaxiHailNetworkSettingsActivityName
        {
            get
            {
                return ResourceManager.GetString("UserTaxiHailNetworkSettingsActivityName", resourceCulture);
            }
        }

        public static string ManualPairingForRideLinqActivityName
        {
            get
            {
                return ResourceManager.GetString("ManualPairingForRideLinqActivityName", resourceCulture);
            }
        }

        public static string ManualRideLinqStatusActivityName
        {
            get
            {
                return ResourceManager.GetString("ManualRideLinqStatusActivityName", resourceCulture);
            }
        }

        public static string BookSummaryActivityName
        {
            get
            {
                return ResourceManager.GetString("BookSummaryActivityName", resourceCulture);
            }
        }

        public static string MessageActivityName
        {
            get
            {
                return ResourceManager.GetString("MessageActivityName", resourceCulture);
            }
        }

        public static string OrderStatus_Medallion
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_Medallion", resourceCulture);
            }
        }

        public static string OrderStatus_AddDestination
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_AddDestination", resourceCulture);
            }
        }

        public static string OrderStatus_RemoveDestination
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_RemoveDestination", resourceCulture);
            }
        }

        public static string ErrorChangeDropOff_Message
        {
            get
            {
                return ResourceManager.GetString("ErrorChangeDropOff_Message", resourceCulture);
            }
        }

        public static string WaitingCarLandscapeViewCloseButtonText
        {
            get
            {
                return ResourceManager.GetString("WaitingCarLandscapeViewCloseButtonText", resourceCulture);
            }
        }

        public static string WaitingCarLandscapeViewCarNumber
        {
            get
            {
                return ResourceManager.GetString("WaitingCarLandscapeViewCarNumber", resourceCulture);
            }
        }

        public static string WaitingCarLandscapeActivityName
        {
            get
            {
                return ResourceManager.GetString("WaitingCarLandscapeActivityName", resourceCulture);
            }
        }

        public static string OrderAirportView_BAD_FLIGHT_NUMBER
        {
            get
            {
                return ResourceManager.GetString("OrderAirportView_BAD_FLIGHT_NUMBER", resourceCulture);
            }
        }

        public static string OrderAirportView_BAD_AIRPORT_CODE
        {
            get
            {
                return ResourceManager.GetString("OrderAirportView_BAD_AIRPORT_CODE", resourceCulture);
            }
        }

        public static string OrderAirportView_DATE_OUT_OF_RANGE
        {
            get
            {
                return ResourceManager.GetString("OrderAirportView_DATE_OUT_OF_RANGE", resourceCulture);
            }
        }

        public static string OrderAirportView_BAD_AIRLINE_CODE
        {
            get
            {
                return ResourceManager.GetString("OrderAirportView_BAD_AIRLINE_CODE", resourceCulture);
            }
        }

        public static string UpdateNoticeTitle
        {
            get
            {
                return ResourceManager.GetString("UpdateNoticeTitle", resourceCulture);
            }
        }

        public static string UpdateNoticeText
        {
            get
            {
                return ResourceManager.GetString("UpdateNoticeText", resourceCulture);
            }
        }

        public static string AccountLinkedWithFacebook
        {
            get
            {
                return ResourceManager.GetString("AccountLinkedWithFacebook", resourceCulture);
            }
        }

        public static string EmailUsedMessageTitle
        {
            get
            {
                return ResourceManager.GetString("EmailUsedMessageTitle", resourceCulture);
            }
        }

        public static string EmailUsedMessage
        {
            get
            {
                return ResourceManager.GetString("EmailUsedMessage", resourceCulture);
            }
        }

        public static string EmailScoreMessageTitle
        {
            get
            {
                return ResourceManager.GetString("EmailScoreMessageTitle", resourceCulture);
            }
        }

        public static string TeleSignScoreMessageTitle
        {
            get
            {
                return ResourceManager.GetString("TeleSignScoreMessageTitle", resourceCulture);
            }
        }

        public static string OrderStatus_PairingSuccess
        {
            get
            {
                return ResourceManager.GetString("OrderStatus_PairingSuccess", resourceCulture);
            }
        }

        public static string ManualPairing_TimeOut_Title
        {
            get
            {
                return ResourceManager.GetString("ManualPairing_TimeOut_Title", resourceCulture);
            }
        }

        public static string ManualPairing_TimeOut_Message
        {
            get
            {
                return ResourceManager.GetString("ManualPairing_TimeOut_Message", resourceCulture);
            }
        }

        public static string RateMobileApplicationTitle
        {
            get
            {
                return ResourceManager.GetString("RateMobileApplicationTitle", resourceCulture);
            }
        }

        public static string RateMobileApplicationText
        {
            get
            {
                return ResourceManager.GetString("RateMobileApplicationText", resourceCulture);
            }
        }

        public static string RateMobileApplicationNow
        {
            get
            {
                return ResourceManager.GetString("RateMobileApplicationNow", resourceCulture);
            }
        }

        public static string RateMobileApplicationLater
        {
            get
            {
                return ResourceManager.GetString("RateMobileApplicationLater", resourceCulture);
            }
        }

        public static string RateMobileApplicationNever
        {
            get
            {
                return ResourceManager.GetString("RateMobileApplicationNever", resourceCulture);
            }
        }

        public static string LinkForApplicationStoreAbsentTitle
        {
            get
            {
                return ResourceManager.GetString("LinkForApplicationStoreAbsentTitle", resourceCulture);
            }
        }

        public static string LinkForApplicationStoreAbsentText
        {
            get
            {
                return ResourceManager.GetString("LinkForApplicationStoreAbsentText", resourceCulture);
            }
        }

        public static string ServiceErrorUnauthorized
        {
            get
            {
                return ResourceManager.GetString("ServiceErrorUnauthorized", resourceCulture);
            }
        }

        public static string ServiceErrorCallTitle
        {
            get
            {
                return ResourceManager.GetString("ServiceErrorCallTitle", resourceCulture);
            }
        }

        public static string SessionExpiredCallTitle
        {
            get
            {
                return ResourceManager.GetString("SessionExpiredCallTitle", resourceCulture);
            }
        }

        public static string PairingProcessingErrorTitle
        {
            get
            {
                return ResourceManager.GetString("PairingProcessingErrorTitle", resourceCulture);
            }
        }

        public static string TripUnableToPairErrorText
        {
            get
            {
                return ResourceManager.GetString("TripUnableToPairErrorText", resourceCulture);
            }
        }

        public static string CreditCardDeclinedOnPreauthorizationErrorText
        {
            get
            {
                return ResourceManager.GetString("CreditCardDeclinedOnPreauthorizationErrorText", resourceCulture);
            }
        }

        public static string CreditCardUnanbleToPreathorizeErrorText
        {
            get
            {
                return ResourceManager.GetString("CreditCardUnanbleToPreathorizeErrorText", resourceCulture);
            }
        }

        public static string ServiceErrorResetPassword_AccountNotFound
        {
            get
            {
                return ResourceManager.GetString("ServiceErrorResetPassword_AccountNotFound", resourceCulture);
            }
        }

        public static string ServiceErrorResetPassword_FacebookAccount
        {
            get
            {
                return ResourceManager.GetString("ServiceErrorResetPassword_FacebookAccount", resourceCulture);
            }
        }

        public static string ServiceErrorResetPassword_TwitterAccount
        {
            get
            {
                return ResourceManager.GetString("ServiceErrorResetPassword_TwitterAccount", resourceCulture);
            }
        }

        public static string ServiceErrorCreateAccount_InvalidConfirmationToken
        {
            get
            {
                return ResourceManager.GetString("ServiceErrorCreateAccount_InvalidConfirmationToken", resourceCulture);
            }
        }

        public static string LastFour
        {
            get
            {
                return ResourceManager.GetString("LastFour", resourceCulture);
            }
        }

        public static string InvalidCreditCardMessage
        {
            get
            {
                return ResourceManager.GetString("InvalidCreditCardMessage", resourceCulture);
            }
        }

        public static string CreditCompany
        {
            get
            {
                return ResourceManager.GetString("CreditCompany", resourceCulture);
            }
        }

        public static string InvalidCreditCardUpdateCardButton
        {
            get
            {
                return ResourceManager.GetString("InvalidCreditCardUpdateCardButton", resourceCulture);
            }
        }

        public static string SelectedCreditCard
        {
            get
            {
                return ResourceManager.GetString("SelectedCreditCard", resourceCulture);
            }
        }

        public static string NoCreditCard
        {
            get
            {
                return ResourceManager.GetString("NoCreditCard", resourceCulture);
            }
        }

        public static string ServiceErrorUpdatePassword_NotSame
        {
            get
            {
                return ResourceManager.GetString("ServiceErrorUpdatePassword_NotSame", resourceCulture);
            }
        }

        public static string RideSettingsLastCreditCardDeletion
        {
            get
            {
                return ResourceManager.GetString("RideSettingsLastCreditCardDeletion", resourceCulture);
            }
        }

        public static string CreditCardAdd_StreetNameLabel
        {
            get
            {
                return ResourceManager.GetString("CreditCardAdd_StreetNameLabel", resourceCulture);
            }
        }

        public static string CreditCardAdd_StreetNumberLabel
        {
            get
            {
                return ResourceManager.GetString("CreditCardAdd_StreetNumberLabel", resourceCulture);
            }
        }

        public static string ConfirmCreditCardOfOrder_Title
        {
            get
            {
                return ResourceManager.GetString("ConfirmCreditCardOfOrder_Title", resourceCulture);
            }
        }

        public static string ConfirmCreditCardOfOrder_Message
        {
            get
            {
                return ResourceManager.GetString("ConfirmCreditCardOfOrder_Message", resourceCulture);
            }
        }

        public static string ConfirmCreditCardOfOrder_MessageCOFSurcharge
        {
            get
            {
                return ResourceManager.GetString("ConfirmCreditCardOfOrder_MessageCOFSurcharge", resourceCulture);
            }
        }

        public static string VehicleTypeSurchargeWarningMessage
        {
            get
            {
                return ResourceManager.GetString("VehicleTypeSurchargeWarningMessage", resourceCulture);
            }
        }

        public static string ConfirmCreditCardOfOrder_withNickname_Message
        {
            get
            {
                return ResourceManager.GetString("ConfirmCreditCardOfOrder_withNickname_Message", resourceCulture);
            }
        }

        public static string ConfirmCreditCardOfOrder_ChangeCreditCard
        {
            get
            {
                return ResourceManager.GetString("ConfirmCreditCardOfOrder_ChangeCreditCard", resourceCulture);
            }
        }

        public static string CreditCardConfirmationWarning_Title
        {
            get
            {
                return ResourceManager.GetString("CreditCardConfirmationWarning_Title", resourceCulture);
            }
        }

        public static string CreditCardConfirmationWarning_Message
        {
            get
            {
                return ResourceManager.GetString("CreditCardConfirmationWarning_Message", resourceCulture);
            }
        }

        public static string CreditCardConfirmationActual_Message
        {
            get
            {
                return ResourceManager.GetString("CreditCardConfirmationActual_Message", resourceCulture);
            }
        }

        public static string MinimuinDelayOfMinutes
        {
            get
            {
                return ResourceManager.GetString("MinimuinDelayOfMinutes", resourceCulture);
            }
        }

        public static string PickupAddressPlaceHolder
        {
            get
            {
                return ResourceManager.GetString("PickupAddressPlaceHolder", resourceCulture);
            }
        }

        public static string DestinationAddressPlaceHolder
        {
            get
            {
                return ResourceManager.GetString("DestinationAddressPlaceHolder", resourceCulture);
            }
        }

        public static string AddressType
        {
            get
            {
                return ResourceManager.GetString("AddressType", resourceCulture);
            }
        }

        public static string Home
        {
            get
            {
                return ResourceManager.GetString("Home", resourceCulture);
            }
        }

        public static string Work
        {
            get
            {
                return ResourceManager.GetString("Work", resourceCulture);
            }
        }

        public static string Other
        {
            get
            {
                return ResourceManager.GetString("Other", resourceCulture);
            }
        }

        public static string OrderCreateNotificationTitle
        {
            get
            {
                return ResourceManager.GetString("OrderCreateNotificationTitle", resourceCulture);
            }
        }

        public static string OrderCreateNotificationButton
        {
            get
            {
                return ResourceManager.GetString("OrderCreateNotificationButton", resourceCulture);
            }
        }

        public static string OrderCreateErrorTitle
        {
            get
            {
                return ResourceManager.GetString("OrderCreateErrorTitle", resourceCulture);
            }
        }

        public static string CreatingOrder
        {
            get
            {
                return ResourceManager.GetString("CreatingOrder", resourceCulture);
            }
        }
    }
}
