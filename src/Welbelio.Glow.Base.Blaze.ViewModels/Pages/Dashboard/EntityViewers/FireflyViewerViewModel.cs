/*
 * Viewer model for "Firefly" entities that also loads the service groups the entity belongs to.
 * Its refreshGroups runs inside the base LoadAsync alongside the tunnel setup, replacing the
 * contents of ServiceGroups, from which the filtered view and IsInServiceGroup are derived.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups;
using GetEntityGroups = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups.GetEntityGroups;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.EntityViewers;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class FireflyViewerViewModel : EntityViewerViewModelBase
{
    public FireflyViewerViewModel(IBusyPage BusyPage, IChannel Channel, string EntityId, long QuantumSpaceId, Func<List<string>, Task> AddLogLines) : base(BusyPage, Channel, EntityId, QuantumSpaceId, AddLogLines) 
    {
    }

    public override string EntityType => "Firefly";


    /// <summary>
    /// Recomputed through GetFiltered on each read.
    /// </summary>
    public List<ServiceGroupMV> ServiceGroups_Filtered => ServiceGroups.GetFiltered();
    public VFFilteredList<ServiceGroupMV> ServiceGroups { get; } = [];
    /// <summary>
    /// True when ServiceGroups holds at least one group.
    /// </summary>
    public bool IsInServiceGroup => ServiceGroups.Count > 0;

    /// <summary>
    /// Throws when there is no response or when the response reports failure, with the server's
    /// message, and the base LoadAsync catch shows it.
    /// </summary>
    protected override async Task refreshGroups()
    {
        var GetEntityGroupsRq = new GetEntityGroups.Request
        {
            EntityId = EntityId
        };
        var GetEntityGroupsRsp = await Channel.SendRequestAsync<GetEntityGroups.Response>(GetEntityGroupsRq);
        if (GetEntityGroupsRsp is null)
            throw new Exception("No response received from server.");

        if (!GetEntityGroupsRsp.IsSuccess)
            throw new Exception(GetEntityGroupsRsp.Message);

        // Cleared only after a successful response, so a failed refresh leaves the previous groups
        // in place.
        ServiceGroups.Clear();
        ServiceGroups.AddFromSource(GetEntityGroupsRsp.ServiceGroups?.Select(m => new ServiceGroupMV
        {
            Id = m.Id,
            Name = m.Name,
            Description = m.Description,
        }));
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceGroupMV
    {
        public long Id { get; set; }
        public string? Name { get; set; }
        public string? Description { get; set; }
    }
}
