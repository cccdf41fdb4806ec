using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

[MessagePackObject()]
[HideApiDocumentation()]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class OperationInfoPacked
{
    [Key("ID")] public   string    ID                  { get; set; }
    [Key("ParentOperationID")] public   string    ParentOperationID   { get; set; }
    [Key("OperationCompleted")] public   bool      OperationCompleted  { get; set; }
}

[MessagePackObject()]
[HideApiDocumentation()]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class CachedIdempotencyPayload
{
    [Key("status-code")] public HttpStatusCode  StatusCode  { get; set; }
    [Key("content-type")] public string         ContentType { get; set; }
    [Key("body")] public byte[]                 Data        { get; set; }
}
