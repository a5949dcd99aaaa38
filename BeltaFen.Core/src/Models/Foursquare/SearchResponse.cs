/*
 * Plain property bags for venue search replies: SearchResponse holds an array of venues,
 * VenueResponse holds a single venue, and GroupItem pairs a venue with Reasons, whose Count
 * nothing here ties to Items.Length.
 */
namespace BeltaFen.Core.Models.Foursquare
{
	public class SuggestedFilter
	{
		public string Name {
			get;
			set;
		}
		public string Key {
			get;
			set;
		}
	}
	public class SuggestedFilters
	{
		public string Header {
			get;
			set;
		}
		public SuggestedFilter[] Filters {
			get;
			set;
		}
	}
	public class Reasons
	{
		public int Count {
			get;
			set;
		}
		public ReasonItem[] Items {
			get;
			set;
		}
	}
	public class GroupItem
	{
		public Reasons Reasons {
			get;
			set;
		}
		public Venue Venue {
			get;
			set;
		}
	}
	public class SearchResponse
	{
		public Venue[] Venues {
			get;
			set;
		}
	}
	public class VenueResponse
	{
		public Venue Venue {
			get;
			set;
		}
	}
}
