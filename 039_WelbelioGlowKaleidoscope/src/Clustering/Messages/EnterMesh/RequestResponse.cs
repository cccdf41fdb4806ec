using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.EnterMesh;

[MessagePackObject(false)]
public class Request
{
    [Key(0)] public KaleidoscopeUID NodeId { get; set; }
    [Key(1)] public string EntityId { get; set; }
}

[MessagePackObject(false)]
public class Response
{
    [Key(0)] public bool IsSuccess { get; set; }
    /// <summary>
    /// Key 1 is unused: slot 1 is written as nil and skipped on read.
    /// </summary>
    [Key(2)] public KaleidoscopeUID NodeId { get; set; }
    [Key(3)] public string EntityId { get; set; }
}
