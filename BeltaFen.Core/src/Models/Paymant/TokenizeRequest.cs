/*
 * Request body for card tokenizing whose camelCase property names are kept verbatim, so a
 * serializer that uses names as written emits accountNumber and the rest unchanged.
 */
namespace BeltaFen.Core.Models.Paymant
{
    public class TokenizeRequest
    {
		/// <summary>
		/// Initializes a new instance of the <see cref="T:BeltaFen.Core.Models.Paymant.TokenizeRequest"/> class.
		/// </summary>
		public TokenizeRequest()
		{
            // Explicitly restates the bool default of false, so validation stays off unless a
            // caller sets it.
            validateAccountInformation = false;
        }

        public string accountNumber
        {
            get;
            set;
        }

        public string expiryDate
        {
            get;
            set;
        }

        public string cvv
        {
            get;
            set;
        }

        public bool validateAccountInformation
        {
            get;
            set;
        }

        public string zipCode
        {
            get;
            set;
        }
    }
}
