/*
 * MessagePack request to declare a named queue together with its auto-delete timespan.
 */
using MessagePack;
using Welbelio.Glow.Kaleidoscope.Client;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;


[MessagePackObject]
public sealed partial class DeclareQueue : SafeType
{
    [Key(0)]
    public string QueueName { get; set; }
    [Key(1)]
    public TimespanEx AutoDelete { get; set; }
}
