/*
 * Loads the feature-flag descriptors for one service over the channel and lets the UI view and
 * edit them. Each descriptor is wrapped in an AppFeatureFlagMV that keeps its value from the last
 * baseline. The flat AppFeatureFlags list and the Categories tree hold the same wrapper objects,
 * so an edit made through either is seen in both. Load must run first. Edit takes a snapshot,
 * cancel restores it, and apply sends only the values that differ from it, then makes the sent
 * values the new baseline.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Welbelio;

using Welbelio.Glow.Base.Blaze.ViewModels;
using AppFeatureFlagsList = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.List;
using AppFeatureFlagsEdit = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppFeatureFlags.Edit;
using Welbelio.Glow.API.Internal.Helpers;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.AppFeatures;
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AppFeatureFlagsViewerViewModel : ViewModelBase
{
    private const string msgBoxTitle = "App Feature Flags";
    //
    // Input properties
    //

    #nullable disable
    public long QuantumSpaceId { get; set; }
    /// <summary>
    /// Sent as ForService by Load, so it must be set before Load is called.
    /// </summary>
    public string ServiceName { get; set; }
    /// <summary>
    /// Load overwrites this with the value from the response.
    /// </summary>
    public bool HasEditAccess { get; set; }
    #nullable restore

    //
    // UI models
    //

    #nullable disable
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AppFeatureFlagMV
    {
        /// <summary>
        /// All value properties read and write through this descriptor, so a changed CurrentValue
        /// is stored in the descriptor itself.
        /// </summary>
        public AppFeatureFlagsList.Response.AppFeatureDescriptor Model { get; set; }



        /// <summary>
        /// Unlike the text properties, which return null, Id throws when Model is unset, because an
        /// edit request cannot be built without an id.
        /// </summary>
        public long Id
            => (Model ?? throw new NullReferenceException()).Id;

        public string Title
            => Model?.Title;

        public string Description
            => Model?.Description;

        public string Category
            => Model?.Category;

        public string Group
            => Model?.Group;

        /// <summary>
        /// Both bounds must be present, and Model is read without a null check.
        /// </summary>
        public bool HasMinMax
            => Model.MinValue != null && Model.MaxValue != null;

        /// <summary>
        /// The baseline CurrentValue is compared against; Load, Edit and a successful apply set it.
        /// </summary>
        public string OriginalValue { get; set; }
        public string CurrentValue
        {
            get => Model?.CurrentValue;
            // Incoming text passes through TrimOrNull before it is stored, so the change check in
            // ValueChanged and in apply compares the processed string.
            set => Model.CurrentValue = value?.TrimOrNull();
        }

        /// <summary>
        /// Plain string comparison, so "1.0" and "1" count as a change.
        /// </summary>
        public bool ValueChanged
            => CurrentValue != OriginalValue;

        public int CurrentValueInt
        {
            // The typed accessors let int, bool and float editors bind to the one string value,
            // and each setter writes back through CurrentValue so trimming and change tracking
            // still apply.
            get => CurrentValue.ParseToInt32(0);
            set => CurrentValue = value.ToStringInvariant();
        }
        public int MinInt
        {
            get => Model.MinValue.ParseToInt32(int.MinValue);
        }
        public int MaxInt
        {
            get => Model.MaxValue.ParseToInt32(int.MaxValue);
        }

        public bool CurrentValueBool
        {
            get => CurrentValue.ParseToBool(false);
            set => CurrentValue = value.ToStringInvariant();
        }

        public float CurrentValueFloat
        {
            get => CurrentValue.ParseToFloat(0);
            set => CurrentValue = value.ToStringInvariant();
        }
        public float MinFloat
        {
            // A missing or unparsable bound falls back to the int limits converted to float.
            get => Model.MinValue.ParseToFloat(int.MinValue);
        }
        public float MaxFloat
        {
            get => Model.MaxValue.ParseToFloat(int.MaxValue);
        }

        public string CurrentValueVersion
        {
            // Filtered on both read and write, so only characters in the dotted-version set are
            // shown or stored.
            get => CurrentValue.FilterCharacterSet(NamingHelpers.DottedVersionCharacterSet);
            set => CurrentValue = value.ToStringInvariant().FilterCharacterSet(NamingHelpers.DottedVersionCharacterSet);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class GroupMV
    {
        public string Name { get; set; }
        public List<AppFeatureFlagMV> AppFeatures { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class CategoryMV
    {
        public string Name { get; set; }
        public List<GroupMV> Groups { get; } = [];
        /// <summary>
        /// The group whose name is blank, held apart from Groups.
        /// </summary>
        public GroupMV NoGroup { get; set; }
        public List<AppFeatureFlagMV> AppFeatures { get; set; }
    }

    /// <summary>
    /// The source for snapshot, reset and the change list in apply.
    /// </summary>
    public List<AppFeatureFlagMV> AppFeatureFlags { get; } = [];
    public List<CategoryMV> Categories { get; } = [];
    #nullable restore
    public bool IsEditing { get; set; }

    public AppFeatureFlagsViewerViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId)
        : base(BusyPage, Channel)
    {
        this.QuantumSpaceId = QuantumSpaceId;
    }

    public async Task Load()
    {
        AppFeatureFlagsList.Request request = new()
        {
            ForService = ServiceName
        };

        AppFeatureFlagsList.Response response = await Channel.SendRequestAsync<AppFeatureFlagsList.Response>(request);

        // A null or failed response throws, and the server message is added to the exception text
        // when present.
        if (response == null || !response.IsSuccess)
            throw new Exception("Could not get AppFeatures" + Environment.NewLine + response?.Message.WrapWithParenthesis());

        // Cleared first so that calling Load again replaces the list.
        AppFeatureFlags.Clear();
        if (response.AppFeatures != null)
            foreach (AppFeatureFlagsList.Response.AppFeatureDescriptor appFeature in response.AppFeatures)
                AppFeatureFlags.Add
                (
                    new()
                    {
                        Model = appFeature,
                        OriginalValue = appFeature.CurrentValue
                    }
                );

        Categories.Clear();
        // GroupBy keeps the order in which categories first appear and accepts null keys. For
        // example, the flags Net, null, UI give the categories Net, null, UI in that order.
        Categories.AddFromSource(AppFeatureFlags.GroupBy(x => x.Category).Select(x => new CategoryMV() { Name = x.Key, AppFeatures = x.ToList() }));
        foreach (CategoryMV c in Categories)
        {
            List<GroupMV> g = c.Groups;

            g.AddFromSource(c.AppFeatures.GroupBy(x => x.Group).Select(x => new GroupMV() { Name = x.Key, AppFeatures = x.ToList() }));
            if (g.Count > 0)
            {
                // Only the first blank-named group moves here; null, "" and " " are separate
                // GroupBy keys.
                c.NoGroup = g.FirstOrDefault(g => string.IsNullOrWhiteSpace(g.Name), null);
                if (c.NoGroup != null)
                    g.Remove(c.NoGroup);
            }
        }

        if (Categories.Count > 0)
        {
            // The first blank-named category is renamed and moved to the front, so Net, null, UI
            // becomes General, Net, UI.
            CategoryMV category = Categories.FirstOrDefault(g => string.IsNullOrWhiteSpace(g.Name), null);
            if (category != null)
            {
                category.Name = "General";
                Categories.Remove(category);
                Categories.Insert(0, category);
            }
        }

        HasEditAccess = response.HasEditAccess;
    }
    private void SnapshotCurrentValues()
    {
        foreach (AppFeatureFlagMV f in AppFeatureFlags)
            f.OriginalValue = f.CurrentValue;
    }
    private void ResetCurrentValues()
    {
        foreach (AppFeatureFlagMV f in AppFeatureFlags)
            f.CurrentValue = f.OriginalValue;
    }

    /// <summary>
    /// The snapshot lets cancel restore the values as they were when editing started.
    /// </summary>
    public async Task btn_Edit_Click()
    {
        IsEditing = true;
        SnapshotCurrentValues();
    }
    public async Task btn_CancelEdit_Click()
    {
        IsEditing = false;
        ResetCurrentValues();
    }
    public async Task btn_ApplyChanges_Click()
    {
        await StartOperation("APPLYING CHANGES");
        try
        {
            // Only flags whose string differs from the baseline are sent, each identified by its
            // Id.
            List<AppFeatureFlagsEdit.Request.ChangeRequest> changeRequests =
            [
                .. AppFeatureFlags
                .Where(f => f.OriginalValue != f.CurrentValue)
                .Select(f => new AppFeatureFlagsEdit.Request.ChangeRequest() { Id = f.Id, NewValue = f.CurrentValue })
            ];

            // With nothing to send, editing ends without a request, and the finally block still
            // calls EndOperation after the return.
            if (changeRequests.Count == 0)
            {
                IsEditing = false;
                SnapshotCurrentValues();

                await ShowOperationSuccess("No changes were made!");
                return;
            }

            AppFeatureFlagsEdit.Request request = new()
            {
                Changes = changeRequests
            };

            AppFeatureFlagsEdit.Response response = await Channel.SendRequestAsync<AppFeatureFlagsEdit.Response>(request);

            if (response == null || !response.IsSuccess)
                throw new Exception("Could not apply changes" + Environment.NewLine + response?.Message.WrapWithParenthesis());

            await ShowOperationSuccess("AppFeatureFlag changes has been applied successfully!");

            // The applied values become the baseline only on success. On failure the catch leaves
            // IsEditing set and the old baseline in place, so the user can retry or cancel.
            IsEditing = false;
            SnapshotCurrentValues();
        }
        catch (Exception exc)
        {
            await ShowOperationError(exc.Message);
        }
        finally
        {
            await EndOperation();
        }
    }

}
