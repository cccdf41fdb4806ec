using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.EntityViewers;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Entities/Kaleidoscope/{EntityId}")]
public class KaleidoscopeViewer : EntityViewerPageBase<KaleidoscopeViewerViewModel>
{
    public static string BuildURI(long QuantumSpace, string EntityId)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Entities", "Kaleidoscope", EntityId });

    /// <summary>
    /// The query keys are the names of the SelectedService and View properties of the base page;
    /// View is "logs" or "diagnostics".
    /// </summary>
    public static string BuildURI(long QuantumSpace, string EntityId, string SelectedService, string View)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Entities", "Kaleidoscope", EntityId }, ("SelectedService", SelectedService), ("View", View));

    [Inject] private ILogger<KaleidoscopeViewer> _logger { get; set; } = null!;

    protected override ILogger logger => _logger;

    public override string EntityType => "Kaleidoscope";

    protected override KaleidoscopeViewerViewModel ConstructViewModel()
        => new KaleidoscopeViewerViewModel(this, ConnectionManager, EntityId, QuantumSpace, handleReceivedLogLines);
}
