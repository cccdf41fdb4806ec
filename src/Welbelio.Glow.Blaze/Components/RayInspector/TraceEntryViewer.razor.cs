/*
 * Gives the entry viewer its Model parameter, a trace entry from the logs inspector view model,
 * and an SVG path string for an expand icon.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using MudBlazor;
using Welbelio.Glow.Base.Blaze.ViewModels.Components;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Components.RayInspector;

public partial class TraceEntryViewer
{
    private const string ExpandIcon = "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M16.59 8.59L12 13.17 7.41 8.59 6 10l6 6 6-6z\"/>";

    [Parameter] public RayLogsInspectorViewModel.TraceEntry Model { get; set; }
}
