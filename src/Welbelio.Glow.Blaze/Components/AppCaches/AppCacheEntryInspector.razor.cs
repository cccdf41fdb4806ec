/*
 * Shows one distributed cache entry. The component builds a view model from its parameters and
 * loads the entry on the first parameter pass, or later when the entry id calls for it. It turns
 * the entry's flags, data lengths, expiration timestamps and add and edit times into display
 * strings. Expiration instants are milliseconds after TimespanEx.TimestampSerializationEpoch and
 * are compared with DateTime.UtcNow on each read, so the countdown text only moves when the
 * component re-renders. IsBusy is raised while loading, and load errors go to
 * BusyPage.ShowOperationError.
 */
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using MudBlazor;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.Glow.Base.Blaze.ViewModels.Components.AppCaches;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.SDK;
using Welbelio.Tools;

namespace Welbelio.Glow.Blaze.Components.AppCaches;

public partial class AppCacheEntryInspector
{
    /// <summary>
    /// Forces a load on the first OnParametersSetAsync, even though OnInitialized has already
    /// copied CacheEntryId into the view model.
    /// </summary>
    private bool firstLoad = true;
    private static string FullDateTimePattern = "dddd, MMMM d, yyyy h:mm:ss.fffff tt";

    private AppCacheEntryInspectorViewModel ViewModel { get; set; }
    [Parameter] public IBusyPage BusyPage { get; set; }
    [Parameter] public IChannel Channel { get; set; }
    [Parameter] public long QuantumSpaceId { get; set; }
    [Parameter] public long CacheEntryId { get; set; }
    [Parameter] public bool IsEditing { get; set; }
    private bool IsBusy { get; set; }

    public bool IsPersisted => ViewModel.Flags.HasFlag(CacheEntry.eFlags.Persist);

    /// <summary>
    /// Flags are checked in a fixed order and the first match wins, so Null outranks Object,
    /// String, Buffer and the number types. Only the Object case reports the serializer.
    /// </summary>
    public string ValueType
    {
        get
        {
            if (ViewModel.Flags.HasFlag(CacheEntry.eFlags.ValueType_Null))
                return "NULL object";
            if (ViewModel.Flags.HasFlag(CacheEntry.eFlags.ValueType_Object))
                return "Serialized Object, Serializer : " + ViewModel.Serializer.ToString();
            if (ViewModel.Flags.HasFlag(CacheEntry.eFlags.ValueType_String))
                return "String";
            if (ViewModel.Flags.HasFlag(CacheEntry.eFlags.ValueType_Buffer))
                return "Byte array";
            if (ViewModel.Flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Integer))
                return "Integer Number";
            if (ViewModel.Flags.HasFlag(CacheEntry.eFlags.ValueType_Number_Decimal))
                return "Decimal Number";

            return "Unknown";
        }
    }
    /// <summary>
    /// Adds string characters, buffer bytes and a fixed 8 for a number. For example, a string of
    /// "abc" plus a number gives 3 + 8 = 11.
    /// </summary>
    public long DataLength => (ViewModel.Value_String?.Length ?? 0) + (ViewModel.Value_Buffer?.Length ?? 0) + (ViewModel.Value_Number != null ? 8 : 0);

    private string AbsoluteExpirationSeconds
    {
        get
        {
            if (ViewModel.AbsoluteExpirationSeconds == null)
                return "none";

            return $"{ViewModel.AbsoluteExpirationSeconds} seconds";
        }
    }
    private string SlidingExpirationSeconds
    {
        get
        {
            if (ViewModel.SlidingExpirationSeconds == null)
                return "none";

            return $"{ViewModel.SlidingExpirationSeconds} seconds";
        }
    }

    private string AbsoluteExpiresAt
    {
        get
        {
            var expiration = ViewModel.AbsoluteExpirationAt;
            if (expiration == null)
                return "never";

            // The cast truncates toward zero. An instant 90.7 s ahead shows "in 90 seconds", and a
            // past one shows a negative count such as "in -3 seconds".
            return $"in {(int)((TimespanEx.TimestampSerializationEpoch.AddMilliseconds(ViewModel.AbsoluteExpirationAt.Value)) - DateTime.UtcNow).TotalSeconds} seconds";
        }
    }
    private string SlidingExpiresAt
    {
        get
        {
            var expiration = ViewModel.SlidingExpirationAt;
            if (expiration == null)
                return "never";

            return $"in {(int)((TimespanEx.TimestampSerializationEpoch.AddMilliseconds(ViewModel.SlidingExpirationAt.Value)) - DateTime.UtcNow).TotalSeconds} seconds";
        }
    }

    /// <summary>
    /// The Local line converts with ToLocalTime, while the UTC line formats AddedAt unchanged, so
    /// the two agree only when AddedAt is stored as UTC.
    /// </summary>
    public string AddedAt_TimestampLongLocal => "Local : " + ViewModel.AddedAt.ToLocalTime().ToString(FullDateTimePattern);
    public string AddedAt_TimestampLongUTC => $"UTC : " + ViewModel.AddedAt.ToString(FullDateTimePattern);
    public string AddedAt_TimestampPassed => (DateTime.UtcNow - ViewModel.AddedAt).HumanFriendlyTimeSpan() + " ago";

    public string EditAt_TimestampLongLocal => "Local : " + ViewModel.EditAt.ToLocalTime().ToString(FullDateTimePattern);
    public string EditAt_TimestampLongUTC => $"UTC : " + ViewModel.EditAt.ToString(FullDateTimePattern);
    public string EditAt_TimestampPassed => (DateTime.UtcNow - ViewModel.EditAt).HumanFriendlyTimeSpan() + " ago";

    /// <summary>
    /// Returns true when either expiry lies at least one whole second in the past. Because of
    /// truncation, an instant 0.4 s ago gives (int)-0.4 = 0, which is not below zero, so the entry
    /// still counts as live.
    /// </summary>
    private bool isExpired
    {
        get
        {
            if (ViewModel.AbsoluteExpirationAt != null)
            {
                var absoluteExpiration = (TimespanEx.TimestampSerializationEpoch.AddMilliseconds(ViewModel.AbsoluteExpirationAt.Value)) - DateTime.UtcNow;
                if ((int)absoluteExpiration.TotalSeconds < 0)
                    return true;
            }

            if (ViewModel.SlidingExpirationAt != null)
            {
                var absoluteExpiration = (TimespanEx.TimestampSerializationEpoch.AddMilliseconds(ViewModel.SlidingExpirationAt.Value)) - DateTime.UtcNow;
                if ((int)absoluteExpiration.TotalSeconds < 0)
                    return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Runs once, before the first OnParametersSetAsync, so ViewModel exists there. The BusyPage,
    /// Channel and QuantumSpaceId captured here are not passed to the view model again.
    /// </summary>
    protected override void OnInitialized()
    {
        ViewModel = new(BusyPage, Channel, QuantumSpaceId)
        {
            CacheEntryId = CacheEntryId,
        };
    }

    protected override async Task OnParametersSetAsync()
    {
        IsBusy = true;
        try
        {
            // reload starts as firstLoad and is handed by ref to BlazorHelpers.UpdateParameter,
            // whose result becomes the view model's entry id.
            bool reload = firstLoad;
            ViewModel.CacheEntryId = BlazorHelpers.UpdateParameter(ViewModel.CacheEntryId, CacheEntryId, ref reload);
            // Waits for the host page to finish initializing before any load runs.
            await BusyPage.Initialized;

            if (reload)
                await (ViewModel?.Load() ?? Task.CompletedTask);
        }
        catch (Exception ex)
        {
            await BusyPage.ShowOperationError(ex);
        }
        finally
        {
            // Cleared in finally, so after a failed first load, later passes load only if
            // UpdateParameter sets reload.
            firstLoad = false;
            IsBusy = false;
        }
    }

    /// <summary>
    /// Loads again unconditionally, without the id comparison.
    /// </summary>
    public async Task Reload()
    {
        IsBusy = true;
        try
        {
            await (ViewModel?.Load() ?? Task.CompletedTask);
        }
        catch (Exception ex)
        {
            await BusyPage.ShowOperationError(ex);
        }
        finally
        {
            IsBusy = false;
        }
    }

    public async Task SaveChanges()
    {
        await (ViewModel?.SaveChanges() ?? Task.CompletedTask);
        // Re-renders after saving so that the derived display strings read the updated view model.
        StateHasChanged();
    }
}
