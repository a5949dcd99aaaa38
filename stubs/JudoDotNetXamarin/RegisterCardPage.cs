// Stand-in for the Judo SDK's card registration page. It shows the card fields (number, expiry,
// security code, and postcode when address verification is on); on submit it checks the card as a
// card form does (Luhn check, card type accepted by the Judo settings, expiry not past, security
// code length) and raises ResultHandler with the card entered: last four, expiry, card type and a
// new card token. It talks to no payment provider and takes no payment.
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using JudoPayDotNet.Models;
using Xamarin.Forms;

namespace JudoDotNetXamarin
{
	public class RegisterCardPage : ContentPage
	{
		static long _lastReceiptId = DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond;

		readonly Judo _judo;

		public RegisterCardPage() : this(new Judo())
		{
		}

		public RegisterCardPage(Judo judo)
		{
			_judo = judo ?? throw new ArgumentNullException(nameof(judo));
			var theme = judo.Theme ?? new Theme();
			Title = theme.PageTitle ?? "Card details";
			BackgroundColor = theme.BackgroundColor;

			CardNumberEntry = new Entry { Placeholder = "Card number", Keyboard = Keyboard.Numeric, PlaceholderColor = theme.PlaceholderTextColor };
			ExpiryDateEntry = new Entry { Placeholder = "Expiry date (MM/YY)", Keyboard = Keyboard.Numeric, PlaceholderColor = theme.PlaceholderTextColor };
			SecurityCodeEntry = new Entry { Placeholder = "Security code", Keyboard = Keyboard.Numeric, IsPassword = true, PlaceholderColor = theme.PlaceholderTextColor };
			PostcodeEntry = new Entry { Placeholder = "Postcode", IsVisible = judo.AvsEnabled, PlaceholderColor = theme.PlaceholderTextColor };
			ErrorLabel = new Label { TextColor = theme.ErrorTextColor };
			SubmitButton = new Button { Text = theme.ButtonLabel ?? "Register card", TextColor = theme.ButtonTextColor, BackgroundColor = theme.ButtonBackgroundColor };
			SubmitButton.Clicked += (sender, e) => Submit();

			var layout = new StackLayout { Padding = new Thickness(16) };
			layout.Children.Add(CardNumberEntry);
			layout.Children.Add(ExpiryDateEntry);
			layout.Children.Add(SecurityCodeEntry);
			layout.Children.Add(PostcodeEntry);
			layout.Children.Add(ErrorLabel);
			if (theme.ShowSecurityMessage)
				layout.Children.Add(new Label { Text = "Your card details are encrypted and sent securely.", TextColor = theme.SecurityMessageTextColor });
			layout.Children.Add(SubmitButton);
			Content = layout;
		}

		public Entry CardNumberEntry { get; }

		public Entry ExpiryDateEntry { get; }

		public Entry SecurityCodeEntry { get; }

		public Entry PostcodeEntry { get; }

		/// <summary>Tells what is wrong with the card entered, or is empty.</summary>
		public Label ErrorLabel { get; }

		public Button SubmitButton { get; }

		/// <summary>Raised with the registered card when a valid card is submitted.</summary>
		public event EventHandler<IResult<ITransactionResult>> ResultHandler;

		void Submit()
		{
			var number = new string((CardNumberEntry.Text ?? "").Where(char.IsDigit).ToArray());
			var network = NetworkOf(number);
			var securityCode = SecurityCodeEntry.Text ?? "";
			string endDate = null;
			var error =
				number.Length < 12 || number.Length > 19 || !PassesLuhn(number) ? "Check the card number."
				: network == CardNetwork.AMEX && !_judo.AmexAccepted ? "American Express cards are not accepted."
				: network == CardNetwork.MAESTRO && !_judo.MaestroAccepted ? "Maestro cards are not accepted."
				: !TryReadExpiry(ExpiryDateEntry.Text, out endDate) ? "Check the expiry date."
				: securityCode.Length != (network == CardNetwork.AMEX ? 4 : 3) || !securityCode.All(char.IsDigit) ? "Check the security code."
				: _judo.AvsEnabled && string.IsNullOrWhiteSpace(PostcodeEntry.Text) ? "Enter the card's postcode."
				: null;
			if (error != null)
			{
				ErrorLabel.Text = error;
				Console.WriteLine($"[judo] {error}");
				return;
			}
			ErrorLabel.Text = string.Empty;

			// The receipt id, card token and consumer token are all made up here: the receipt id
			// comes from a counter that starts at the number of seconds in the current UTC time
			// when the class loads, and each token is a new GUID. The Judo SDK instead gets these
			// values back from Judo's service when it registers a card.
			var receipt = new PaymentReceiptModel
			{
				Result = "Success",
				ReceiptId = Interlocked.Increment(ref _lastReceiptId),
				Message = "Card registered",
				CardDetails = new CardDetails
				{
					CardLastfour = number.Substring(number.Length - 4),
					EndDate = endDate,
					CardToken = Guid.NewGuid().ToString("N"),
					CardType = network
				},
				Consumer = new Consumer
				{
					ConsumerToken = Guid.NewGuid().ToString("N"),
					YourConsumerReference = _judo.ConsumerReference
				}
			};
			Console.WriteLine($"[judo] {network} card ending {receipt.CardDetails.CardLastfour} registered");
			ResultHandler?.Invoke(this, new CardResult(receipt));
		}

		static CardNetwork NetworkOf(string number)
		{
			bool StartsWithin(int digits, int from, int to) =>
				number.Length >= digits && int.TryParse(number.Substring(0, digits), out var prefix) && prefix >= from && prefix <= to;

			if (StartsWithin(1, 4, 4))
				return CardNetwork.VISA;
			if (StartsWithin(2, 51, 55) || StartsWithin(4, 2221, 2720))
				return CardNetwork.MASTERCARD;
			if (StartsWithin(2, 34, 34) || StartsWithin(2, 37, 37))
				return CardNetwork.AMEX;
			if (StartsWithin(2, 50, 50) || StartsWithin(2, 56, 58) || StartsWithin(4, 6304, 6304) || StartsWithin(4, 6759, 6759) || StartsWithin(4, 6761, 6763))
				return CardNetwork.MAESTRO;
			return CardNetwork.UNKNOWN;
		}

		static bool PassesLuhn(string number)
		{
			var sum = 0;
			for (var i = 0; i < number.Length; i++)
			{
				var digit = number[number.Length - 1 - i] - '0';
				if (i % 2 == 1)
					digit = digit * 2 > 9 ? digit * 2 - 9 : digit * 2;
				sum += digit;
			}
			return sum % 10 == 0;
		}

		/// <summary>Reads MM/YY (or MMYY) as MMYY, for a card that has not yet expired.</summary>
		static bool TryReadExpiry(string text, out string endDate)
		{
			endDate = new string((text ?? "").Where(char.IsDigit).ToArray());
			if (endDate.Length != 4)
				return false;
			var month = int.Parse(endDate.Substring(0, 2), CultureInfo.InvariantCulture);
			var year = 2000 + int.Parse(endDate.Substring(2, 2), CultureInfo.InvariantCulture);
			if (month < 1 || month > 12)
				return false;
			return new DateTime(year, month, 1).AddMonths(1) > DateTime.Now;
		}

		class CardResult : IResult<ITransactionResult>
		{
			public CardResult(ITransactionResult response)
			{
				Response = response;
			}

			public bool HasError => false;

			public JudoError Error => null;

			public ITransactionResult Response { get; }
		}
	}
}
