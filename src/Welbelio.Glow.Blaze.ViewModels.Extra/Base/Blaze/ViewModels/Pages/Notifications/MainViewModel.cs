/*
 * Holds the notifications shown on the page, which are stored in the LiteDB collection named by
 * dbCollectionName, and filters them by FilterText against title or description. LoadAsync reads
 * every record off the calling thread and shows them newest first. MarkAllNotNew, MarkAsRead and
 * Delete change the in-memory objects or list first, then persist in a background task that
 * swallows any error. The static helpers insert notifications and query for new or unarchived ones
 * without needing an instance, and every database call opens and disposes its own connection.
 */
using LiteDB;
using Welbelio.Glow.Blaze;

using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Notifications;

[EditorBrowsable(EditorBrowsableState.Never)]
public class MainViewModel : ViewModelBase
{
    /// <summary>
    /// IncidentViewerViewModel also uses this name, so both view models read the same collection.
    /// </summary>
    public const string dbCollectionName = "Notifications";
    public VFFilteredList<Models.Notification> Notifications { get; } = new();
    public List<Models.Notification> Notifications_Filtered => Notifications.GetFiltered();
    public string? FilterText { get; private set; }

    public MainViewModel( IBusyPage BusyPage, IChannel Channel )
        : base( BusyPage, Channel )
    {
        // The filter reads FilterText each time it runs, so a change to the text takes effect only
        // after ReApplyFilter. Blank or whitespace text lets every item through.
        Notifications.Filter = (_e) =>
        {
            if(!string.IsNullOrWhiteSpace( FilterText ))
                return ( _e.Title != null && _e.Title.ContainsInvariant( FilterText ) ) ||
                       ( _e.Description != null && _e.Description.ContainsInvariant( FilterText ) );
            else
                return true;
        };
    }

    public void ReApplyFilter()
    {
        Notifications.ReApplyFilter();
    }
    /// <summary>
    /// FilterText is set before reapplying so the filter sees the new value.
    /// </summary>
    public void ReApplyFilter(string? text)
    {
        FilterText = text;
        ReApplyFilter();
    }

    public async Task LoadAsync()
    {
        Notifications?.Clear();

        List<Models.Notification>? dbNotifications = null;

        // Because of ConfigureAwait(false), the sorting and AddFromSource below may run on a
        // thread pool thread rather than the caller's context.
        await Task.Run( () =>
        {
            dbNotifications = ReadAll();
        } ).ConfigureAwait(false);

        // ReadAll returns items in Id order, and this re-sort by CreatedAt, newest first, decides
        // the display order.
        dbNotifications = dbNotifications?.OrderByDescending( e => e.CreatedAt )
                                          .ToList();
        if( dbNotifications != null)
            Notifications?.AddFromSource( dbNotifications );
    }

    public Task MarkAllNotNew()
    {
        var toupdate = new List<Models.Notification>();
        
        // Flags are cleared in memory at once, so the view reflects the change even if the later
        // database write fails.
        foreach (var notification in Notifications)
        {
            if (notification.IsNew)
            {
                notification.IsNew = false;
                toupdate.Add( notification );
            }
        }
        
        // When nothing was new, a completed task is returned and no database connection is opened.
        if( toupdate.Count == 0 )
            return Task.CompletedTask;
        
        return Task.Run(() =>
                 {
                     try
                     {
                         using (var db = DB.OpenDB())
                         {
                             var col = db.GetCollection<Models.Notification>(dbCollectionName);

                             foreach (var not in toupdate)
                             {
                                 // Each update has its own try, so one failed update does not stop
                                 // the rest.
                                 try
                                 {
                                     col.Update( not );
                                 }
                                 catch { }
                             }
                         }
                     }
                     catch
                     {
                     }
                 } );
    }

    
    /// <summary>
    /// Returns null only if FindAll yields null. An empty collection gives an empty list.
    /// </summary>
    public static List<Models.Notification>? ReadAll()
    {
        List<Models.Notification>? notifications = null;

        using( var db = DB.OpenDB() )
        {
            var n =  db.GetCollection<Models.Notification>( dbCollectionName ).FindAll();

            if( n != null)
                notifications = n.OrderBy( i => i.Id )
                             .ToList();
        }

        return notifications;
    }
    
    public static void InsertNotification( Models.Notification notification )
    {
        using( var db = DB.OpenDB() )
        {
            var col = db.GetCollection<Models.Notification>( dbCollectionName );
            
            col.Insert( notification );
        }
    }

    /// <summary>
    /// Counts notifications whose IsArchived is false. MarkAsRead is what sets IsArchived, so this
    /// returns true while any stored notification has not been through MarkAsRead.
    /// </summary>
    public static Task<bool> HasUnreadNotifications()
    {
        return Task.Run( () =>
        {
            using( var db = DB.OpenDB() )
            {
                var col = db.GetCollection<Models.Notification>( dbCollectionName );

                return col.Count( e => !e.IsArchived ) > 0;
            }
        } );
    }

    public static Task<bool> HasNewNotification()
    {
        return Task.Run( () =>
        {
            using( var db = DB.OpenDB() )
            {
                var col = db.GetCollection<Models.Notification>( dbCollectionName );

                return col.Count( e => e.IsNew ) > 0;
            }
        } );
    }

    /// <summary>
    /// Sets IsArchived, not IsRead, and leaves the item in Notifications, so the list shows no
    /// change until the next filter or load.
    /// </summary>
    public Task MarkAsRead( Models.Notification notification )
    {
        notification.IsArchived = true;

        return Task.Run( () =>
        {
            try
            {
                using( var db = DB.OpenDB() )
                {
                    var col = db.GetCollection<Models.Notification>( dbCollectionName );

                    try
                    {
                        col.Update( notification );
                    }
                    catch { }
                }
            }
            catch
            {
            }
        } );
    }

    public Task Delete( Models.Notification notification )
    {
        // The item leaves the list before the database delete, so it disappears from view even if
        // that delete fails.
        Notifications.Remove( notification );

        return Task.Run(() =>
        {
            try
            {
                using (var db = DB.OpenDB())
                {
                    var col = db.GetCollection<Models.Notification>(dbCollectionName);

                    try
                    {
                        col.Delete( notification.Id );
                    }
                    catch { }
                }
            }
            catch
            {
            }
        } );
    }
}
