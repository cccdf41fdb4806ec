/*
 * Result of a queued message, encoded either by MessagePack with integer keys or by the binary
 * Pack/UnPack pair, whose field orders must match. It carries CorrelationId and
 * ReplyToProducerComponentId and adds a DeliveryId and a status byte.
 */
using System;
using System.ComponentModel;
using MessagePack;




namespace Welbelio.Glow.Kaleidoscope.Client.P2P.Messages
{
	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class QueueMsgResult : ApiMessage, Welbelio.SPChannel.IFastMessage, Welbelio.SPChannel.IResetableMessage
	{
		[Key(0)] public uint DeliveryId { get; set; }
		[Key(1)] public byte StatusCode { get; set; }
		[Key(2)] public uint ReplyToProducerComponentId { get; set; }
		[Key(3)] public ulong CorrelationId { get; set; }

		[Key(4)] public uint MsgType { get; set; }
		[Key(5)] public byte Serializer { get; set; }
		[Key(6)] public byte[] Payload { get; set; }




		public void Reset()
		{
			DeliveryId = 0;
			StatusCode = 0;
			ReplyToProducerComponentId = 0;
			CorrelationId = 0;
			MsgType = 0;
			Serializer = 0;
			Payload = null;
		}

		[MessagePack.IgnoreMember]
		int Welbelio.SPChannel.IFastMessage.Length => 26 + (Payload?.Length ?? 0);
		public void Pack(ref int offset, Span<byte> stream)
		{
			stream.WriteUInt32(ref offset,	DeliveryId);
			stream.WriteByte(ref offset,	StatusCode);
			stream.WriteUInt32(ref offset,	ReplyToProducerComponentId);
			stream.WriteUInt64(ref offset,  CorrelationId);
			stream.WriteUInt32(ref offset,	MsgType);
			stream.WriteByte(ref offset,	Serializer);
			stream.WriteBuffer(ref offset,	Payload);
		}
		public void UnPack(ref int offset, ReadOnlySpan<byte> stream)
		{
			DeliveryId = stream.ReadUInt32(ref offset);
			StatusCode = stream.ReadByte(ref offset);
			ReplyToProducerComponentId = stream.ReadUInt32(ref offset);
			CorrelationId = stream.ReadUInt64(ref offset);
			MsgType = stream.ReadUInt32(ref offset);
			Serializer = stream.ReadByte(ref offset);
			Payload = stream.ReadBuffer(ref offset, stream.Length, false);
		}
	}
}
