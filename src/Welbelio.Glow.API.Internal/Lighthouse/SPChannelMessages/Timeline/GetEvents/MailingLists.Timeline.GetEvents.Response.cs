/*
 * Timeline query reply: status fields plus a list of TimelineEvent entries. The outer Response
 * uses string keys and is written as a map. TimelineEvent uses integer keys 0 to 6 and is written
 * as an array, so the order of each event's fields on the wire is fixed by those numbers.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Timeline.GetEvents;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;


	/// <summary>
	/// Null unless the sender assigns a list, since default! only quiets the nullable check.
	/// </summary>
	[global::MessagePack.Key("TimelineEvents")]
	public List<Response.TimelineEvent> TimelineEvents { get; set; } = default!;


	[global::MessagePack.MessagePackObject]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public class TimelineEvent
	{
		/// <summary>
		/// Integer keys are array positions. Inserting or renumbering a key shifts every later
		/// field and breaks readers that expect the current order, so a new field has to take key 7
		/// or above.
		/// </summary>
		[global::MessagePack.Key(0)]
		public long Id { get; set; } = default!;


		[global::MessagePack.Key(1)]
		public Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventType Type { get; set; } = default!;


		[global::MessagePack.Key(2)]
		public DateTime Timestamp { get; set; } = default!;


		[global::MessagePack.Key(3)]
		public Welbelio.Glow.API.Internal.Lighthouse.Timeline.eMessages Message { get; set; } = default!;


		[global::MessagePack.Key(4)]
		public List<Welbelio.Glow.API.Internal.Lighthouse.Timeline.TimelineEventValue> Values { get; set; } = default!;


		[global::MessagePack.Key(5)]
		public string ActionContext { get; set; } = default!;


		[global::MessagePack.Key(6)]
		public string ChangeSet { get; set; } = default!;
	}
}
