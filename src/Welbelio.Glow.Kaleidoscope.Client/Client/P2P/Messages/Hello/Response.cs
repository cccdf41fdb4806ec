/*
 * Hello reply under string keys like the request, carrying a success flag and message along with
 * the responder's ClientId and a timestamped signature.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;


namespace Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello
{
	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class Response : ApiMessage
	{
		[Key("Version")]                public string					Version { get; set; }
		[Key("IsSuccess")]              public bool						IsSuccess { get; set; }
		[Key("Message")]                public string					Message { get; set; }

		[Key("ClientId")]               public ClientUID				ClientId { get; set; }
		[Key("Signature")]              public byte[]					Signature { get; set; }
		[Key("SignatureUnixTimestamp")]	public long						SignatureUnixTimestamp { get; set; }

		public Response()
		{

		}

	}
}
