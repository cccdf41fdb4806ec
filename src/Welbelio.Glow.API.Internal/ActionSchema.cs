/*
 * Holds a list of action name strings and nothing else.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal;

[EditorBrowsable(EditorBrowsableState.Never)]
public class ActionSchema
{
    public List<string> Actions { get; set; }
}
