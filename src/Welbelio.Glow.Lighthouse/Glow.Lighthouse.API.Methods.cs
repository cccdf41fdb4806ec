using System;

namespace Welbelio.Glow.Lighthouse
{
	/// <summary>
	/// HTTP/3 Methods
	/// <para>as described in RFC 9110 and others</para>
	/// </summary>
	[Flags]
	public enum Methods2
	{
		/// <summary>
		/// NONE method
		/// </summary>
		NONE = 0,
		/// <summary>
		/// GET method
		/// </summary>
		GET,
		/// <summary>
		/// POST method
		/// </summary>
		POST,
		/// <summary>
		/// PUT method
		/// </summary>
		PUT,
		/// <summary>
		/// DELETE method
		/// </summary>
		DELETE,
		/// <summary>
		/// PATCH method
		/// </summary>
		PATCH,
		/// <summary>
		/// OPTIONS method
		/// </summary>
		OPTIONS,
		/// <summary>
		/// HEAD method
		/// </summary>
		HEAD,
		/// <summary>
		/// QUERY method
		/// </summary>
		QUERY,

		/// <summary>
		/// Numbered apart from the methods above: gRPC is 21, the push values run 51 to 53, and
		/// PUSH_CALL is 56.
		/// </summary>
		gRPC = 20 + 1,

		/// <summary>
		/// QUIC Push Methods
		/// </summary>
		PUSH_EVENT_CONNECT = 50 + 1,
		/// <summary>
		/// QUIC Push Methods
		/// </summary>
		PUSH_EVENT_DISCONNECT,
		/// <summary>
		/// QUIC Push Methods
		/// </summary>
		PUSH_EVENT_REGISTER,
		/// <summary>
		/// QUIC Push Methods
		/// </summary>
		PUSH_CALL = 55 + 1,
	}
}
