using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;
using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.EntityViewers;

[Authorize]
[Route("/QuantumSpace/{QuantumSpace:long}/Dashboard/Entities/Prism/{EntityId}")]
public class PrismViewer : EntityViewerPageBase<PrismViewerViewModel>
{
    public static string BuildURI(long QuantumSpace, string EntityId)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Entities", "Prism", EntityId });

    /// <summary>
    /// The query keys are the names of the SelectedService and View properties of the base page;
    /// View is "logs" or "diagnostics".
    /// </summary>
    public static string BuildURI(long QuantumSpace, string EntityId, string SelectedService, string View)
        => BlazorHelpers.BuildUri(new object[] { "QuantumSpace", QuantumSpace, "Dashboard", "Entities", "Prism", EntityId }, ("SelectedService", SelectedService), ("View", View));

    [Inject] private ILogger<PrismViewer> _logger { get; set; } = null!;

    protected override ILogger logger => _logger;

    public override string EntityType => "Prism";

    protected override PrismViewerViewModel ConstructViewModel()
        => new PrismViewerViewModel(this, ConnectionManager, EntityId, QuantumSpace, handleReceivedLogLines);
}
