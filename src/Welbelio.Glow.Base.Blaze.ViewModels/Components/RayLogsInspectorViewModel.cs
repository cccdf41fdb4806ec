/*
 * Loads the log entries of one ray through the channel and reshapes them for display.
 * UpdateLogsAsync sends a ListRayEntries request for the ray set by SetRay, then groups entries by
 * a service/module/action/entity key. It moves client-side entries into one extra "Client" group,
 * and builds a text dump and a scope tree for each group. Trace data from entries flagged
 * HasTraceData becomes TraceEntry timeline rows, which are linked parent to child by photon nonces
 * and given percentage widths and margins. Groups, TraceEntries and RootTraceEntries are cleared
 * and refilled on every run, and IsUpdatingList keeps a second run from starting while one is in
 * progress.
 */
using System.ComponentModel;
using System.Text;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries;
using Welbelio.Glow.API.Internal.Photon;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.Logs;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class RayLogsInspectorViewModel : ViewModelBase
{
	/// <summary>
	/// Shared by the long timestamp strings of SingleLogEntryMV, with five fractional-second
	/// digits.
	/// </summary>
	private static string FullDateTimePattern = "dddd, MMMM d, yyyy h:mm:ss.fffff tt";

	public MainViewModel.LogRayMV Ray { get; set; }
	public string RayId => Ray?.RayId;
	public string RayTag => Ray?.Model?.Tag;

	public string DeploymentId => Ray?.DeploymentId.ToString();
	public string PushClientId => Ray?.Model?.ClientId;
	public string SourceIP => Ray?.Model?.SourceIP;
	public string AppUserId => Ray?.Model?.AppUserId;
	public string AppUserName => Ray?.Model?.AppUserName;
	public string AppUserEmail => Ray?.Model?.AppUserEmail;

	/// <summary>
	/// A stored zero counts the same as a missing value, so a duration of 0 ms hides the duration
	/// display.
	/// </summary>
	public bool HasProcessingDuration => Ray?.Model?.Exit_ProcessingDuration is not null and not 0;
	public bool HasTotalDuration => Ray?.Model?.Exit_TotalDuration is not null and not 0;
	public bool HasDuration => HasProcessingDuration || HasTotalDuration;
	public uint ProcessingDuration => Ray?.Model?.Exit_ProcessingDuration ?? 0;
	public uint TotalDuration => Ray?.Model?.Exit_TotalDuration ?? 0;

	/// <summary>
	/// Integer division truncates, so 1999 ms shows as "1 sec".
	/// </summary>
	public string ProcessingDurationStrTag => $"{ProcessingDuration / 1000} sec";
	public string TotalDurationStrTag => $"{TotalDuration / 1000} sec";

	public string ProcessingDurationStr => $"{ProcessingDuration} ms";
	public string TotalDurationStr => $"{TotalDuration} ms";
	/// <summary>
	/// Quarter marks of the total for a time axis: 1001 ms gives "250.25 ms", and 1000 ms gives
	/// "250 ms" because "0.##" drops trailing zeros.
	/// </summary>
	public string TotalDuration25Str => $"{(TotalDuration * 0.25f).ToStringInvariant("0.##")} ms";
	public string TotalDuration50Str => $"{(TotalDuration * 0.50f).ToStringInvariant("0.##")} ms";
	public string TotalDuration75Str => $"{(TotalDuration * 0.75f).ToStringInvariant("0.##")} ms";

	public bool IsUpdatingList { get; set; }

	public int ReceivedRecords { get; set; }
	public int TotalRecords { get; set; }
	public string ShowFromTotal
		=> $"Showing {ReceivedRecords} of {TotalRecords} entries.";

	/// <summary>
	/// Filled by UpdateLogsAsync; TraceEntries holds one row per group with a positive trace
	/// duration, and RootTraceEntries holds the rows with no resolved parent.
	/// </summary>
	public List<GroupMV> Groups { get; } = [];
	public List<TraceEntry> TraceEntries { get; } = [];
	public List<TraceEntry> RootTraceEntries { get; } = [];

	public RayLogsInspectorViewModel(IBusyPage BusyPage, IChannel Channel) :
		base(BusyPage, Channel)
	{
	}

	/// <summary>
	/// If an update is already running, the reload started here returns at once because of the
	/// IsUpdatingList guard.
	/// </summary>
	public async Task SetRay(MainViewModel.LogRayMV ray)
	{
		Ray = ray;

		await UpdateLogsAsync();
	}

	/// <summary>
	/// Entries whose MetadataId is missing from the lookup get an all-null key and fall into one
	/// group.
	/// </summary>
	internal static (string, string, string, string) GetGroupKey(LogMetadataDescriptor metadata)
		=> (metadata?.ServiceName, metadata?.ModuleName, metadata?.ActionName, metadata?.EntityId);

	public async Task UpdateLogsAsync()
	{
		// A call made while a run is in progress returns immediately and does not wait for that
		// run.
		if (IsUpdatingList)
			return;

		IsUpdatingList = true;
		try
		{
			// Returning inside the try still runs the finally block, which resets the flag.
			if (Ray is null)
				return;

			// The lists are cleared before the request, so the view sees them empty while the
			// await is pending.
			Groups.Clear();
			TraceEntries.Clear();
			RootTraceEntries.Clear();

			TotalRecords = 0;

			var request = new Request()
			{
				RayDBId = Ray.Id,
			};
			// A null response leaves every list empty.
			var response = await Channel.SendRequestAsync<Response>(request);
			if (response is null)
				return;

			var metadataLookup = response.Metadata;

			// When entries or metadata are missing, grouping is skipped, but the trace and
			// record-count steps below still run on an empty Groups.
			if (response.Entries is not null && metadataLookup is not null)
			{
				// Collects the ClientSide-flagged entries from all keys and is appended last, and
				// only when it is non-empty.
				var clientGroup = new GroupMV()
				{
					IsClientSide = true,
					Metadata = new LogMetadataDescriptor() { EntityType = "Client", },
					DefaultExpanded = true,
				};
				var clientLogs = new List<SingleLogEntryMV>();

				var list = new List<(GroupMV Group, List<SingleLogEntryMV> Entries)>();
				// Keys are ordered by their earliest TimestampTicks: a key whose minimum is 200
				// comes before one whose minimum is 500.
				foreach (var by in response.Entries.GroupBy(e => GetGroupKey(metadataLookup.TryGetOrDefault(e.MetadataId))).OrderBy(g => g.Min(e => e.TimestampTicks)))
					try
					{
						// The group takes the first entry's metadata for the whole key. Any
						// exception in this block drops only this key, because the catch below
						// swallows it.
						if (!metadataLookup.TryGetValue(by.First().MetadataId, out var metadata))
							continue;

						var group = new GroupMV()
						{
							Metadata = metadata,
							DefaultExpanded = true,
						};

						// Server-side entries stay in their group; the UTC ticks are converted to
						// local time for sorting and display.
						var entries = by
							.Where(i => i.Flags.HasFlag(LogEntryFlags.ClientSide) is false)
							.Select(e => new SingleLogEntryMV()
							{
								Metadata = metadataLookup?.TryGetOrDefault(e.MetadataId),
								Model = e,
								LocalTimestamp = new DateTime(e.TimestampTicks, DateTimeKind.Utc).ToLocalTime(),
								Properties = e.Properties,
								MessageTemplate = e.Message,
								Message = Helpers.CompileLogMessage(e.Message, e.Properties),
								MessageParts = Helpers.CompileLogMessageParts(e.Message, e.Properties),
								Tag = e?.Properties?.ToJSON(),
							})
							.ToList();

						// Client-side entries leave their own key and join the shared client list.
						clientLogs.AddFromSource(by
							.Where(i => i.Flags.HasFlag(LogEntryFlags.ClientSide))
							.Select(e => new SingleLogEntryMV()
							{
								Metadata = metadataLookup?.TryGetOrDefault(e.MetadataId),
								Model = e,
								LocalTimestamp = new DateTime(e.TimestampTicks, DateTimeKind.Utc).ToLocalTime(),
								Properties = e.Properties,
								MessageTemplate = e.Message,
								Message = Helpers.CompileLogMessage(e.Message, e.Properties),
								MessageParts = Helpers.CompileLogMessageParts(e.Message, e.Properties),
								Tag = e?.Properties?.ToJSON(),
							}));

						// A group is added even when every entry was client-side; such groups are
						// skipped at the items.Count check below.
						list.Add((group, entries));
					}
					catch
					{
					}

				if (clientLogs.Count > 0)
				{
					list.Add((clientGroup, clientLogs));
				}

				// One builder is reused and cleared for each group.
				var temp = new StringBuilder();
				foreach (var (group, items) in list)
				{
					if (items.Count is 0)
						continue;

					try
					{
						temp.Clear();
						// Lines are written in local-timestamp order: timestamp in "o" format,
						// level, category and the scope value when present.
						foreach (var item in items.OrderBy(i => i.LocalTimestamp))
						{
							temp.AppendLine($"{item.LocalTimestamp:o} {item.LogLevel} {item.Category} {item.Model.Scope.Value?.WrapWithParenthesis()}");

							// Exception and state blocks are appended only for entries that have
							// non-empty message parts.
							if (item.MessageParts is not null && item.MessageParts.Count > 0)
							{
								temp.Append(" \t ");
								foreach (var entry in item.MessageParts)
									temp.Append(entry.Text);
								temp.AppendLine("");

								if (item.HasExceptionData && item.Model.Exception is not null)
								{
									temp.AppendLine("---- Exception Start ----");
									var exception = item.Model.Exception;
									// The text is round-tripped through FromJSON/ToJSON, and the
									// stored string is used if that yields null.
									exception = exception?.FromJSON()?.ToJSON() ?? item.Model.Exception;
									temp.AppendLine(exception);
									temp.AppendLine("---- Exception end ----");
									temp.AppendLine();
								}

								// State of trace entries is left out here, because the pass below
								// parses it into timeline data.
								if (item.HasStateData && item.Model.State is not null && item.Model.Flags.HasFlag(LogEntryFlags.HasTraceData) is false)
								{
									temp.AppendLine("---- State Data Start ----");
									var data = item.Model.State;
									data = data?.FromJSON()?.ToJSON() ?? item.Model.State;
									temp.AppendLine(data);
									temp.AppendLine("---- State Data end ----");
									temp.AppendLine();
								}
							}
						}

						group.Raw = temp.ToString();

					// entries holds the group's top-level items; scopeLogs maps scope ids seen so
					// far in this group to their nodes.
					var entries = new List<LogEntryMV>();
					var scopeLogs = new Dictionary<long, ScopeLogEntryMV>();
						foreach (var entry in items.OrderBy(i => i.LocalTimestamp))
						{
							// When several entries carry a nonce, the last non-zero one in
							// timestamp order wins.
							if (entry.Model.PhotonId_Nonce is not 0)
								group.PhotonNonce = entry.Model.PhotonId_Nonce;

							if (entry.Model.Flags.HasFlag(LogEntryFlags.HasTraceData))
							{
								var traceInfo = entry.Model.State?.FromJSON<PhotonTraceInfo>();
								if (traceInfo is not null)
								{
									if (traceInfo.ParentPhotonNonce is not 0)
										group.ParentPhotonNonce = traceInfo.ParentPhotonNonce;

									if (traceInfo.EnterTimestamp is not 0)
										group.TraceEnterTimestamp = traceInfo.EnterTimestamp;

									// Durations are the maximum over all trace entries of the
									// group, in ticks.
									group.TraceProcessingDuration = Math.Max(group.TraceProcessingDuration, traceInfo.ProcessingDuration);
									group.TraceTotalDuration = Math.Max(group.TraceTotalDuration, traceInfo.TotalDuration);

									if (traceInfo.Events is not null)
										foreach (var evt in traceInfo.Events)
											group.Events.Add(new TraceEntry.EventInfo()
											{
												Name = evt.Name,
												EnterOffsetTimestamp = evt.EnterOffsetTimestamp,
												Type = evt.Type,
												Tags = evt.Tags,
												TagsJson = evt.Tags?.ToJSON(),
											});

									if (traceInfo.Activities is not null)
										foreach (var act in traceInfo.Activities)
										{
											// Duration is in ticks and is converted to whole
											// milliseconds, so 25,000 ticks becomes 2 ms.
											var cNewInfo = new TraceEntry.SubActivityInfo()
											{
												Name = act.Name,
												EnterOffsetTimestamp = act.EnterOffsetTimestamp,
												TotalDuration = act.Duration,
												TotalDurationMilliseconds = (int)TimeSpan.FromTicks(act.Duration).TotalMilliseconds,
												Tags = act.Tags,
												TagsJson = act.Tags?.ToJSON(),
											};
											// Each event links back to its activity so its tooltip
											// can name it.
											if (act.Events is not null)
												foreach (var evt in act.Events)
													cNewInfo.Events.Add(new TraceEntry.EventInfo()
													{
														ParentActivity = cNewInfo,
														Name = evt.Name,
														EnterOffsetTimestamp = evt.EnterOffsetTimestamp,
														Type = evt.Type,
														Tags = evt.Tags,
														TagsJson = evt.Tags?.ToJSON(),
													});
											group.Activities.Add(cNewInfo);
										}

									// Clearing State after parsing makes HasStateData false for
									// this entry in the list view.
									entry.Model.State = default;
									entry.Model.StateType = default;
								}

								// Trace-only entries without a message are not listed.
								if (entry.Model.Message is null)
									continue;
							}

							ScopeLogEntryMV cItemScope = default;
							// Scope id 0 means no scope, and the entry goes to the top level.
							if (entry.Model.Scope.Id is not 0)
							{
								if (!scopeLogs.TryGetValue(entry.Model.Scope.Id, out cItemScope))
								{
									// The parent is looked up only among scopes already seen in
									// this group, so a parent seen later stays null. The new scope
									// node is added to the top-level list, not to its parent's
									// Entries.
									cItemScope = new ScopeLogEntryMV
									{
										Parent = entry.Model.Scope.ParentId is not 0 ? scopeLogs.TryGetOrDefault(entry.Model.Scope.ParentId) : default,
										ScopeValue = entry.Model.Scope.Value,
									};
									scopeLogs[entry.Model.Scope.Id] = cItemScope;
									entries.Add(cItemScope);
								}
							}

							if (cItemScope != null)
							{
								// Entries sharing a scope id gather under one node, placed where
								// that scope first appeared.
								cItemScope.Entries.Add(entry);
							}
							else
							{
								entries.Add(entry);
							}
						}
						group.Entries.AddRange(entries);

						// Only groups that got this far without an exception are shown.
						Groups.Add(group);
					}
					catch
					{
					}
				}
			}

			// Maps a group's nonce to its row; a later group with the same nonce overwrites the
			// earlier one.
			var nonceLookup = new Dictionary<uint, TraceEntry>();
			foreach (var group in Groups)
			{
				// Groups without a positive trace total get no timeline row.
				if (group.TraceTotalDuration <= 0)
					continue;

				// Tick durations are kept as raw values and also converted to milliseconds:
				// 1,234,567 ticks gives 123 ms.
				var item = new TraceEntry()
				{
					Group = group,
					TotalDuration = (int)group.TraceTotalDuration,
					ProcessingDuration = (int)group.TraceProcessingDuration,
					TotalDurationMilliseconds = (int)TimeSpan.FromTicks(group.TraceTotalDuration).TotalMilliseconds,
					ProcessingDurationMilliseconds = (int)TimeSpan.FromTicks(group.TraceProcessingDuration).TotalMilliseconds,
					EnterTimestamp = group.TraceEnterTimestamp,
					Events = group.Events,
					Activities = group.Activities,
				};

				TraceEntries.Add(item);

				if (group.PhotonNonce != 0)
					nonceLookup[group.PhotonNonce] = item;
			}

			if (TraceEntries.Count > 0)
			{
				foreach (var traceEntry in TraceEntries)
				{
					// A parent is found only when another row has that nonce; unmatched rows stay
					// roots.
					var parent = traceEntry.Group.ParentPhotonNonce != 0 ? nonceLookup.TryGetOrDefault(traceEntry.Group.ParentPhotonNonce) : default;
					traceEntry.Parent = parent;
					parent?.Children.Add(traceEntry);
				}

				foreach (var traceEntry in TraceEntries)
				{
					var depth = 0;
					// Counts ancestors, with a cap of 100 so a nonce cycle cannot loop forever.
					// For example, a row whose parent's parent is a root gets depth 2.
					for (var p = traceEntry.Parent; p is not null && depth < 100; depth++, p = p.Parent) { }
					traceEntry.Depth = depth;

					if (depth == 0)
						RootTraceEntries.Add(traceEntry);
				}

				// tMax is the longest total in ticks; it is positive because every row passed the
				// duration check.
				float tMax = TraceEntries.Max(t => (float)t.TotalDuration);
				// tMin is the earliest non-zero enter timestamp, or 0 when there is none, which
				// turns off the offsets below.
				var tMin = TraceEntries.Where(t => t.EnterTimestamp != 0).MinOrDefault(t => t.EnterTimestamp, 0);
				foreach (var traceEntry in TraceEntries)
				{
					// Bar width is relative to the longest row: 300 over 1200 gives 25. The
					// minimum of 1 keeps tiny bars visible.
					traceEntry.TotalDurationPercentage = (int)(traceEntry.TotalDuration / tMax * 100f).Clamp(1, 100);
					traceEntry.InvTotalDurationPercentage = 100 - traceEntry.TotalDurationPercentage;
					// Share of the total not spent processing: a total of 1000 with 600 processing
					// gives 40.
					traceEntry.ProcessingDurationPercentageOfTotal = (int)((traceEntry.TotalDuration - traceEntry.ProcessingDuration) / (float)traceEntry.TotalDuration * 100f).Clamp(0, 100);
					traceEntry.InvProcessingDurationPercentageOfTotal = 100 - traceEntry.ProcessingDurationPercentageOfTotal;
					
					foreach (var evt in traceEntry.Events)
					{
						// Event position is its offset as a percentage of the row's own total
						// duration.
						var margin = (int)((evt.EnterOffsetTimestamp / (float)traceEntry.TotalDuration) * 100f).Clamp(1, 100);
						evt.MarginLeft = margin;
					}

					foreach (var subAct in traceEntry.Activities)
					{
						var margin = (int)((subAct.EnterOffsetTimestamp / (float)traceEntry.TotalDuration) * 100f).Clamp(1, 100);
						subAct.MarginLeft = margin;
						subAct.TotalDurationPercentage = (int)((subAct.TotalDuration / (float)traceEntry.TotalDuration) * 100f).Clamp(1, 100);
						subAct.InvTotalDurationPercentage = 100 - subAct.TotalDurationPercentage;

						if (subAct.Events is not null)
							foreach (var evt in subAct.Events)
							{
								// Events inside a sub-activity are placed against the row's total,
								// not the activity's, so they line up on the same bar.
								var margin2 = (int)((evt.EnterOffsetTimestamp / (float)traceEntry.TotalDuration) * 100f).Clamp(1, 100);
								evt.MarginLeft = margin2;
							}
					}

					int enterOffsetMs = 0, marginLeft = 0;
					if (tMin > 0)
					{
						// Offset from the earliest row in ticks; dividing by 10,000 gives
						// milliseconds.
						var enterOffsetMst = (new DateTime(traceEntry.EnterTimestamp) - new DateTime(tMin)).Ticks;
						enterOffsetMs = (int)(enterOffsetMst / 10_000);

						// Scaled by tMax and capped so that margin plus width never passes 100. An
						// offset of 600 with tMax 1200 gives 50. An offset of 1000 gives 83, which
						// is cut to 75 when the width is 25.
						marginLeft = (int)((enterOffsetMst / tMax * 100f).Clamp(0, traceEntry.InvTotalDurationPercentage));
					}

					traceEntry.MarginLeft = marginLeft;
					traceEntry.EnterOffsetMs = enterOffsetMs;
				}
			}

			// Counts every returned entry, including those that were filtered or dropped;
			// TotalRecords is never below this count.
			ReceivedRecords = response.Entries?.Count ?? 0;
			TotalRecords = Math.Max(ReceivedRecords, response.TotalRecordCount);
		}
		catch (Exception ex)
		{
			// Errors outside the per-group catches end the run with lists that may be only partly
			// filled.
			DebugEx.Assert(ex, "Unhandled exception");
		}
		finally
		{
			IsUpdatingList = false;
		}
	}

	/// <summary>
	/// Common base so a group's Entries can hold both scope nodes and single entries.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class LogEntryMV
	{
		protected LogEntryMV()
		{
		}
	}

	/// <summary>
	/// Gathers the entries that share one scope id; Parent refers only to a scope node created
	/// earlier in the same group.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class ScopeLogEntryMV : LogEntryMV
	{
		public ScopeLogEntryMV Parent { get; set; }
		public string ScopeValue { get; set; }

		public string ScopeValueBracked
			=> "[ " + ScopeValue + " ]";

		public List<LogEntryMV> Entries { get; } = [];
	}

	/// <summary>
	/// Wraps one LogEntryDescriptor together with its compiled message and its local timestamp.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class SingleLogEntryMV : LogEntryMV
	{
		public LogMetadataDescriptor Metadata { get; set; }
		public LogEntryDescriptor Model { get; set; }

		public long Id
			=> Model.Id;

		public DateTime LocalTimestamp { get; set; }

		public LogLevel LogLevel
			=> Model.LogLevel;

		public string Category
			=> Model.Category;

		public bool IsEnrichment => Model.Flags.HasFlag(LogEntryFlags.Enrichment);

		/// <summary>
		/// Uses a 12-hour clock with seven fractional-second digits.
		/// </summary>
		public string TimestampStr
			=> LocalTimestamp.ToString("MM/dd/yyyy hh:mm:ss.fffffff tt");

		public string TimestampLongLocal
			=> "Local : " + LocalTimestamp.ToString(FullDateTimePattern);

		public string TimestampLongUTC
			=> "  UTC : " + new DateTime(Model.TimestampTicks, DateTimeKind.Utc).ToString(FullDateTimePattern);

		/// <summary>
		/// Recomputed against the current UTC time each time it is read.
		/// </summary>
		public string TimestampPassed
			=> "   ( " + Extensions.HumanFriendlyTimeSpan(DateTime.UtcNow - new DateTime(Model.TimestampTicks, DateTimeKind.Utc)) + " ago )";

		public string Message { get; set; }

		public string MessageTemplate { get; set; }

		public List<LogMessagePart> MessageParts { get; set; }

		public Dictionary<string, string> Properties { get; set; }
		public string Tag { get; set; }

		public bool IsDeleting { get; set; }

		/// <summary>
		/// Each log level falls into exactly one of these flags; LogLevel.None ranks above Critical
		/// and counts as critical.
		/// </summary>
		public bool IsCritical => this.LogLevel >= LogLevel.Critical;
		public bool IsError => this.LogLevel >= LogLevel.Error && this.LogLevel < LogLevel.Critical;
		public bool IsWarning => this.LogLevel >= LogLevel.Warning && this.LogLevel < LogLevel.Error;
		public bool IsInformation => this.LogLevel >= LogLevel.Information && this.LogLevel < LogLevel.Warning;
		public bool IsDebug => this.LogLevel >= LogLevel.Debug && this.LogLevel < LogLevel.Information;
		public bool IsTrace => this.LogLevel < LogLevel.Debug;

		/// <summary>
		/// Becomes false for trace entries once their State is cleared during the update.
		/// </summary>
		public bool HasStateData => Model?.State is not null;
		public bool HasExceptionData => Model?.Exception is not null;
	}

	/// <summary>
	/// One display group per metadata key, plus the synthetic client group. The EntityType
	/// properties require Metadata to be non-null.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class GroupMV
	{
		public LogMetadataDescriptor Metadata { get; set; }

		public string EntityTypeBracketed
			=> "[ " + Metadata.EntityType + " ]";

		public bool IsPrism => Metadata.EntityType == "Prism";
		public bool IsFirefly => Metadata.EntityType == "Firefly";
		public bool IsKaleidoscope => Metadata.EntityType == "Kaleidoscope";
		public bool IsLighthouse => Metadata.EntityType == "Lighthouse";

		public bool IsClientSide { get; set; }
		public List<LogEntryMV> Entries { get; } = [];
		public bool DefaultExpanded { get; set; } = true;

		/// <summary>
		/// PhotonNonce identifies this group's trace; ParentPhotonNonce links the group to the row
		/// of another group.
		/// </summary>
		public uint PhotonNonce { get; set; }
		public uint ParentPhotonNonce { get; set; }

		/// <summary>
		/// Values are in ticks, filled from parsed trace data.
		/// </summary>
		public long TraceTotalDuration { get; set; }
		public long TraceProcessingDuration { get; set; }
		public long TraceEnterTimestamp { get; set; }
		public List<TraceEntry.EventInfo> Events { get; } = [];
		public List<TraceEntry.SubActivityInfo> Activities { get; } = [];

		/// <summary>
		/// Raw holds the text dump built during the update; RawView is not set by UpdateLogsAsync.
		/// </summary>
		public string Raw { get; set; }
		public bool RawView { get; set; }
	}

	/// <summary>
	/// One timeline row per group with trace data, placed in a tree through Parent and Children.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class TraceEntry
	{
		public GroupMV Group { get; set; }
		
		public TraceEntry Parent { get; set; }
		
		public long EnterTimestamp { get; set; }
		/// <summary>
		/// Durations are in ticks, stored as float.
		/// </summary>
		public float TotalDuration { get; set; }
		public int TotalDurationMilliseconds { get; set; }
		public int TotalDurationPercentage { get; set; }
		/// <summary>
		/// The Inv values are 100 minus their partner value, for the spacer beside a bar.
		/// </summary>
		public int InvTotalDurationPercentage { get; set; }
		public float ProcessingDuration { get; set; }
		public int ProcessingDurationMilliseconds { get; set; }
		public int ProcessingDurationPercentageOfTotal { get; set; }
		public int InvProcessingDurationPercentageOfTotal { get; set; }
		public int EnterOffsetMs { get; set; }
		public int MarginLeft { get; set; }
		public int Depth { get; set; }

		public LogMetadataDescriptor Metadata => Group.Metadata;
		public string EntityId => Metadata.EntityId;
		public string EntityType => Metadata.EntityType;
		public bool IsPrism => Metadata.EntityType == "Prism";
		public bool IsFirefly => Metadata.EntityType == "Firefly";
		public bool IsKaleidoscope => Metadata.EntityType == "Kaleidoscope";
		public bool IsLighthouse => Metadata.EntityType == "Lighthouse";
		/// <summary>
		/// A service "Api" with module "Users" gives "Api/Users"; a blank module gives just "Api".
		/// </summary>
		public string Info => Metadata?.ServiceName + (string.IsNullOrWhiteSpace(Metadata?.ModuleName) ? null : "/" + Metadata.ModuleName);
		public bool IsExpanded { get; set; }

		public List<EventInfo> Events { get; init; }
		public List<SubActivityInfo> Activities { get; init; }

		public string TotalDurationTooltip => $"Total Duration : {TotalDurationMilliseconds} ms\r\nTotal Duration (perc) : {TotalDurationPercentage}%\r\nStart time : {EnterOffsetMs} ms";
		/// <summary>
		/// Prism rows describe the non-processing part as the response time, while other rows call
		/// it other operations.
		/// </summary>
		public string OtherDurationTooltip => IsPrism is false 
			? $"Other Operations Duration : {TotalDurationMilliseconds - ProcessingDurationMilliseconds} ms\r\nStart time : {EnterOffsetMs} ms" 
			: $"Response start time : {EnterOffsetMs} ms\r\nResponse Duration : {TotalDurationMilliseconds - ProcessingDurationMilliseconds} ms";

		public string Tooltip => $"Entity Id : {Metadata.EntityId}\r\nEntity Type : {Metadata.EntityType}\r\nService : {Metadata.ServiceName}\r\nModule : {Metadata.ModuleName}\r\nAction : {Metadata.ActionName}";
		
		/// <summary>
		/// Filled during the parent-linking pass of UpdateLogsAsync.
		/// </summary>
		public List<TraceEntry> Children { get; set; } = [];

		/// <summary>
		/// EnterOffsetTimestamp is in ticks; MarginLeft is a percentage of the owning row's total
		/// duration.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class EventInfo
		{
			public SubActivityInfo ParentActivity { get; set; }
			public string Name { get; set; }
			public long EnterOffsetTimestamp { get; set; }
			public LogLevel Type { get; set; }
			public Dictionary<string, object> Tags { get; set; }

			public string TagsJson { get; set; }
			public int MarginLeft { get; set; }

			/// <summary>
			/// Events with no ParentActivity are shown as belonging to "root".
			/// </summary>
			public string ToolTip  => $"Activity : {(ParentActivity != null ? ParentActivity.Name : "root")}\r\nName : {Name}\r\nTimestamp : {(int)TimeSpan.FromTicks(EnterOffsetTimestamp).TotalMilliseconds} ms\r\nTags : {TagsJson ?? "null"}";
			/// <summary>
			/// Levels that are not listed, including None, fall back to the trace color.
			/// </summary>
			public string CssColor => Type switch
			{
				LogLevel.Trace => "mediumpurple",
				LogLevel.Debug => "#777",
				LogLevel.Information => "#FFF",
				LogLevel.Warning => "#FA0",
				LogLevel.Error => "#F00",
				LogLevel.Critical => "#F33",
				_ => "mediumpurple",
			};
		}
		
		/// <summary>
		/// A timed span inside a row; the duration is in ticks, and the percentages are relative to
		/// the row's total.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public class SubActivityInfo
		{
			public string Name { get; set; }
			public long EnterOffsetTimestamp { get; set; }
			public long TotalDuration { get; set; }
			public int TotalDurationMilliseconds { get; set; }
			public int TotalDurationPercentage { get; set; }
			public int InvTotalDurationPercentage { get; set; }
			public Dictionary<string, object> Tags { get; set; }

			public List<EventInfo> Events { get; } = [];

			public string TagsJson { get; set; }
			public int MarginLeft { get; set; }

			public string ToolTip => $"Name : {Name}\r\nTotal Duration : {TotalDurationMilliseconds} ms\r\nTotal Duration (perc) : {TotalDurationPercentage}%\r\nStart time : {(int)TimeSpan.FromTicks(EnterOffsetTimestamp).TotalMilliseconds} ms\r\nTags : {TagsJson ?? "null"}";
		}
	}
}
