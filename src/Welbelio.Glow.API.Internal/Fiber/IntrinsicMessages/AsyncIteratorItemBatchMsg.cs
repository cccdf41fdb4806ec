/*
 * Carries a batch of items from an async iterator in one message, each with string headers, a
 * payload type name and the payload bytes. The integer keys make both the batch and each item
 * serialize as MessagePack arrays.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AsyncIteratorItemBatchMsg : FiberMsg
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Item
    {
        [Key(0)] public Dictionary<string, string> Headers { get; set; }
        [Key(1)] public string PayloadType { get; set; }
        [Key(2)] public byte[] Payload { get; set; }
    }

    [Key(0)]
    public List<Item> Items { get; set; }
}
