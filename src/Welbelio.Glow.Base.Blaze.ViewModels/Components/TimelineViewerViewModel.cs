/*
 * Builds the view model behind a timeline viewer. It requests pages of timeline events over the
 * channel, turns each event's pre-parsed message tokens into a plain text string plus coloured
 * text runs, and keeps the results in a filterable list. Reload starts again from page 0 and
 * replaces the list, while LoadMoreAsync asks for the page held in currentPage and appends to it.
 * Both share the _Refreshing guard, so only one request runs at a time. appendEvents advances
 * currentPage and decides whether more pages are offered.
 */
using Welbelio.SPChannel;
using Welbelio.VFSharp;
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class TimelineViewerViewModel : ViewModelBase
{
	public TimelineViewerViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
	{
		// The filter reads SearchFilterText each time it runs, so changing that property only
		// affects the list once ReApplyFilter is called. A null item or a blank search shows
		// everything; otherwise an item stays if its formatted timestamp or its plain text
		// contains the search text.
		Items.Filter = (_entity) =>
		{
			string? searchFilter = SearchFilterText;

			if (_entity == null || string.IsNullOrWhiteSpace(searchFilter))
				return true;

			if (_entity.TimestampStr?.ContainsInvariant(searchFilter) == true)
				return true;
            if (_entity.Text?.ContainsInvariant(searchFilter) == true)
                return true;

            return false;
		};
	}



	public long? QuantumSpaceId { get; set; }
	public long? UserId { get; set; }


	public VFFilteredList<TimelineEventMV> Items { get; } = new();
	/// <summary>
	/// Built by GetFiltered on every read rather than cached.
	/// </summary>
	public List<TimelineEventMV> Items_Filtered => Items.GetFiltered();
	public int EventBatchSize { get; set; } = 50;
	public bool ShowLoadMoreButton { get; set; } = true;

	public bool Refreshing { get; set; }


	public string? SearchFilterText { get; set; } = null;
	private int currentPage = 0;
	/// <summary>
	/// Guard shared by Reload and LoadMoreAsync, with Refreshing mirroring it for binding. A call
	/// made while it is set returns at once without sending a request.
	/// </summary>
	private volatile bool _Refreshing = false;

	public async Task Reload()
	{
		if (_Refreshing)
			return;

		_Refreshing = Refreshing = true;

		try
		{
			var requestInfo = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents.Request
			{
				QuantumSpaceId = this.QuantumSpaceId,
				UserId = this.UserId,
				Page = 0,
				Count = this.EventBatchSize,
			};

			var responseInfo = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents.Response>(requestInfo);
			// On a failed or empty response the existing items and currentPage are left as they
			// were.
			if (responseInfo == null || responseInfo.IsSuccess == false || responseInfo.TimelineEvents == null)
				return;


			// Add
			Items.Clear();
			// appendEvents then moves currentPage to 1, so the next LoadMoreAsync asks for page 1.
			this.currentPage = 0;

			await appendEvents(responseInfo.TimelineEvents);
		}
		catch { }
		finally
		{
			// Runs after any exception as well, since the empty catch ends the call quietly, so
			// the guard is always released.
			Refreshing = _Refreshing = false;
		}
	}

	public async Task LoadMoreAsync()
	{
		if (_Refreshing)
			return;

		_Refreshing = Refreshing = true;

		try
		{
			// Page comes from currentPage, which appendEvents advances after each batch. After
			// Reload it is 1, and after one LoadMoreAsync it is 2.
			var requestInfo = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents.Request
			{
				QuantumSpaceId = this.QuantumSpaceId,
				UserId = this.UserId,
				Page = this.currentPage,
				Count = this.EventBatchSize,
			};

			var responseInfo = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents.Response>(requestInfo);
			if (responseInfo == null || responseInfo.IsSuccess == false || responseInfo.TimelineEvents == null)
				return;


			await appendEvents(responseInfo.TimelineEvents);
		}
		catch { }
		finally
		{
			Refreshing = _Refreshing = false;
		}
	}
	/// <summary>
	/// Converts server events into TimelineEventMV items and appends them to Items. An event is
	/// skipped without a placeholder if its message id is absent from Constants.Messages or has no
	/// pre-parsed tokens.
	/// </summary>
	private async Task appendEvents(List<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents.Response.TimelineEvent> events)
	{
		List<TextRun> List;
		StringBuilder sb;
		(string Token, Welbelio.Glow.API.Internal.Lighthouse.Timeline.Constants.TokenType Type, string? Parameter)[] tokens;


		sb = new StringBuilder();
		if (events != null)
		{
			int i = 0;
			foreach (var evt in events)
			{
				if (Welbelio.Glow.API.Internal.Lighthouse.Timeline.Constants.Messages.TryGetValue(evt.Message, out var msgEntry) &&
					Welbelio.Glow.API.Internal.Lighthouse.Timeline.Constants.PreParsedMessages.TryGetOrDefaultReadonly(evt.Message, null) is { } _tokens && _tokens.Length > 0)
				{
					tokens = _tokens;

					// Maps each value key to its declared parameter type (Unknown when
					// undeclared), its raw value and its metadata. NamedArgs stays null when the
					// event has no values.
					var NamedArgs = evt.Values?.ToDictionaryEx(
							e => e.k,
							e => new
							{
								Type = msgEntry.ParameterTypes.TryGetOrDefault(e.k, Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType.Unknown),
								Value = e.v,
								Metadata = e.d
							});


					// sb collects the plain text used for searching, while List holds the styled
					// runs; both are rebuilt for every event.
					sb.Clear();

					List = new List<TextRun>();
					foreach (var token in tokens)
					{
						if (token.Type == Welbelio.Glow.API.Internal.Lighthouse.Timeline.Constants.TokenType.Text)
						{
							sb.Append(token.Token);
							List.Add(CreateTextRun(token.Token, TextRunColor.White));
						}
						else if (token.Type == Welbelio.Glow.API.Internal.Lighthouse.Timeline.Constants.TokenType.Action)
						{
							// An action token with no text falls back to the action's name. Its
							// colour falls back to the Unknown entry when the action has none.
							string valueStr = token.Token ?? msgEntry.Action.ToString();
							sb.Append(valueStr);
							var run = CreateTextRun(valueStr, ActionColors.TryGetOrDefault(msgEntry.Action, ActionColors[Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Unknown]), HighlightBackground: true, Tooltip: evt.ActionContext);
							List.Add(run);
						}
						else if (token.Type == Welbelio.Glow.API.Internal.Lighthouse.Timeline.Constants.TokenType.Highlight)
						{
							var valueStr = token.Token ?? "";

							sb.Append(valueStr);

							var run = CreateTextRun(valueStr, TextHighlightColor, HighlightBackground: true);
							List.Add(run);
						}
						else if (NamedArgs?.TryGetOrDefault(token.Token, null) is var arg)
						{
							if (arg == null)
							{
								sb.Append(arg?.Value ?? "[missing value]");
								List.Add(CreateTextRun("[missing value]", TextRunColor.Gray));
							}
							else if (token.Parameter != null)
							{
								// The parameter has the form field^length. For "Name^20", the
								// field "Name" is read from the JSON metadata and its value is
								// clamped to 20 with "...". int.MaxValue is handed to ParseToInt32
								// for the length part.
								var field = token.Parameter.LeftOf("^");
								var length = token.Parameter.RightOf("^").ParseToInt32(int.MaxValue);
								var dataDictionary = arg.Metadata?.FromJSON<Dictionary<string, object>>();

								if (dataDictionary != null && dataDictionary.TryGetValue(field, out var value) && value != null)
								{
									var str = value.ToString().Clamp(length, "...");
									sb.Append(str);
									var run = CreateTextRun(str, ArgumentTypeColors.TryGetOrDefault(arg.Type, ArgumentTypeColors[Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType.Unknown]));
									List.Add(run);
								}
								else
								{
									sb.Append("[missing value]");
									List.Add(CreateTextRun("[missing value]", TextRunColor.Gray));
								}
							}
							else
							{
								// Plain arguments show the raw value, with a tooltip listing the
								// type, the value and the metadata.
								sb.Append(arg?.Value ?? "[missing]");
								var hint = $"Data Type : {arg.Type}" + Environment.NewLine +
								 $"Data Value : {arg.Value}" + Environment.NewLine +
								 $"Data Value : {arg.Value}" + Environment.NewLine;
								if (arg.Metadata != null)
									hint += $"Metadata : " + Environment.NewLine + arg.Metadata;
								else
									hint += "Metadata : null";

								var run = CreateTextRun(arg?.Value ?? "[missing]", ArgumentTypeColors.TryGetOrDefault(arg.Type, ArgumentTypeColors[Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType.Unknown]), HighlightBackground: true, Tooltip: hint);
								List.Add(run);
							}

						}
					}

					var text = sb.ToString();
					var msg = new TimelineEventMV()
					{
						Timestamp = evt.Timestamp,
						LocalTimestamp = evt.Timestamp.ToLocalTime(),
						Text = text,
						TextRuns = List,
						Action = msgEntry.Action,
						ActionContext = evt.ActionContext,
						ChangeSet = evt.ChangeSet,
					};

					Items.Add(msg);

					// Give the UI some time to update
					if (++i > 10)
					{
						// The check is true once i reaches 11, so every eleventh added item yields
						// for 1 ms before counting restarts.
						i = 0;
						await Task.Delay(1);
					}
				}
			}

			// Uses the raw event count, including events that were skipped. With EventBatchSize
			// 50, a reply of 50 keeps the button and a reply of 37 hides it.
			this.ShowLoadMoreButton = events.Count >= this.EventBatchSize;
			this.currentPage += 1;
		}
	}
	/// <summary>
	/// Re-runs the filter with the current SearchFilterText.
	/// </summary>
	public void ReApplyFilter()
	{
		Items.ReApplyFilter();
	}
	public void ReApplyFilter(string? text)
	{
		SearchFilterText = text;
		Items.ReApplyFilter();
	}


	/// <summary>
	/// Argument colours by value type. Lookups fall back to the Unknown entry, so that entry must
	/// stay present or the indexer used as the fallback in appendEvents throws.
	/// </summary>
	public static readonly FrozenDictionary<Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType, TextRunColor> ArgumentTypeColors = new Dictionary<Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType, TextRunColor>()
	{
		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType.Unknown, TextRunColor.ValueType_Unknown },
		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType.User, TextRunColor.ValueType_User },
		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValueType.QuantumSpace, TextRunColor.ValueType_QuantumSpace }

	}.ToFrozenEx();
	/// <summary>
	/// Action colours by action. The Unknown entry is likewise required as the fallback for actions
	/// not listed.
	/// </summary>
	public static readonly FrozenDictionary<Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction, TextRunColor> ActionColors = new Dictionary<Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction, TextRunColor>()
	{
		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Unknown, TextRunColor.Action_Unknown },

		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Added, TextRunColor.Action_Added },
		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Removed, TextRunColor.Action_Removed },

		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Enabled, TextRunColor.Action_Enabled },
		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Disabled, TextRunColor.Action_Disabled },

		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Started, TextRunColor.Action_Disabled },
		{ Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction.Canceled, TextRunColor.Action_Enabled },

	}.ToFrozenEx();
	public static readonly TextRunColor TextHighlightColor = TextRunColor.TextHighlight;


	/// <summary>
	/// One styled piece of an event's message. HighlightBackground holds either None or
	/// HighlightBackground, as set by CreateTextRun.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class TextRun
	{
		public string? Text { set; get; }

		public TextRunColor Foreground { get; set; }


		public TextRunColor HighlightBackground { get; set; }


		public bool ShowContextMenu { get; set; } = false;

		public string? Tooltip { get; set; }
	}


	/// <summary>
	/// Display item for one event. Text is the plain concatenation of its TextRuns and is what the
	/// search filter matches.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class TimelineEventMV
	{
		public DateTime Timestamp { get; set; }
		public DateTime LocalTimestamp { get; set; }
		/// <summary>
		/// Formats the local time as full month name, day, year and a 12-hour clock with an AM/PM
		/// designator.
		/// </summary>
		public string TimestampStr => LocalTimestamp.ToString("MMMM d, yyyy h:mm:ss tt") ?? "";
		/// <summary>
		/// Measured against DateTime.UtcNow, matching how LocalTimestamp is produced from Timestamp
		/// through ToLocalTime.
		/// </summary>
		public string TimestampPassed => (DateTime.UtcNow - Timestamp).HumanFriendlyTimeSpan() + " ago ";
		public Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventAction Action { get; set; }
		public string? Text { get; set; }
		public string? ActionContext { get; set; }

		public List<TextRun>? TextRuns { get; set; }
		public string? ChangeSet { get; set; }
	}


	[EditorBrowsable(EditorBrowsableState.Never)]
	public enum TextRunColor
	{
		None,
		Default,
		White,
		Red,
		Gray,

		ValueType_Unknown,
		ValueType_User,
		ValueType_QuantumSpace,

		Action_Unknown,
		Action_Added,
		Action_Removed,
		Action_Enabled,
		Action_Disabled,

		TextHighlight,

		HighlightBackground,
	}

	/// <summary>
	/// A null foreground becomes Default, and the highlight flag becomes HighlightBackground or
	/// None.
	/// </summary>
	internal static TextRun CreateTextRun(string Text, TextRunColor? Foreground, bool HighlightBackground = false, string? Tooltip = null) => new()
	{
		Text = Text,
		Foreground = Foreground ?? TextRunColor.Default,
		HighlightBackground = HighlightBackground ? TextRunColor.HighlightBackground : TextRunColor.None,
		Tooltip = Tooltip,
	};
}
