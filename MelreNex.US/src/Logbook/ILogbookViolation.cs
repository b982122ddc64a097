/*
 * A rule-violation record keyed by UUID. It mirrors the logbook entry's period, order, sync and
 * revision fields, and adds an optional end time, a violation type and attached notes. It has both
 * Status and SyncStatus, and unlike ILogbookEntry its Status is not marked obsolete.
 */
using System;
using System.Collections.Generic;
using MelreNex.US.BaseModels;

namespace MelreNex.US.Logbook
{
	public interface ILogbookViolation : IBaseUuidModel
	{
		bool IsPendingEntry { get; set; }
		string Period { get; set; }
		int Order { get; set; }
		long Sequence { get; set; }
		string Device { get; set; }
		DateTime EntryTimeStamp { get; set; }
		DateTime? EntryEndTimeStamp { get; set; }
		string Attributes { get; set; }
		LogbookStatus Status { get; set; }
		SyncStatus SyncStatus { get; set; }
		LogbookViolationDepotStatus DepotStatus { get; set; }
		DateTime? TimeStamp { get; set; }
		RevisionType RevisionType { get; set; }
		string RevisionEditor { get; set; }
		string OriginalEntry { get; set; }
		DateTime? RevisionSupersededTimeStamp { get; set; }
		LogbookViolationType LogbookViolationType { get; set; }
		List<LogbookNote> Notes { get; set; }
	}
}
