/*
 * Two send priorities; HighPriority has the lower numeric value, 0.
 */
using System.ComponentModel;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum MessagePriority { HighPriority = 0, NormalPriority = 1 }
}
