/*
 * An account Guid with current and new password strings, unchecked here.
 */
using System;

namespace BeltaFen.Core.Models
{
	public class UpdatePasswordRequest
	{
		public Guid AccountId { get; set; }

		public string CurrentPassword { get; set; }

		public string NewPassword { get; set; }
	}
}
