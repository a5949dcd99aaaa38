/*
 * Event arguments that carry an address search's results and the kind of search.
 */
using System;

namespace BeltaFen.Core.Models
{
    public class AddressSearchEventArgs : EventArgs
    {
        public Address[] SearchResults { get; set; }

        public AddressSearchType SearchType { get; set; }
    }
}
