/*
 * Marks a cancelled remote operation as its own PhotonRemoteException subtype; both constructors
 * pass their arguments unchanged to the base class.
 */
using System;
using System.Net;

namespace Welbelio.Glow.SDK;

[Serializable]
[SafeType]
public class PhotonRemoteOperationCancelledException : PhotonRemoteException
{
	public PhotonRemoteOperationCancelledException(string EntityId, string EntityType, string Message, PhotonException InnerException) : base(EntityId, EntityType, Message, InnerException)
	{ }
	/// <summary>
	/// Same as the other constructor, plus an HTTP status code for the base.
	/// </summary>
	public PhotonRemoteOperationCancelledException(string EntityId, string EntityType, HttpStatusCode statusCode, string Message, PhotonException InnerException) : base(EntityId, EntityType, statusCode, Message, InnerException)
	{ }
}
