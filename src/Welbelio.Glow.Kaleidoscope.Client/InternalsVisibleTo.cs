// The broker (Welbelio.Glow.Kaleidoscope) keeps its per-delivery bookkeeping in QueueMsg's internal
// service fields (_ArrivalTimestamp, _PreferredConsumer, _IsAcked, _TransmittedAt, _Consumer).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Welbelio.Glow.Kaleidoscope")]
