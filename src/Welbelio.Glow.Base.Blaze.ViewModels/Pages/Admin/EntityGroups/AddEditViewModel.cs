/*
 * Drives an admin page that creates or edits an entity group. The constructor treats a missing
 * group id as create mode. Load must run before saving: it fills the entity and quantum space
 * lists (plus lookups keyed by id) from server requests, and in edit mode copies the group's name,
 * description and assignments onto them. The page toggles IsAssigned on the items, and
 * btn_Save_Click builds a create or edit request from the assigned ones. That save step runs
 * between StartOperation and EndOperation and reports the outcome to the user.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement;
using GetEntities = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Entities.GetEntities;
using GetInfo = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.GetInfo;
using Create = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Create;
using Edit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.Edit;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.EntityGroups;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class AddEditViewModel : ViewModelBase
{
    public bool IsNew { get; init; }
    public string? GroupName { get; set; }
    public string? GroupDescription { get; set; }

    /// <summary>
    /// Holds -1 in create mode and the group's id in edit mode. It is set only by the constructor.
    /// </summary>
    public readonly long editing_Id = -1;

    public List<EntityMV> Entities { get; } = [];
    /// <summary>
    /// Maps each entity's descriptor Id to the same object stored in Entities. If two descriptors
    /// share an Id, the list keeps both but the lookup keeps only the later one.
    /// </summary>
    public readonly DictionaryTS<string, EntityMV> EntityLookup = [];

    public List<QuantumSpaceMV> QuantumSpaces { get; } = [];
    public readonly DictionaryTS<long, QuantumSpaceMV> QuantumSpaceLookup = [];

    public AddEditViewModel(IBusyPage BusyPage, IChannel Channel, long? groupId)
        : base(BusyPage, Channel)
    {
        IsNew = !groupId.HasValue;
        // A null groupId becomes -1, which matches the field's default.
        editing_Id = groupId.GetValueOrDefault(-1);
    }
    public async Task Load()
    {
        // Clearing first means a repeated Load replaces the items rather than appending
        // duplicates.
        this.Entities.Clear();
        this.EntityLookup.Clear();
        this.QuantumSpaces.Clear();
        this.QuantumSpaceLookup.Clear();

        // load entities
        {
            // Only entities of type "Firefly" are requested, so only those can be assigned on this
            // page.
            var req = new GetEntities.Request() { EntityTypes = ["Firefly"] };
            var res = await this.Channel.SendSystemRequestAsync<GetEntities.Response>(req);

            // A null response and a response with IsSuccess false both throw. Load does not catch
            // this, so the exception reaches the caller.
            if (res is not { IsSuccess: true })
                throw new Exception("No response received from server (for entities).");

            // A null entity list from the server just leaves Entities empty.
            if (res.Entities is not null)
                foreach (var item in res.Entities)
                {

                    var mv = new EntityMV
                    {
                        Descriptor = item
                    };

                    this.EntityLookup[item.Id] = mv;
                    this.Entities.Add(mv);
                }
        }

        // load qspaces
        {
            var req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Request();
            var res = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpaceManagement.List.Response>(req);

            if (res is not { IsSuccess: true })
                throw new Exception("No response received from server (for qspaces).");

            if (res.qSpaces is not null)
                foreach (var item in res.qSpaces)
                {

                    var mv = new QuantumSpaceMV
                    {
                        Descriptor = item
                    };

                    this.QuantumSpaceLookup[item.Id] = mv;
                    this.QuantumSpaces.Add(mv);
                }
        }

        // Assignments are applied after both lists are loaded, so every item can be marked.
        if(!IsNew)
        {
            // fetch full list just to get 'this' entry

            var req = new Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.List.Request();
            var res = await this.Channel.SendSystemRequestAsync<Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.EntityGroups.List.Response>(req);

            if (res is not { IsSuccess: true })
                throw new Exception("No response received from server.");

            // The group is found by matching editing_Id in the full group list. If the list is
            // null or has no match, Load throws "Group not found!".
            var thisGroup = res.EntityGroups?.FirstOrDefault(g => g.Id == this.editing_Id) ?? throw new Exception("Group not found!");

            this.GroupName = thisGroup.Name;
            this.GroupDescription = thisGroup.Description;

            foreach (var item in Entities)
            {
                // Each item is set explicitly to true or false, so flags from an earlier load are
                // overwritten.
                item.IsAssigned = thisGroup.Entities.Contains(item.EntityId);
            }
            foreach (var item in QuantumSpaces)
            {
                item.IsAssigned = thisGroup.QuantumSpaces.Contains(item.Id);
            }
        }
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class EntityMV
    {
        public GetEntities.EntityDescriptor Descriptor { get; set; }

        public string? EntityId => Descriptor?.Id;
        public bool IsNotEphemeral => !Descriptor.Flags.HasFlag(GetEntities.EntityDescriptor.eFlags.IsEphemeral);
        public bool IsAssigned { get; set; }
    }
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public sealed class QuantumSpaceMV
    {
        public GetInfo.qSpaceInfo Descriptor { get; set; }

        /// <summary>
        /// Returns 0 when Descriptor is null.
        /// </summary>
        public long Id => Descriptor?.Id ?? 0;
        public string? Name => Descriptor?.Name;

        public bool IsAssigned { get; set; }
    }
	public async Task<bool> btn_Save_Click()
	{
        bool success = false;

		try
        {
            await StartOperation(this.IsNew ? "ADDING GROUP" : "SAVING GROUP");
            
			// This check sits inside the try, so a blank or whitespace name is shown as an error
			// and the method returns false.
			if (string.IsNullOrWhiteSpace(this.GroupName))
				throw new Exception("Invalid name");

            if (this.IsNew)
            {
                // Create sends the assigned entity ids with null or blank ids dropped. Quantum
                // spaces are sent by name, trimmed and lower-cased; for example, " Alpha " becomes
                // "alpha".
                var req = new Create.Request()
                {
                    Name = this.GroupName,
                    Description = this.GroupDescription,

                    AssignedEntities = this.Entities.Where(e => e.IsAssigned).Select(e => e.EntityId).WhereNotNullOrWhitespace().ToList(),
                    AssignedQuantumSpaces = this.QuantumSpaces.Where(e => e.IsAssigned).Select(e => e.Name?.Trim()?.ToLower()).WhereNotNullOrWhitespace()!.ToList(),
                };

                // The request waits up to 30 seconds. A failure message from the server is
                // appended in parentheses on a new line.
                var res = await this.Channel.SendSystemRequestAsync<Create.Response>(req, TimespanEx.FromSeconds(30));
                
                if (res is not { IsSuccess: true })
                    throw new Exception("Could not add entity group" + Environment.NewLine + res?.Message?.WrapWithParenthesis());

                await ShowOperationSuccess("Entity group has been added successfully!");
            }
            else
            {
                // Edit sends the group id, description and assignments, and it identifies quantum
                // spaces by Id rather than by name.
                var req = new Edit.Request()
                {
                    Id = this.editing_Id,
                    Description = this.GroupDescription,

                    AssignedEntities = this.Entities.Where(e => e.IsAssigned).Select(e => e.EntityId).WhereNotNullOrWhitespace().ToList(),
                    AssignedQuantumSpaces = this.QuantumSpaces.Where(e => e.IsAssigned).Select(e => e.Id).ToList(),
                };

                var res = await this.Channel.SendSystemRequestAsync<Edit.Response>(req, TimespanEx.FromSeconds(30));

                if (res is not { IsSuccess: true })
                    throw new Exception("Could not update entity group" + Environment.NewLine + res?.Message?.WrapWithParenthesis());

                await ShowOperationSuccess("Entity group has been updated successfully!");
            }

            success = true;
        }
        catch (Exception ex)
        {
            // Any exception thrown in the try, including the validation error, is shown to the
            // user as its message.
            await ShowOperationError(ex.Message);
            success = false;
        }
        finally
        {
            // EndOperation runs on both the success path and the failure path, so the operation
            // started above always ends.
            await EndOperation();
        }

        // Returns true only when the server confirmed the create or edit.
        return success;
    }

}
