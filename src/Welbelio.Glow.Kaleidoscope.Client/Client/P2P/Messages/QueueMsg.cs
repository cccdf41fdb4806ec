/*
 * Queue message routed between peers, with two encodings: MessagePack through integer keys, and a
 * hand-written binary layout through Pack and UnPack. UnPack must read fields in exactly the order
 * Pack writes them. Reset clears every field so one instance can be reused.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MessagePack;
using Welbelio;
using Welbelio.SPChannel;




namespace Welbelio.Glow.Kaleidoscope.Client.P2P.Messages
{
	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class QueueMsg : ApiMessage, Welbelio.SPChannel.IFastMessage, Welbelio.SPChannel.IResetableMessage
	{
		/// <summary>
		/// Flags fits in one byte on the wire; IsCancellable is bit 0.
		/// </summary>
		[Flags][EditorBrowsable(EditorBrowsableState.Never)]
		public enum QueueMsgFlags : byte
		{
			None = 0,
			IsCancellable = 1 << 0,
		}

		[Key(0)] public uint P2PRoutingKeyCode { get; set; }
		[Key(1)] public uint ReplyToProducerComponentId { get; set; }


		[Key(2)] public ulong CorrelationId { get; set; }
		[Key(3)] public QueueMsgFlags Flags { get; set; } = QueueMsgFlags.None;

		[Key(4)] public uint MsgType { get; set; }
		[Key(5)] public byte Serializer { get; set; }
		[Key(6)] public byte[] Payload { get; set; }





		public void Reset()
		{
			P2PRoutingKeyCode = 0;
			CorrelationId = 0;
			ReplyToProducerComponentId = 0;
			Flags = QueueMsgFlags.None;
			MsgType = 0;
			Payload = null;
			Serializer = 0;
		}

		[IgnoreMember]
		int IFastMessage.Length => 26 + (Payload?.Length ?? 0);
		public void Pack(ref int offset, Span<byte> stream)
		{
			stream.WriteUInt32(ref offset, P2PRoutingKeyCode);
			stream.WriteUInt32(ref offset, ReplyToProducerComponentId);
			stream.WriteUInt64(ref offset, CorrelationId);
			stream.WriteByte(ref offset, (byte)Flags);
			stream.WriteUInt32(ref offset, MsgType);
			stream.WriteByte(ref offset, Serializer);
			stream.WriteBuffer(ref offset, Payload);
		}
		public void UnPack(ref int offset, ReadOnlySpan<byte> stream)
		{
			P2PRoutingKeyCode = stream.ReadUInt32(ref offset);
			ReplyToProducerComponentId = stream.ReadUInt32(ref offset);
			CorrelationId = stream.ReadUInt64(ref offset);
			Flags = (QueueMsgFlags)stream.ReadByte(ref offset);
			MsgType = stream.ReadUInt32(ref offset);
			Serializer = stream.ReadByte(ref offset);
			// Payload is read last, so it must stay the last field Pack writes.
			Payload = stream.ReadBuffer(ref offset, stream.Length, false);
		}

	}
}
