using System.Collections.Generic;
using Welbelio.Glow.Lighthouse.LoggingDatabase;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

internal sealed partial class LogDBWriter
{
	/// <summary>
	/// State of one ProcessLogBatch run: the pooled request and id maps it leases (see
	/// cachedProcessingSets), the entries it collects, its stat totals and its pseudo-id counters.
	/// </summary>
	private sealed partial class BatchCounters
	{
		internal LogDBWriter Writer;

		internal Dictionary<string, rayIdReqInfo> rayId_Requests;
		internal Dictionary<Metadata, int> metadataId_Requests;
		internal Dictionary<int, int> metadataIds;

		internal Dictionary<StringKey, int> strings_Category_Requests;
		internal Dictionary<int, int> stringsCategoryIds;
		internal Dictionary<StringKey, int> strings_State_Requests;
		internal Dictionary<int, long> stringsStateIds;
		internal Dictionary<StringKey, int> strings_StateType_Requests;
		internal Dictionary<int, int> stringsStateTypeIds;
		internal Dictionary<StringKey, int> strings_Exception_Requests;
		internal Dictionary<int, long> stringsExceptionIds;
		internal Dictionary<StringKey, int> strings_Message_Requests;
		internal Dictionary<int, long> stringsMessageIds;
		internal Dictionary<StringKey, int> strings_EntryProtocol_Requests;
		internal Dictionary<StringKey, int> strings_EntryResource_Requests;
		internal Dictionary<StringKey, int> strings_ExitResult_Requests;
		internal Dictionary<StringKey, int> strings_Tag_Requests;
		internal Dictionary<StringKey, int> strings_RouteLookup_Requests;
		internal Dictionary<StringKey, int> strings_AppData_Requests;
		internal Dictionary<StringKey, int> strings_PropertyKey_Requests;
		internal Dictionary<int, int> stringsPropertyKeyIds;
		internal Dictionary<StringKey, int> strings_PropertyValue_Requests;
		internal Dictionary<int, long> stringsPropertyValueIds;

		internal Dictionary<int, long> rayIdSet;
		internal List<LogEntry> logs;
		internal bool needsCleanup;

		internal ulong stat_errors;
		internal ulong stat_warnings;
		internal ulong stat_info;

		internal int pseudo_metadataId_Counter;
		internal int pseudo_stringCategory_Counter;
		internal int pseudo_stringState_Counter;
		internal int pseudo_stringStateType_Counter;
		internal int pseudo_stringException_Counter;
		internal int pseudo_stringMessage_Counter;
		internal int pseudo_stringEntryProtocol_Counter;
		internal int pseudo_stringEntryResource_Counter;
		internal int pseudo_stringExitResult_Counter;
		internal int pseudo_stringTag_Counter;
		internal int pseudo_stringRouteLookup_Counter;
		internal int pseudo_stringAppData_Counter;
		internal int pseudo_stringPropertyKey_Counter;
		internal int pseudo_stringPropertyValue_Counter;
		internal int pseudo_rayId_Counter;
	}
}
