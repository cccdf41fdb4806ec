/*
 * Immutable description of one console operation. ConsoleWriter's writer acts on the first field
 * set among RefreshContext, Renderable and Text, and IsInline decides whether a newline follows
 * the text.
 */
using System.ComponentModel;
using Spectre.Console;
using Spectre.Console.Rendering;

namespace Welbelio.ConsoleLogger;

[EditorBrowsable(EditorBrowsableState.Never)]
public readonly struct WriteRequest
{
    public IRenderable? Renderable { get; init; }
    public string? Text { get; init; }
    public Style? Style { get; init; }
    public bool IsInline { get; init; }
    public StatusContext? RefreshContext { get; init; }
}
