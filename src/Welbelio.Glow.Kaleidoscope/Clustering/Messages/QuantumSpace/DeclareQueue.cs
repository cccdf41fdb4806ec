/*
 * Adds a queue type to a MessagePack message.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

public partial class DeclareQueue
{
    /// <summary>
    /// Key 2 fixes where the queue type sits in the serialized message.
    /// </summary>
    [Key(2)] public Client.QueueTypes QueueType {get; set;}
}
