/*
 * View model for a page about a single app cache, identified by a CacheId fixed at construction.
 * The busy page and channel are passed to ViewModelBase.
 */
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard.App.AppCaches;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ViewViewModel : ViewModelBase
{
    private const string msgBoxTitle = "App Cache";

    #region Window arguments

    /// <summary>
    /// Readonly, so the cache this page shows cannot change after construction.
    /// </summary>
    public readonly long CacheId;

    #endregion

    public ViewViewModel(IBusyPage BusyPage, IChannel Channel, long CacheId) : base(BusyPage, Channel)
    {
        this.CacheId = CacheId;
    }

    public async Task LoadAsync(CancellationToken cancellationToken = default)
    {
    }
}
