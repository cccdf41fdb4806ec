/*
 * Lists the four kinds an alert can have, stored in Alert.Type.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.GUI;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum AlertType
{
    Success,
    Error,
    Info,
    Warning
}
