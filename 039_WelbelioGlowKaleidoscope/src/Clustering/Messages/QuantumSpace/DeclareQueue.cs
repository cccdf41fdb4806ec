using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

[MessagePackObject(false)]
public class DeclareQueue
{
    [Key(0)] public string QueueName {get; set;}
    [Key(1)] public TimespanEx AutoDelete {get; set;}
    /// <summary>
    /// Written as a 32-bit integer, so the enum's numeric values must stay stable.
    /// </summary>
    [Key(2)] public Client.QueueTypes QueueType {get; set;}
}
