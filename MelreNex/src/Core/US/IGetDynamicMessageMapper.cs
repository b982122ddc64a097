/*
 * Maps an event type and the updated counters to a list of infographic models to display.
 */
using System.Collections.Generic;
using MelreNex.Core.US.Presenters;
using MelreNex.Core.US.Managers.Messages;
using MelreNex.US.Logbook;

namespace MelreNex.Core.US
{
	public interface IGetDynamicMessageMapper
	{
		IList<LogbookInfographicModel> GetDynamicMessage(LogbookEventType fromEventType, ICountersHaveBeenUpdatedMessage counters);
	}
}
