/*
 * Viewer model for "Prism" entities; it only supplies the type name that the base class sends when
 * opening the tunnel.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class PrismViewerViewModel : EntityViewerViewModelBase
{
    public PrismViewerViewModel(IBusyPage BusyPage, IChannel Channel, string EntityId, long QuantumSpaceId, Func<List<string>, Task> AddLogLines) : base(BusyPage, Channel, EntityId, QuantumSpaceId, AddLogLines)
    {
    }

    public override string EntityType => "Prism";
}
