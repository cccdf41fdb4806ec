/*
 * View model for a dashboard page that lists, creates, edits and deletes service groups by sending
 * requests over a channel. RefreshGroups loads entities of type "Firefly", then services, then
 * groups, one after another, and stops at the first missing or failed response. It also turns each
 * group's entity ids into names using the loaded entity list. Editing runs Setup_EditGroup and
 * then either btn_EditGroup_Save or Cancel_EditGroup; the setup builds its selection rows from
 * Entities and Services, so those lists must already be loaded. Create and delete change the local
 * group list directly, while a saved edit reloads everything.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using ServiceGroups = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ServiceGroups;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetEntities;
using GetServices = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetServices;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ServiceGroupsViewModel : ViewModelBase
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceGroupMV
    {
        /// <summary>
        /// Comes from the list response, or is built locally after a create; Name and Description
        /// return null while it is unset.
        /// </summary>
        public ServiceGroups.List.ServiceGroupDescriptor Descriptor;
        public string Name => Descriptor?.Name;
        public string Description => Descriptor?.Description;
        /// <summary>
        /// Each entry pairs a group's entity id with a name looked up in the outer Entities list,
        /// or "unknown" when no match is found.
        /// </summary>
        public List<EntityInfo> Entities { get; } = [];
        /// <summary>
        /// Service names as the server sent them; Setup_EditGroup matches them against
        /// ServiceMV.Name ignoring case.
        /// </summary>
        public List<string> Services { get; } = [];
        public bool HasEntities => Entities.Count > 0;
        public bool HasServices => Services.Count > 0;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public class EntityInfo
        {
            public string Id { get; set; }
            public string Name { get; set; }
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class EntityMV
    {
        public GetEntities.EntityDescriptor Descriptor;
        public string ID => Descriptor?.Id;
        /// <summary>
        /// Name falls back to "unknown" when the descriptor or its name is null, while ID stays
        /// null.
        /// </summary>
        public string Name => Descriptor?.Name ?? "unknown";
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceMV
    {
        public GetServices.ServiceDescriptor Descriptor;
        public string Name => Descriptor?.Name;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AddRemoveEntityMV
    {
        public EntityMV Source;
        /// <summary>
        /// WasSelected records whether the item was assigned when Setup_EditGroup ran; IsSelected
        /// is the toggled state, and only IsSelected is sent on save.
        /// </summary>
        public bool WasSelected;
        public bool IsSelected { get; set; }
        public string ID => Source?.ID;
        public string Name => Source?.Name ?? "unknown";
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AddRemoveServiceMV
    {
        /// <summary>
        /// Its Name is the value sent as an assigned service when the edit is saved.
        /// </summary>
        public ServiceGroupsViewModel.ServiceMV Source;
        public bool WasSelected;
        public bool IsSelected { get; set; }
        public string Name => Source?.Name ?? "unknown";
    }

    public VFFilteredList<ServiceGroupMV> ServiceGroups { get; } = [];
    /// <summary>
    /// Read through GetFiltered on every access, so which groups it holds depends on the predicate
    /// set in the constructor and the current FilterText.
    /// </summary>
    public List<ServiceGroupMV> ServiceGroups_Filtered => ServiceGroups.GetFiltered();

    public List<EntityMV> Entities { get; } = [];
    public List<ServiceMV> Services { get; } = [];
    public ServiceGroupMV EditingGroup { get; set; }

    public List<AddRemoveEntityMV> AddRemoveEntitySelection { get; } = [];
    public List<AddRemoveServiceMV> AddRemoveServiceSelection { get; } = [];
    /// <summary>
    /// Changed only through ReApplyFilter(string), which then reapplies the filter.
    /// </summary>
    public string FilterText { get; private set; }

    #region Constructors
    public ServiceGroupsViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
        // A null group always passes, and a blank filter passes every group. Once the filter has
        // text, a group with a null Name is dropped and the others must contain the text. Example:
        // filter "  " keeps all groups, while filter "ab" drops a group whose Name is null.
        ServiceGroups.Filter = _entity =>
        {
            if (_entity == null)
                return true;

            string _filterText = FilterText;
            if (string.IsNullOrWhiteSpace(_filterText))
                return true;

            if (_entity.Name is not string _entityName)
                return false;

            return _entityName.ContainsInvariant(_filterText);
        };
    }
    #endregion
    #region Methods
    public void ReApplyFilter()
    {
        ServiceGroups.ReApplyFilter();
    }
    public void ReApplyFilter(string text)
    {
        // Stored before reapplying because the predicate reads FilterText each time it runs.
        FilterText = text;
        ReApplyFilter();
    }

    public async Task RefreshGroups()
    {
        // All three lists are emptied up front, so a failure at a later step leaves the earlier
        // lists filled and the later ones empty. For example, a failed services request leaves
        // Entities loaded and ServiceGroups empty.
        ServiceGroups.Clear();
        Entities.Clear();
        Services.Clear();

        GetEntities.Response _getEntities_rsp = await Channel.SendRequestAsync<GetEntities.Response>(new GetEntities.Request { EntityTypes = ["Firefly"] });
        if (_getEntities_rsp == null)
        {
            await ShowOperationError("No response received from server");
            return;
        }
        if (!_getEntities_rsp.IsSuccess)
        {
            // The server message goes on a second line through WrapWithParenthesis; when Message
            // is null, the concatenation just adds nothing after the newline.
            await ShowOperationError("Operation failed." + System.Environment.NewLine + _getEntities_rsp.Message?.WrapWithParenthesis());
            return;
        }
        Entities.AddFromSource(_getEntities_rsp.Entities?.Select(m => new EntityMV { Descriptor = m }));

        GetServices.Response _getServices_rsp = await Channel.SendRequestAsync<GetServices.Response>(new GetServices.Request() { });
        if (_getServices_rsp == null)
        {
            await ShowOperationError("No response received from server");
            return;
        }
        if (!_getServices_rsp.IsSuccess)
        {
            await ShowOperationError("Operation failed." + System.Environment.NewLine + _getServices_rsp.Message?.WrapWithParenthesis());
            return;
        }
        Services.AddFromSource(_getServices_rsp.Services?.Select(m => new ServiceMV { Descriptor = m }));

        // Groups are requested last because resolving their entity names below searches the
        // Entities list filled above.
        ServiceGroups.List.Response _listGroups_rsp = await Channel.SendRequestAsync<ServiceGroups.List.Response>(new ServiceGroups.List.Request());
        if (_listGroups_rsp == null)
        {
            await ShowOperationError("No response received from server");
            return;
        }
        if (!_listGroups_rsp.IsSuccess)
        {
            await ShowOperationError("Operation failed." + System.Environment.NewLine + _listGroups_rsp.Message?.WrapWithParenthesis());
            return;
        }
        ServiceGroups.AddFromSource(_listGroups_rsp.ServiceGroups?.Select(
            m =>
            {
                ServiceGroupMV _groupMv = new ServiceGroupMV
                {
                    Descriptor = m,
                };

                if (m.Entities is not null)
                {
                    // Each id is found by a linear search with FirstOrDefault, so a duplicate id
                    // in Entities resolves to its first match. An id such as "e7" that is missing
                    // from the list gets the name "unknown".
                    _groupMv.Entities.AddFromSource(
                        m.Entities.Select(
                            eId => new ServiceGroupMV.EntityInfo
                            {
                                Id = eId,
                                Name = Entities.FirstOrDefault(e => e.ID == eId)?.Descriptor?.Name ?? "unknown",
                            }
                        )
                    );
                }
                if (m.Services is not null)
                {
                    _groupMv.Services.AddFromSource(m.Services);
                }

                return _groupMv;
            }
        ));
    }

    public async Task btn_CreateNew_Click(string groupName, string description)
    {
        // Validation runs after StartOperation, so an invalid name is reported inside the busy
        // operation, and the finally block still ends it.
        await StartOperation("CREATE NEW GROUP");
        try
        {
            // validate
            if (string.IsNullOrWhiteSpace(groupName))
            {
                await ShowOperationError("Invalid group name");
                return;
            }

            // The loading icon is shown only once the name has passed validation.
            BusyOperationIcon = OperationIcons.Loading;

            ServiceGroups.Create.Response _rsp = await Channel.SendRequestAsync<ServiceGroups.Create.Response>(
                new ServiceGroups.Create.Request
                {
                    Name = groupName,
                    Description = description,
                }
            );

            if (_rsp == null)
            {
                await ShowOperationError("No response received from server");
                return;
            }
            if (!_rsp.IsSuccess)
            {
                await ShowOperationError("Operation failed." + System.Environment.NewLine + _rsp.Message?.WrapWithParenthesis());
                return;
            }

            // The new group is added locally with the server's id and no entities or services,
            // with no reload from the server.
            ServiceGroups.Add(new ServiceGroupMV()
            {
                Descriptor = new()
                {
                    Id = _rsp.GroupId,
                    Name = groupName,
                    Description = description,
                },
            });

            await ShowOperationSuccess("New group created successfully!");
        }
        catch (Exception _e)
        {
            // Any exception is handed to DebugEx.Assert instead of being rethrown, and the finally
            // block still ends the operation.
            DebugEx.Assert(_e, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }

    public void Setup_EditGroup(ServiceGroupMV ctx)
    {
        // A null context returns without changing EditingGroup or the selection lists.
        if (ctx is null)
        {
            return;
        }

        EditingGroup = ctx;

        AddRemoveEntitySelection.Clear();
        foreach (EntityMV _entity in Entities)
        {
            // Entities are matched by exact id; the comparison with true turns a null result into
            // false.
            bool _wasAssigned = EditingGroup.Entities?.Any(x => x.Id == _entity.ID) == true;
            AddRemoveEntityMV _entry = new AddRemoveEntityMV()
            {
                Source = _entity,
                WasSelected = _wasAssigned,
                IsSelected = _wasAssigned,
            };
            AddRemoveEntitySelection.Add(_entry);
        }

        AddRemoveServiceSelection.Clear();
        foreach (ServiceMV _service in Services)
        {
            // Services are matched by name ignoring case, so a group holding "API" marks a service
            // named "Api" as selected.
            bool _wasAssigned = EditingGroup.Services?.Any(x => string.Equals(x, _service.Name, StringComparison.OrdinalIgnoreCase)) == true;
            AddRemoveServiceMV _entry = new AddRemoveServiceMV()
            {
                Source = _service,
                WasSelected = _wasAssigned,
                IsSelected = _wasAssigned,
            };
            AddRemoveServiceSelection.Add(_entry);
        }
    }

    /// <summary>
    /// Clears the edit state locally; no request is sent.
    /// </summary>
    public void Cancel_EditGroup()
    {
        EditingGroup = null;
        AddRemoveEntitySelection.Clear();
        AddRemoveServiceSelection.Clear();
    }

    public async Task btn_EditGroup_Save(System.Action onSuccessCB)
    {
        await StartOperation("EDIT GROUP", "Applying changes ...");
        try
        {
            // Uses the EditingGroup set by Setup_EditGroup. The request carries the full set of
            // selected ids and names rather than changes against WasSelected, and it resends the
            // current description without a name.
            ServiceGroups.Edit.Response _rsp = await Channel.SendRequestAsync<ServiceGroups.Edit.Response>(
                new ServiceGroups.Edit.Request
                {
                    Id = EditingGroup.Descriptor.Id,
                    Description = EditingGroup.Descriptor.Description,

                    AssignedEntities = AddRemoveEntitySelection.Where(e => e.IsSelected).Select(e => e.ID).ToList(),
                    AssignedServices = AddRemoveServiceSelection.Where(e => e.IsSelected).Select(e => e.Name).ToList(),
                }
            );

            if (_rsp == null)
            {
                await ShowOperationError("No response received from server");
                return;
            }
            if (!_rsp.IsSuccess)
            {
                await ShowOperationError("Operation failed." + System.Environment.NewLine + _rsp.Message?.WrapWithParenthesis());
                return;
            }

            // After the success message, the callback runs, the edit state is cleared, and
            // RefreshGroups reloads all lists while the busy operation is still open.
            await ShowOperationSuccess("Changes applied successfully!");
            onSuccessCB?.Invoke();
            EditingGroup = null;
            AddRemoveEntitySelection.Clear();
            AddRemoveServiceSelection.Clear();
            await RefreshGroups();
        }
        catch (Exception _e)
        {
            DebugEx.Assert(_e, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }

    public async Task bnt_DeleteGroup(ServiceGroupMV ctx)
    {
        await StartOperation("DELETE GROUP");
        try
        {
            // This null check runs after StartOperation, so even this early return passes through
            // the finally block that ends the operation.
            if (ctx is null)
            {
                return;
            }

            // Choosing cancel returns before any request is sent.
            if (!await ShowOperationOkCancel($"Are you sure you wish to delete service group '{ctx.Name}'", OperationIcons.Warning))
            {
                return;
            }

            ServiceGroups.Delete.Response _rsp = await Channel.SendRequestAsync<ServiceGroups.Delete.Response>(
                new ServiceGroups.Delete.Request
                {
                    Id = ctx.Descriptor.Id,
                }
            );

            if (_rsp == null)
            {
                await ShowOperationError("No response received from server");
                return;
            }
            if (!_rsp.IsSuccess)
            {
                await ShowOperationError("Operation failed." + System.Environment.NewLine + _rsp.Message?.WrapWithParenthesis());
                return;
            }

            // The group is removed locally only after the server confirms; the success text still
            // reads the name from the removed object.
            ServiceGroups.Remove(ctx);
            await ShowOperationSuccess($"Service group '{ctx.Name}' was deleted successfully!");
        }
        catch (Exception _e)
        {
            DebugEx.Assert(_e, "Unhandled exception");
        }
        finally
        {
            await EndOperation();
        }
    }
    #endregion
}
