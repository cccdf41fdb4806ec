/*
 * Base message types: ApiMessage is an abstract root that only subclasses can construct, and
 * GenericResponse is a MessagePack success flag plus message whose IsSuccess starts false.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio;


namespace Welbelio.Glow.Kaleidoscope.Client.P2P.Messages
{
	[SafeType]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class ApiMessage
	{
		protected ApiMessage()
		{ }
	}


	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class GenericResponse : SafeType
	{
		[Key(0)] public bool IsSuccess { get; set; } = false;
		[Key(1)] public string Message { get; set; }

		public GenericResponse()
        { }
	}
}
