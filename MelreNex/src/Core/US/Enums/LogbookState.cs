/*
 * Duty states numbered 0 to 4; each Description matches its name, and None is the default.
 */
using System.ComponentModel;

namespace MelreNex.Core.US.Enums
{
	public enum LogbookState
	{
		[Description("None")]
		None,
		[Description("On")]
		On,
		[Description("Drive")]
		Drive,
		[Description("Rest")]
		Rest,
		[Description("Off")]
		Off
	}
}
