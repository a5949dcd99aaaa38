/*
 * Holds one ride order: ids, dates, pickup and drop-off addresses, booking settings, status, fare,
 * promotion, note and answers to account questions. Name, Phone, Passengers, AccountNumber and
 * CustomerNumber also appear in Settings, and nothing here keeps the two copies equal. Fare and
 * FutureBookingMinutesAway may be absent.
 */
using System;
using BeltaFen.Core.Enumerations;

namespace BeltaFen.Core.Models
{
    public class Order
    {
        public Guid Id { get; set; }

        public string DisplayOrderId { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime PickupDate { get; set; }

        public bool IsScheduledRide { get; set; }

        public Address PickupAddress { get; set; }

        public Address DropOffAddress { get; set; }

        public BookingSettings Settings { get; set; }

        public OrderStatus Status { get; set; }

        public double? Fare { get; set; }

        public string PromoCode { get; set; }

        public Guid? PromotionId { get; set; }

        public string Note { get; set; }

        public AccountQuestion[] QuestionsAndAnswers { get; set; }

        public string Name { get; set; }

        public string Phone { get; set; }

        public int Passengers { get; set; }

        public string AccountNumber { get; set; }

        public string CustomerNumber { get; set; }

        public int? FutureBookingMinutesAway { get; set; }
    }
}
