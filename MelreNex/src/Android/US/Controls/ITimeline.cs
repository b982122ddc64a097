/*
 * Data a timeline control draws from: markers, status strings, and two flags for line extent and
 * end of period.
 */
using System.Collections.Generic;
using MelreNex.Core.US.Models;

namespace MelreNex.Android.US.Controls {
	internal interface ITimeline {
		IList<LogbookMarkerModel> MarkerList { get; set; }
		string[] StatusList { get; set; }
		bool ExtendLineToEndOfDay { get; set; }
		bool EndOfPeriod { get; set; }
	}
}
