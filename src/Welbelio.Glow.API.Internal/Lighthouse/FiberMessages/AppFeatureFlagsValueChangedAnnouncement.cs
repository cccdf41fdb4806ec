/*
 * Carries, as a MessagePack message derived from FiberMsg, a batch of changed app feature flag
 * values for one quantum space. Each change holds its key, new string value and edit time.
 */
using Welbelio.Glow.SDK.Fiber;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;

[MessagePack.MessagePackObject]
[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class AppFeatureFlagsValueChangedAnnouncement : FiberMsg
{
	/// <summary>
	/// One flag change. Its string Key attributes serialize members by name, so renaming a property
	/// is harmless but changing a key string breaks peers.
	/// </summary>
	[MessagePack.MessagePackObject]
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class ChangeDesc
	{
		[MessagePack.Key("Key")]
		public required string Key { get; set; }
		[MessagePack.Key("NewValue")]
		public required string NewValue { get; set; }
		[MessagePack.Key("EditDate")]
		public required DateTime EditDate { get; set; }
	}

	[MessagePack.Key("QuantumSpaceId")]
	public required long QuantumSpaceId { get; set; }
	[MessagePack.Key("Changes")]
	public required List<ChangeDesc> Changes { get; set; }
}
