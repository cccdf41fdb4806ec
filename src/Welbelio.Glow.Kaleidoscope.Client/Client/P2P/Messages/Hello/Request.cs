/*
 * Hello request read from a new peer connection, serialized by MessagePack under string keys. The
 * listener reads it during negotiation and uses TargetClientId to choose which local mesh gets the
 * connection.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;


namespace Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello
{
	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class Request : ApiMessage
	{
		[Key("Version")]                public string					Version { get; set; }
		[Key("ClientId")]               public ClientUID				ClientId { get; set; }
		[Key("TargetClientId")]         public ClientUID				TargetClientId { get; set; }
		/// <summary>
		/// StringInterningFormatter interns each deserialized string, so repeated entity ids,
		/// entity types and service names share one instance.
		/// </summary>
		[Key("EntityId")]               [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
		                                public string					EntityId { get; set; }
		[Key("EntityType")]             [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
		                                public string					EntityType { get; set; }
		[Key("QuantumSpaceFence")]      public long						QuantumSpaceFence { get; set; }
		[Key("ServiceName")]			[MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
										public string					ServiceName { get; set; }


		/// <summary>
		/// The signature and its Unix timestamp travel as two separate fields; nothing in this
		/// class checks them.
		/// </summary>
		[Key("Signature")]              public byte[]					Signature { get; set; }
		[Key("SignatureUnixTimestamp")] public long						SignatureUnixTimestamp { get; set; }

		public Request()
		{

		}

	}
}
