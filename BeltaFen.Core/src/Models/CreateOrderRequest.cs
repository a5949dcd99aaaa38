using System;

namespace BeltaFen.Core.Models
{
    public class CreateOrderRequest
    {
        public CreateOrderRequest()
        {
        }

        /// <summary>
        /// A new request for the trip of a past order (rebook): same addresses, settings and
        /// passenger details, with a new id and no pickup date.
        /// </summary>
        public CreateOrderRequest(Order order)
        {
            PickupAddress = order.PickupAddress?.Copy();
            DropOffAddress = order.DropOffAddress?.Copy();
            Settings = order.Settings;
            Name = order.Name;
            Phone = order.Phone;
            Passengers = order.Passengers;
            Note = order.Note;
            AccountNumber = order.AccountNumber;
            CustomerNumber = order.CustomerNumber;
        }

        public Guid Id { get; set; }

        public Address PickupAddress { get; set; }

        public Address DropOffAddress { get; set; }

        /// <summary>
        /// Null books for now; a date books a scheduled ride.
        /// </summary>
        public DateTime? PickupDate { get; set; }

        public BookingSettings Settings { get; set; }

        public PaymentSettings Payment { get; set; }

        public RideEstimate Estimate { get; set; }

        public string ClientLanguageCode { get; set; }

        public string PromoCode { get; set; }

        public Guid? PromotionId { get; set; }

        public string Note { get; set; }

        public string Cvv { get; set; }

        public AccountQuestion[] QuestionsAndAnswers { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        public int Passengers { get; set; }

        public string AccountNumber { get; set; }

        public string CustomerNumber { get; set; }

        public int? FutureBookingMinutesAway { get; set; }
    }
}
