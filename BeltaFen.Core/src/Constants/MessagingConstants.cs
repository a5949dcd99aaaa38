/*
 * Message name strings, each identical to its constant's name except FocusPickUp; a sender and a
 * receiver using these names only agree when the strings match exactly, including case.
 */
namespace BeltaFen.Core.Constants
{
    public class MessagingConstants
    {
        public const string MapDisplayed = "MapDisplayed";
        public const string UserSettingsChanged = "UserSettingsChanged";
        public const string PasswordChanged = "PasswordChanged";
        public const string AirlineChanged = "AirlineChanged";
        /// <summary>
        /// OrderNotes and AirlineOrderNotes are separate names, so one does not match the other.
        /// </summary>
        public const string OrderNotes = "OrderNotes";
        public const string AirlineOrderNotes = "AirlineOrderNotes";
        public const string Unauthorized = "Unauthorized";
        public const string CenterMap = "CenterMap";
        public const string CenterMapOnUser = "CenterMapOnUser";
        public const string OrderComplete = "OrderComplete";
        public const string RideScheduled = "RideScheduled";
        public const string ScheduledRideCancelled = "ScheduledRideCancelled";
        public const string CreditCardListUpdated = "CreditCardListUpdated";
        public const string OrderError = "OrderError";
        public const string CloseDetailsDrawer = "CloseDetailsDrawer";
        public const string RideCreated = "RideCreated";
        public const string RideComplete = "RideComplete";
        public const string UnfocusPickup = "UnfocusPickup";
        /// <summary>
        /// The constant ends in PickUp but the value is "FocusPickup", matching the casing of
        /// UnfocusPickup above.
        /// </summary>
        public const string FocusPickUp = "FocusPickup";
        public const string CloseMenu = "CloseMenu";
        public const string PromoChanged = "PromoChanged";
        public const string UsePromo = "UsePromo";
        public const string Logout = "Logout";
        public const string VehicleAssigned = "VehicleAssigned";
        public const string DeleteCreditCard = "DeleteCreditCard";
        public const string ChargeTypeChanged = "ChargeTypeChanged";
        /// <summary>
        /// Up and Down are two separate names rather than one name with a direction.
        /// </summary>
        public const string MoveEstimateBubbleUp = "MoveEstimateBubbleUp";
        public const string MoveEstimateBubbleDown = "MoveEstimateBubbleDown";
    }
}
