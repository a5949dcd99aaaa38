namespace BeltaFen.Core.Enumerations
{
    /// <summary>
    /// UNKNOWN comes first and is 0, so an unset status never reads as OK.
    /// </summary>
    public enum ResultStatus
    {
        UNKNOWN, // This enumerator is not part of any results codes from google it is used as the default value
        OK, // indicates the response contains a valid result.
        ZERO_RESULTS, // indicates that the geocode was successful but returned no results. This may occur if the geocoder was passed a non-existent address.
        OVER_QUERY_LIMIT, // indicates that you are over your quota.
        REQUEST_DENIED, // indicates that your request was denied.
        INVALID_REQUEST,	// generally indicates that the query (address) is missing.
    }
}
