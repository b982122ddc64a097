/*
 * Where log reports go: Console (0, the default) or Segment (1).
 */
using System;
namespace MelreNex.Core.US.Enums
{
	public enum LoggerReportLocationEnum
	{
		Console = 0,
		Segment = 1
	}
}
