/*
 * Backs an admin page that lists entity groups together with the entities and quantum spaces each
 * group contains. RefreshEntityGroups sends three system requests over Channel in order: entities,
 * then quantum spaces, then entity groups. The first two responses fill lookup dictionaries, so
 * each group's member ids can be resolved to the same shared view-model objects. btn_Delete_Click
 * asks for confirmation, deletes a group by name and then drops it from the local list.
 * EntityGroups_Filtered exposes that list through VFFilteredList.GetFiltered.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.List;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;




namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.EntityGroups;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MainViewModel : ViewModelBase
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EntityGroupMV
    {
        public EntityGroupDescriptor Descriptor { get; set; } = null!;

        /// <summary>
        /// The group named "*" is shown as "* [Default Group]". Only this display text changes;
        /// Descriptor.Name still holds "*".
        /// </summary>
        public string? Name => Descriptor?.Name == "*" ? "* [Default Group]" : Descriptor?.Name;
        public string? Description => Descriptor?.Description;

        /// <summary>
        /// These flags count only the members that were resolved during refresh, not the ids the
        /// server listed for the group.
        /// </summary>
        public bool HasEntities => Entities.Count > 0;
        public bool HasQuantumSpaces => QuantumSpaces.Count > 0;

        public List<EntityMV> Entities { get; set; } = [];
        public List<QuantumSpaceMV> QuantumSpaces { get; set; } = [];
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EntityMV
    {
        public Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.EntityDescriptor Descriptor { get; set; } = null!;
        public string? EntityId => Descriptor?.Id;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class QuantumSpaceMV
    {
        public Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo.qSpaceInfo Descriptor { get; set; } = null!;
        public string? Name => Descriptor?.Name;
    }

    public const string msgBoxTitle = "ENTITY GROUPS PANEL";

    public List<EntityGroupMV> EntityGroups_Filtered => EntityGroups.GetFiltered();

    public string? FilterText { get; private set; } = null;
    public VFFilteredList<EntityGroupMV> EntityGroups { get; } = [];

    /// <summary>
    /// Keyed by entity id. If the server returns a duplicate id, the lookup keeps the last
    /// descriptor, while Entities keeps both.
    /// </summary>
    public readonly DictionaryTS<string, EntityMV> EntityLookup = [];
    public List<EntityMV> Entities { get; } = [];
    public readonly DictionaryTS<long, QuantumSpaceMV> QuantumSpaceLookup = [];
    public List<QuantumSpaceMV> QuantumSpaces { get; } = [];

    public MainViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
    }

    public async Task RefreshEntityGroups()
    {
        // Everything is cleared before the first request. If a later request throws, the page is
        // left with only the stages that already completed.
        Entities.Clear();
        EntityLookup.Clear();
        EntityGroups.Clear();
        QuantumSpaces.Clear();
        QuantumSpaceLookup.Clear();

        // Only entities of type "Firefly" are requested, so group members of any other type are
        // not found in EntityLookup and are left out.
        var request = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Request()
        {
            EntityTypes = ["Firefly"]
        };

        var entitiesResp = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities.Response>(request);
        // A null or unsuccessful response throws instead of returning. The rest of the refresh
        // does not run, and the caller sees the exception.
        if (entitiesResp == null || !entitiesResp.IsSuccess)
            throw new Exception("No response received from server (for entities).");

        if (entitiesResp.Entities != null)
        {
            foreach (var e in entitiesResp.Entities)
            {
                EntityMV ent;
                // The same instance goes into both the lookup and the list, so every group that
                // refers to this id shares one object.
                EntityLookup[e.Id] = ent = new EntityMV() { Descriptor = e };
                Entities.Add(ent);
            }
        }

        var qspReq = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Request();

        var qspResp = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Response>(qspReq);
        if (qspResp == null || !qspResp.IsSuccess)
            throw new Exception("No response received from server (for qspaces).");

        if (qspResp.qSpaces != null)
        {
            foreach (var q in qspResp.qSpaces)
            {
                QuantumSpaceMV qsp;
                QuantumSpaceLookup[q.Id] = qsp = new QuantumSpaceMV() { Descriptor = q };
                QuantumSpaces.Add(qsp);
            }
        }

        // Groups are fetched last because their member ids are resolved against the two lookups
        // filled above.
        var request2 = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.List.Request();

        var response2 = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.List.Response>(request2);
        if (response2 == null || !response2.IsSuccess)
            throw new Exception("No response received from server.");

        if (response2.EntityGroups != null)
        {
            foreach (var egrp in response2.EntityGroups)
            {
                var egmv = new EntityGroupMV();
                egmv.Descriptor = egrp;

                if (egrp.Entities != null)
                {
                    foreach (var eid in egrp.Entities)
                    {
                        // Ids that are null or unknown are skipped silently. For example, with
                        // members ["a","b"] when only "a" was fetched, the group gets one entity
                        // and HasEntities is true.
                        if (eid != null && EntityLookup.TryGetValue(eid, out var entMV))
                            egmv.Entities.Add(entMV);
                    }
                }

                if (egrp.QuantumSpaces != null)
                {
                    foreach (var qspid in egrp.QuantumSpaces)
                    {
                        // Quantum space ids are long values, so there is no null check; ids that
                        // are not found are skipped the same way.
                        if (QuantumSpaceLookup.TryGetValue(qspid, out var qspMV))
                            egmv.QuantumSpaces.Add(qspMV);
                    }
                }

                EntityGroups.Add(egmv);
            }
        }
    }

    public async Task btn_Delete_Click(EntityGroupMV ctx)
    {
        // Once StartOperation returns, the finally block runs EndOperation on every path,
        // including the early returns below.
        await StartOperation(msgBoxTitle);

        try
        {
            try
            {
                if (ctx == null)
                {
                    await ShowOperationError("No group selected!");
                    return;
                }

                string message = "Are you sure you want to delete entity group '" + ctx.Name + "'?";
                // Declining the confirmation returns here, before any request is sent.
                bool confirmResult = await ShowOperationOkCancel(message, OperationIcons.Warning, CancelButton: "Cancel", OKButton: "Delete!", focusOk: true);
                if (!confirmResult) return;

                BusyOperationIcon = OperationIcons.Loading;

                // The request uses the raw descriptor name, such as "*", and not the decorated
                // display Name shown in the message above.
                var req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Delete.Request() { Name = ctx.Descriptor.Name! };

                var resp = await Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Delete.Response>(req);
                if (resp == null || !resp.IsSuccess)
                {
                    // When resp is null, the appended text is null, so only the first line of the
                    // message is shown.
                    await ShowOperationError("Could not delete entity group" + Environment.NewLine + resp?.Message?.WrapWithParenthesis());
                    return;
                }

                // Only the local list is updated. The lookups and the shared entity and quantum
                // space lists keep their entries until the next refresh.
                EntityGroups.Remove(ctx);

                await ShowOperationSuccess("Entity group deleted successfully!");
            }
            catch (Exception ___ex)
            {
                // Any exception is passed to DebugEx.Assert instead of being rethrown, so the
                // caller does not see it.
                DebugEx.Assert(___ex, "Unhandled exception");
            }
        }
        finally
        {
            await EndOperation();
        }
    }
}
