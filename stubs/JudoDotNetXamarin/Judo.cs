// Stand-in for the Judo SDK (JudoDotNetXamarin, JudoPayDotNet): the settings the app hands it and
// the card result it hands back. The card page itself is RegisterCardPage.cs.
using Xamarin.Forms;

namespace JudoPayDotNet.Enums
{
	public enum JudoEnvironment
	{
		Sandbox,
		Live
	}
}

namespace JudoPayDotNet.Models
{
	using JudoDotNetXamarin;

	public interface ITransactionResult
	{
		/// <summary>"Success" when the card was registered.</summary>
		string Result { get; }

		long ReceiptId { get; }

		string Message { get; }
	}

	public class JudoError
	{
		public int Code { get; set; }

		public string Message { get; set; }
	}

	public interface IResult<T>
	{
		bool HasError { get; }

		JudoError Error { get; }

		T Response { get; }
	}

	public class CardDetails
	{
		public string CardLastfour { get; set; }

		/// <summary>Expiry as MMYY.</summary>
		public string EndDate { get; set; }

		public string CardToken { get; set; }

		public CardNetwork CardType { get; set; }
	}

	public class Consumer
	{
		public string ConsumerToken { get; set; }

		public string YourConsumerReference { get; set; }
	}

	public class PaymentReceiptModel : ITransactionResult
	{
		public string Result { get; set; }

		public long ReceiptId { get; set; }

		public string Message { get; set; }

		public CardDetails CardDetails { get; set; }

		public Consumer Consumer { get; set; }
	}
}

namespace JudoDotNetXamarin
{
	using JudoPayDotNet.Enums;

	public enum CardNetwork
	{
		UNKNOWN,
		VISA,
		VISA_DEBIT,
		MASTERCARD,
		MAESTRO,
		AMEX
	}

	public class TokenPaymentViewModel
	{
		public string LastFour { get; set; }

		public string ExpiryDate { get; set; }

		public CardNetwork CardType { get; set; }

		public string Token { get; set; }

		public string ConsumerToken { get; set; }

		public string ConsumerReference { get; set; }
	}

	public class Theme
	{
		public string PageTitle { get; set; }

		public string ButtonLabel { get; set; }

		public bool ShowSecurityMessage { get; set; }

		public Color SecurityMessageTextColor { get; set; } = Color.Default;

		public Color LabelActiveTextColor { get; set; } = Color.Default;

		public Color LabelInactiveTextColor { get; set; } = Color.Default;

		public Color PlaceholderTextColor { get; set; } = Color.Default;

		public Color ButtonTextColor { get; set; } = Color.Default;

		public Color ButtonBackgroundColor { get; set; } = Color.Default;

		public Color OverlayBackgroundColor { get; set; } = Color.Default;

		public Color BackgroundColor { get; set; } = Color.Default;

		public Color ErrorTextColor { get; set; } = Color.Default;
	}

	public class Judo
	{
		public string JudoId { get; set; }

		public string Token { get; set; }

		public string Secret { get; set; }

		public JudoEnvironment Environment { get; set; }

		public bool MaestroAccepted { get; set; }

		public bool AmexAccepted { get; set; }

		/// <summary>Address verification: the card page also asks for the postcode.</summary>
		public bool AvsEnabled { get; set; }

		public string Currency { get; set; }

		public decimal Amount { get; set; }

		public string ConsumerReference { get; set; }

		public Theme Theme { get; set; }
	}
}
