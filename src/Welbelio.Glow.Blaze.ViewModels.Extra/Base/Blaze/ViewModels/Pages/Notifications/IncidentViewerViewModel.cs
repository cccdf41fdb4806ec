/*
 * Loads one stored notification by id on a background task and, if it was unread, marks it read,
 * clears its new flag and saves it. It then builds an incident view from the notification's string
 * data dictionary. The "nct" entry must match the notification channel token of a saved connection
 * profile, or loading throws. The other short keys are parsed into typed fields. Incident stays
 * null until LoadAsync has been awaited successfully.
 */
using Welbelio.Glow.SDK;
using Welbelio.Glow.Blaze;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Notifications
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class IncidentViewerViewModel : ViewModelBase
    {
        public readonly int NotificationId;

        public IncidentViewModel? Incident = null;

        private Models.Notification? _notification = null;
        
        public IncidentViewerViewModel( IBusyPage BusyPage, IChannel Channel, int notificationId )
            : base( BusyPage, Channel )
        {
            NotificationId = notificationId;
        }

        public async Task LoadAsync()
        {
            // The lambda's local variable shadows this field, so the field is assigned only after
            // the task completes. An exception thrown inside the lambda surfaces at this await.
            _notification = await Task.Run<Models.Notification?>( () =>
            {
                using( var db = DB.OpenDB() )
                {
                    var __col = db.GetCollection<Models.Notification>( MainViewModel.dbCollectionName );

                    var _notification = __col.FindById( NotificationId );

                    if( _notification == null )
                        throw new Exception( "Notification not found" );

                    // Only unread notifications are written back, so reopening one that is already
                    // read makes no database update.
                    if( !_notification.IsRead )
                    {
                        _notification.IsNew = false;
                        _notification.IsRead = true;

                        __col.Update( _notification );
                    }

                    return _notification;
                }
            } );

            // A null Data dictionary becomes an empty one, so the next check throws "Channel token
            // not found" rather than a null reference exception.
            var data = _notification?.Data ?? new Dictionary<string, string>();
            var channeltoken = data.TryGetOrDefault( "nct" );

            if( channeltoken == null )
                throw new Exception( "Channel token not found" );

            var connections = await Login.MainViewModel.ReadConnectionsAsync();
            // The match compares the string form of each profile's token with the "nct" value. If
            // several profiles match, the first one is used.
            var connection = connections?.FirstOrDefault( c => c.NotificationChannelToken.ToString() == channeltoken );

            if( connection == null )
                throw new Exception( "Connection profile not found" );



            // A missing "f" gives no flags, and a non-numeric value makes int.Parse throw. For
            // example, "3" becomes (IncidentFlags)3.
            IncidentFlags incidentf = (IncidentFlags)int.Parse( data.TryGetOrDefault( "f" ) ?? "0" );

            // A missing "id" gives -1 and a missing "t" gives type 0. A missing "qid" leaves
            // QuantumSpaceId null instead of defaulting to a number.
            Incident = new IncidentViewModel
            {
                Id = long.Parse( data.TryGetOrDefault( "id" ) ?? "-1" ),
                Type = (IncidentTypes)int.Parse( data.TryGetOrDefault( "t" ) ?? "0" ),
                Flags = incidentf,
                Category = data.TryGetOrDefault( "c" ),

                QuantumSpaceId = data.TryGetOrDefault( "qid" ) == null ? null : long.Parse( data.TryGetOrDefault( "qid" )! ),
                QuantumSpace = data.TryGetOrDefault( "qs" ),
                Connection = connection,
                Title = data.TryGetOrDefault( "title" ),
                Description = data.TryGetOrDefault( "desc" ),
                ReportedByEntityType = data.TryGetOrDefault( "et" ),
                ReportedByEntityId = data.TryGetOrDefault( "eid" ),
                TargetService = data.TryGetOrDefault( "s" ),
                TargetModule = data.TryGetOrDefault( "m" ),
                TargetAction = data.TryGetOrDefault( "a" ),
                DataTypeClamped = data.TryGetOrDefault( "dt" ),
                DataClamped = data.TryGetOrDefault( "d" )
            };
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        public class IncidentViewModel
        {
            public long Id { get; set; }
            public IncidentTypes Type { get; set; }
            public IncidentFlags Flags { get; set; }

            public string? Category { get; set; }

            public long? QuantumSpaceId { get; set; }
            public string? QuantumSpace { get; set; }
            public ConnectionDescriptor Connection { get; set; }

            public string? Title { get; set; }
            public string? Description { get; set; }

            public string? ReportedByEntityId { get; set; }
            public string? ReportedByEntityType { get; set; }

            public string? TargetService { get; set; }
            public string? TargetModule { get; set; }
            public string? TargetAction { get; set; }

            public string? DataTypeClamped { get; set; }
            public string? DataClamped { get; set; }
        }
    }
}
