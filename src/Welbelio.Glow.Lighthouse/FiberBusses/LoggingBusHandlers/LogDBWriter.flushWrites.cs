/*
 * Turns incoming log messages into log rows in two phases. EnqueueLogMessage swaps each metadata
 * combination, text field, property text and ray for a placeholder id, reusing the id when the
 * same key was seen before. It also merges per-ray summary data into a shared rayIdReqInfo per ray
 * and queues the entry in logs. ResolvePseudoIds later replaces those placeholders with real ids
 * from lookup maps and moves the built properties onto the entry, so it must run only after
 * EnqueueLogMessage has queued the entry and the maps hold its placeholders. The request tables
 * and counters are shared between calls and guarded by locks. FilterPii masks personal data in a
 * message in place, once for each category whose mode is not Off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Metrics;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.Lighthouse.LoggingDatabase;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers;

internal sealed partial class LogDBWriter : IDisposable
{
	private sealed partial class BatchCounters
	{
		/// <summary>
		/// Takes an entity id, entity type, service name and message, and fills the batch's request
		/// tables so identical values get one placeholder id. Afterwards it counts the message as
		/// info (Information or lower), warning (below Error) or error, using Interlocked because
		/// callers may run at once.
		/// </summary>
		internal void EnqueueLogMessage(
			(
				string? Item1,
				string? Item2,
				string? Item3,
				API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg Item4)
			item
		)
	{
		var log = item.Item4;
		// Configure Metadata

		var metadataId = 0;
		{
			// Metadata is the dictionary key, so whether two logs share an id depends on how
			// Metadata compares.
			var metadata = new Metadata
			{
				IsOrphan    = log.Flags.HasFlag(LogEntryFlags.IsOrphan),
				EntityId    = item.Item1,
				EntityType  = item.Item2,
				ServiceName = item.Item3,
				ModuleName  = log.ModuleName,
				ActionName  = log.ActionName
			};

			// Get existing id or assign a new pseudo id for the metadata
				lock(metadataId_Requests)
					if (!metadataId_Requests.TryGetValue(metadata, out metadataId))
					{
						// The post-decrement hands out the counter's current value and then lowers
						// it. If the counter holds -5, this entry gets -5 and the next new
						// combination gets -6, so placeholders never repeat within the counter.
						metadataId                          = pseudo_metadataId_Counter--;
						metadataId_Requests[metadata] = metadataId;
					}
		}

		// Strings
		var stringsCategoryId = 0;
		// An id of 0 means the text is absent (null or empty: ComputeStringKey gives an empty
		// text no key). The ray merge below relies on 0 to keep an earlier
		// value, so a pseudo counter must never hand out 0.
		if (!string.IsNullOrEmpty(log.Category))
		{
			// Lookups use the computed key rather than the raw text, so every text field is
			// matched by ComputeStringKey's result.
			var key = ComputeStringKey(log.Category);
			lock(strings_Category_Requests)
			if (!strings_Category_Requests.TryGetValue(key, out stringsCategoryId))
			{
				stringsCategoryId = pseudo_stringCategory_Counter--;
				strings_Category_Requests[key] = stringsCategoryId;
			}
		}

		var stringsStateId = 0;
		if (!string.IsNullOrEmpty(log.State))
		{
			var key = ComputeStringKey(log.State);
			lock(strings_State_Requests)
			if (!strings_State_Requests.TryGetValue(key, out stringsStateId))
			{
				stringsStateId = pseudo_stringState_Counter--;
				strings_State_Requests[key] = stringsStateId;
			}
		}

		var stringsStateTypeId = 0;
		if (!string.IsNullOrEmpty(log.StateType))
		{
			var key = ComputeStringKey(log.StateType);
			lock(strings_StateType_Requests)
			if (!strings_StateType_Requests.TryGetValue(key, out stringsStateTypeId))
			{
				stringsStateTypeId = pseudo_stringStateType_Counter--;
				strings_StateType_Requests[key] = stringsStateTypeId;
			}
		}

		var stringsExceptionId = 0;
		if (!string.IsNullOrEmpty(log.Exception))
		{
			var key = ComputeStringKey(log.Exception);
			lock(strings_Exception_Requests)
			if (!strings_Exception_Requests.TryGetValue(key, out stringsExceptionId))
			{
				stringsExceptionId = pseudo_stringException_Counter--;
				strings_Exception_Requests[key] = stringsExceptionId;
			}
		}

		var stringsMessageId = 0;
		if (!string.IsNullOrEmpty(log.Message))
		{
			var key = ComputeStringKey(log.Message);
			lock(strings_Message_Requests)
			if (!strings_Message_Requests.TryGetValue(key, out stringsMessageId))
			{
				stringsMessageId = pseudo_stringMessage_Counter--;
				strings_Message_Requests[key] = stringsMessageId;
			}
		}

		// Entry and exit texts get ids for every log, but only Prism logs copy them onto the ray
		// further down.
		var stringsEntryProtocolId = 0;
		if (!string.IsNullOrEmpty(log?.EntryInfo?.Protocol))
		{
			var key = ComputeStringKey(log.EntryInfo?.Protocol);
			lock(strings_EntryProtocol_Requests)
			if (!strings_EntryProtocol_Requests.TryGetValue(key, out stringsEntryProtocolId))
			{
				stringsEntryProtocolId = pseudo_stringEntryProtocol_Counter--;
				strings_EntryProtocol_Requests[key] = stringsEntryProtocolId;
			}
		}

		var stringsEntryResourceId = 0;
		if (!string.IsNullOrEmpty(log?.EntryInfo?.Resource))
		{
			var key = ComputeStringKey(log.EntryInfo?.Resource);
			lock(strings_EntryResource_Requests)
			if (!strings_EntryResource_Requests.TryGetValue(key, out stringsEntryResourceId))
			{
				stringsEntryResourceId = pseudo_stringEntryResource_Counter--;
				strings_EntryResource_Requests[key] = stringsEntryResourceId;
			}
		}

		var stringsExitResultId = 0;
		if (!string.IsNullOrEmpty(log?.ExitInfo?.Result))
		{
			var key = ComputeStringKey(log.ExitInfo?.Result);
			lock(strings_ExitResult_Requests)
			if (!strings_ExitResult_Requests.TryGetValue(key, out stringsExitResultId))
			{
				stringsExitResultId = pseudo_stringExitResult_Counter--;
				strings_ExitResult_Requests[key] = stringsExitResultId;
			}
		}

		var stringsTagId = 0;
		if (!string.IsNullOrEmpty(log?.RayTag))
		{
			var key = ComputeStringKey(log.RayTag);
			lock(strings_Tag_Requests)
			if (!strings_Tag_Requests.TryGetValue(key, out stringsTagId))
			{
				stringsTagId = pseudo_stringTag_Counter--;
				strings_Tag_Requests[key] = stringsTagId;
			}
		}

		var stringsAppDataId = 0;
		if (!string.IsNullOrEmpty(log?.App_UserId))
		{
			var key = ComputeStringKey(log.App_UserId);
			lock(strings_AppData_Requests)
			if (!strings_AppData_Requests.TryGetValue(key, out stringsAppDataId))
			{
				stringsAppDataId = pseudo_stringAppData_Counter--;
				strings_AppData_Requests[key] = stringsAppDataId;
			}
		}

		// User id, name and email share one table and one counter, so equal text in any of the
		// three gets the same id.
		var stringsAppdataUserName = 0;
		if (!string.IsNullOrEmpty(log?.App_UserName))
		{
			var key = ComputeStringKey(log.App_UserName);
			lock(strings_AppData_Requests)
			if (!strings_AppData_Requests.TryGetValue(key, out stringsAppdataUserName))
			{
				stringsAppdataUserName = pseudo_stringAppData_Counter--;
				strings_AppData_Requests[key] = stringsAppdataUserName;
			}
		}

		var stringsAppdataUserEmail = 0;
		if (!string.IsNullOrEmpty(log?.App_UserEmail))
		{
			var key = ComputeStringKey(log.App_UserEmail);
			lock(strings_AppData_Requests)
			if (!strings_AppData_Requests.TryGetValue(key, out stringsAppdataUserEmail))
			{
				stringsAppdataUserEmail = pseudo_stringAppData_Counter--;
				strings_AppData_Requests[key] = stringsAppdataUserEmail;
			}
		}


		// Logs
		LogEntry? lgEntry = null;
		// Holds the per-ray summary shared by every log of the same ray in this batch.
		rayIdReqInfo? rayIdData;

		// Logs for rays
		var rayIdStr = log.PhotonId.RayId.ToString();
		{
			// Get-or-create under the table lock. The new record keeps its placeholder so every
			// later log of the ray reuses it.
			lock(rayId_Requests)
			if (!rayId_Requests.TryGetValue(rayIdStr, out rayIdData))
			{
				var pseudoId = pseudo_rayId_Counter--;
				rayId_Requests[rayIdStr] = rayIdData = new rayIdReqInfo
				{
					RayIdStr = rayIdStr,
					pseudoId = pseudoId
				};
			}
			// Locking the record itself lets different rays be merged in parallel once the table
			// lock is released.
			lock(rayIdData)
			{
				// Update latest information from the ray metadata
				rayIdData.timestampTicks	= Math.Max(rayIdData.timestampTicks, log.EntryInfo?.TimestampTicks ?? log.TimestampTicks);
				rayIdData.logLevel    = Math.Max(rayIdData.logLevel, (byte)log.LogLevel);

				// Client id and source IP keep the first non-null value. Tag and user fields
				// instead take the newest non-zero id, so a later log overrides them.
				rayIdData.clientId          = rayIdData.clientId         ?? log.EntryInfo?.ClientId;
				rayIdData.tagId             = stringsTagId == 0          ? rayIdData.tagId : stringsTagId;
				rayIdData.sourceip          = rayIdData.sourceip          ?? log.EntryInfo?.RemoteIP;

				rayIdData.app_UserId        = stringsAppDataId       == 0 ? rayIdData.app_UserId        : stringsAppDataId;
				rayIdData.app_UserName      = stringsAppdataUserName == 0 ? rayIdData.app_UserName      : stringsAppdataUserName;
				rayIdData.app_UserEmail     = stringsAppdataUserEmail == 0 ? rayIdData.app_UserEmail      : stringsAppdataUserEmail;

				// Only messages with visible text add to the ray's count.
				if(!string.IsNullOrWhiteSpace(log.Message))
					rayIdData.count++;

				// Set RayLogFlags
				if (item.Item2 == "Firefly")
					rayIdData.flags |= RayLogFlags.HasLogsFromFirefly;
				else if (item.Item2 == "Prism")
					rayIdData.flags |= RayLogFlags.HasLogsFromPrism;
				else if (item.Item2 == "Kaleidoscope")
					rayIdData.flags |= RayLogFlags.HasLogsFromKaleidoscope;
				else if (item.Item2 == "Lighthouse")
					rayIdData.flags |= RayLogFlags.HasLogsFromLighthouse;
				else if (log.Flags.HasFlag(LogEntryFlags.Internal))
					rayIdData.flags |= RayLogFlags.Internal;
				// Internal is set only when Item2 matches none of the four names above. IsOrphan
				// is checked apart from that chain.
				if (log.Flags.HasFlag(LogEntryFlags.IsOrphan))
					rayIdData.flags |= RayLogFlags.IsOrphan;

				// RouteLookup
				if (item.Item3 != null)
				{
					// The key is only (service, module, action). Casing is applied when the string
					// is built.
					var routeKey = (item.Item3, log.ModuleName, log.ActionName);
					// A cache miss is checked again under the lock before the string is built and
					// stored. The string is "service/module/action" in lower case, with the action
					// dropped when blank and the module too when both are blank. ("Api", "Users",
					// "Get") becomes "api/users/get", and ("Api", "", "Get") becomes "api//get".
					if (!routeLookupStringCache.TryGetValue(routeKey, out var RouteLookup_ListKey_string))
						lock(routeLookupStringCache)
						if(!routeLookupStringCache.TryGetValue(routeKey, out RouteLookup_ListKey_string))
							routeLookupStringCache[routeKey] = RouteLookup_ListKey_string = Helpers.WeakInternSafe((
								!string.IsNullOrWhiteSpace(log.ActionName)
									? $"{item.Item3}/{log.ModuleName}/{log.ActionName}"
									: !string.IsNullOrWhiteSpace(log.ModuleName)
										? $"{item.Item3}/{log.ModuleName}/"
										: $"{item.Item3}/"
								).ToLowerInvariant());
					int key = 0;
					// The route string then gets a placeholder id like the other texts.
					var routeLookupKey = ComputeStringKey(RouteLookup_ListKey_string);
					lock(strings_RouteLookup_Requests)
					if (!strings_RouteLookup_Requests.TryGetValue(routeLookupKey, out key))
					{
						key								= pseudo_stringRouteLookup_Counter--;
						strings_RouteLookup_Requests[routeLookupKey] = key;
					}
					// A ray records at most three distinct routes. An unset slot never equals key,
					// and a fourth new route is dropped.
					if (	rayIdData.RouteLookup1  != key
						&&	rayIdData.RouteLookup2  != key
						&&	rayIdData.RouteLookup3  != key)
					{
						if(!rayIdData.RouteLookup1.HasValue)
							rayIdData.RouteLookup1 = key;
						else if(!rayIdData.RouteLookup2.HasValue)
							rayIdData.RouteLookup2 = key;
						else if(!rayIdData.RouteLookup3.HasValue)
							rayIdData.RouteLookup3 = key;
					}
				}

				// Set Prism_Entry Info if we have entry info
				if (log.EntryInfo != null && item.Item2 == "Prism")
				{
					// Only Prism logs fill entry data. Each such log overwrites what an earlier
					// one set.
					var entry = log.EntryInfo.Value;
					rayIdData.hasEntryInfo		= true;
					rayIdData.entry_ProtocolId	= stringsEntryProtocolId;
					rayIdData.entry_ResourceId	= stringsEntryResourceId;
					rayIdData.entry_Method		= entry.Method;
				}
				// Set Prism_Exit Info if we have exit info
				if (log.ExitInfo != null && item.Item2 == "Prism")
				{
					var exit = log.ExitInfo.Value;
					rayIdData.hasExitInfo		= true;
					rayIdData.exit_ResultCode			= exit.ResultCode;
					rayIdData.exit_ResultId				= stringsExitResultId;
					rayIdData.exit_ProcessingDuration	= exit.ProcessingDuration;
					rayIdData.exit_TotalDuration		= exit.TotalDuration;
				}
			}

			// Craft the log entry
			lgEntry = Writer.createLogEntry(0, 0, log);

			// Configure RayId
			lgEntry.RayId = rayIdData.pseudoId;
		}


		// LogEntry
		{
			// Configure MetadataId
			lgEntry.MetadataId		= metadataId;

			// Configure Category
			lgEntry.CategoryId		= stringsCategoryId;

			// Configure State
			lgEntry.StateId			= stringsStateId;
			lgEntry.StateTypeId		= stringsStateTypeId;

			// Configure Exception
			lgEntry.ExceptionId		= stringsExceptionId;

			// Configure Message
			lgEntry.MessageId		= stringsMessageId;

			// Add the log entry
			lock(logs)
				logs.Add(lgEntry);

			// Configure Properties
			lgEntry.Flags			= lgEntry.Flags & ~LogEntryFlags.HasProperties; // Remove HasAdditionalProperties flag, in case log entry is reused - will be set later
			// A null or empty property array leaves the flag cleared and adds no properties.
			if (log.Properties   != null
			&&	log.Properties.Length > 0)
			{
				lgEntry.Flags			= lgEntry.Flags | LogEntryFlags.HasProperties; // Set HasAdditionalProperties flag

				var properties = new List<LogEntryProperty>(log.Properties.Length);
				foreach(var pair in log.Properties)
				{
					// Key and value ids stay 0 when their text is empty, as with the fields above.
					var keyPseudoId		= 0;
					if (!string.IsNullOrEmpty(pair.Key))
					{
						var key = ComputeStringKey(pair.Key);
						lock(strings_PropertyKey_Requests)
						if (!strings_PropertyKey_Requests.TryGetValue(key, out keyPseudoId))
						{
							keyPseudoId = pseudo_stringPropertyKey_Counter--;
							strings_PropertyKey_Requests[key] = keyPseudoId;
						}
					}

					var valuePseudoId	= 0;
					if (!string.IsNullOrEmpty(pair.Value))
					{
						var keyValue = ComputeStringKey(pair.Value);
						lock(strings_PropertyKey_Requests)
						if (!strings_PropertyValue_Requests.TryGetValue(keyValue, out valuePseudoId))
						{
							valuePseudoId = pseudo_stringPropertyValue_Counter--;
							strings_PropertyValue_Requests[keyValue] = valuePseudoId;
						}
					}

					// Property objects come from the writer's factory and keep placeholder ids
					// until ResolvePseudoIds.
					var logEntryProperty = Writer.LogEntryPropertyFactory() as LogEntryProperty;
					// Configure Property

					logEntryProperty.KeyId		= keyPseudoId;
					logEntryProperty.ValueId	= valuePseudoId;
					// NumValue is set only when the value parses as a float under the current
					// culture. Otherwise it is left as the factory set it.
					if (float.TryParse(pair.Value, out var numValue))
						logEntryProperty.NumValue = numValue;

					properties.Add(logEntryProperty);
				}

				// Configure Properties
				lgEntry.TempPropertiesHelper = properties;
			}

			// Update the LatestSets
			if (rayIdData.sourceip != null) Writer.LatestSet_SourceIP.Add(rayIdData.sourceip);
			// Source IP and client id come from the ray record, so they are the ray's first
			// non-null values rather than this log's own. The other sets take the log's raw text.
			if (rayIdData.clientId != null) Writer.LatestSet_ClientId.Add(rayIdData.clientId);
			if (log.RayTag   != null) Writer.LatestSet_RayTag  .Add(log.RayTag);
			if (log.Category != null) Writer.LatestSet_Category.Add(log.Category);
			if (log.App_UserId  != null) Writer.LatestSet_AppUserId.Add(log.App_UserId);
			if (log.App_UserName  != null) Writer.LatestSet_AppUserName.Add(log.App_UserName);
			if (log.App_UserEmail  != null) Writer.LatestSet_AppUserEmail.Add(log.App_UserEmail);

			// Update statistics
			if (log.LogLevel <= LogLevel.Information)
					System.Threading.Interlocked.Increment(ref stat_info);
				else if (log.LogLevel < LogLevel.Error)
					System.Threading.Interlocked.Increment(ref stat_warnings);
				else
					System.Threading.Interlocked.Increment(ref stat_errors);
		}
	    }

		/// <summary>
		/// Rewrites one queued entry's placeholders to real ids and attaches its properties. Each
		/// placeholder map must already be filled for this batch.
		/// </summary>
		internal void ResolvePseudoIds(
			LogEntry log
		)
	{
	    // A ray placeholder with no entry in rayIdSet yields 0 and marks the batch as needing
	    // cleanup.
	    log.RayId			= rayIdSet.TryGetOrDefault((int)log.RayId, 0L); if (log.RayId == 0)		needsCleanup		= true;

	    log.MetadataId		= assignRealIdFromPseudoId(log.MetadataId	, metadataIds)			; 
	    log.CategoryId		= assignRealIdFromPseudoId(log.CategoryId	, stringsCategoryIds)	;
	    log.StateId			= assignRealIdFromPseudoId(log.StateId		, stringsStateIds)		;
	    log.StateTypeId		= assignRealIdFromPseudoId(log.StateTypeId	, stringsStateTypeIds)	;
	    log.ExceptionId		= assignRealIdFromPseudoId(log.ExceptionId	, stringsExceptionIds)	;
	    log.MessageId		= assignRealIdFromPseudoId(log.MessageId	, stringsMessageIds)	;

	    if (log.TempPropertiesHelper != null && log.TempPropertiesHelper.Count > 0)
	    {

	        foreach (var p in log.TempPropertiesHelper)
	        {
	            // Each property takes the entry's current Id, so the entry must already hold the
	            // id its properties should point to.
	            p.LogEntryId = log.Id;
	            p.KeyId		= assignRealIdFromPseudoId(p.KeyId	, stringsPropertyKeyIds)		;
	            p.ValueId	= assignRealIdFromPseudoId(p.ValueId, stringsPropertyValueIds)		;
	        }
		}

	    // Properties always becomes the helper list, or null when none were built, and the helper
	    // is cleared afterwards.
	    log.Properties = log.TempPropertiesHelper;
	    log.TempPropertiesHelper = null;
	}
	}

	/// <summary>
	/// Holds the masking mode for each kind of personal data, used when filtering a message.
	/// </summary>
	private sealed class BatchContext
	{
		public PIIHandlingModes LoggingHandlingMode_IP;

		public PIIHandlingModes LoggingHandlingMode_Email;

		public PIIHandlingModes LoggingHandlingMode_Telephone;

		public PIIHandlingModes LoggingHandlingMode_CreditCard;

		/// <summary>
		/// Masks the message in place. A category whose mode is Off is skipped entirely.
		/// </summary>
		internal void FilterPii(
			(
				string? Item1,
				string? Item2,
				string? Item3,
				API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch.LogMsg Item4)
			item)
		{
			var log = item.Item4;
	        // The IP mode covers two patterns, IPv4 and IPv6, each with its own cache.
	        if (LoggingHandlingMode_IP != PIIHandlingModes.Off)
	        {
                MaskPiiInLog(log, RegexIPv4()		, LoggingHandlingMode_IP		, ppi_filtering_cache_IPv4);
                MaskPiiInLog(log, RegexIPv6()		, LoggingHandlingMode_IP		, ppi_filtering_cache_IPv6);
	        }
	        if (LoggingHandlingMode_Email != PIIHandlingModes.Off)
                MaskPiiInLog(log, RegexEmail()		, LoggingHandlingMode_Email		, ppi_filtering_cache_Email);
	        if (LoggingHandlingMode_Telephone != PIIHandlingModes.Off)
                MaskPiiInLog(log, RegexTelephone()	, LoggingHandlingMode_Telephone	, ppi_filtering_cache_Telephone);
	        if (LoggingHandlingMode_CreditCard != PIIHandlingModes.Off)
                MaskPiiInLog(log, RegexCreditCard()	, LoggingHandlingMode_CreditCard, ppi_filtering_cache_CreditCard);
        }
	}

    /// <summary>
    /// Carries a set of ray id strings in one shared object.
    /// </summary>
    private sealed class NewRayIdHolder
    {
        public HashSet<string> newrayIds;
    }
}
