/*
 * Request and response for a pause or continue action on the bucket given by BucketId. The
 * response reports its outcome through IsSuccess, IsPermissionDenied and an optional Message, each
 * encoded as a named MessagePack map entry.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PauseContinue
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public long BucketId { get; set; }
        public bool Continue { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        public string? Message { get; set; }
    }
}
