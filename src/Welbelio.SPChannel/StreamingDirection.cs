/*
 * Direction a stream channel carries data; InOut is the default value 0.
 */
using System.ComponentModel;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum StreamingDirection
    {
        InOut = 0,
        In = 1,
        Out = 2
    };
}
