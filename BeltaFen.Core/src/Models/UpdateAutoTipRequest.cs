/*
 * An order Guid with an int tip percentage; no range is enforced here.
 */
using System;

namespace BeltaFen.Core.Models
{
	public class UpdateAutoTipRequest
	{
		public Guid OrderId { get; set; }

		public int AutoTipPercentage { get; set; }
	}
}
