/*
 * MessagePack request for one job's details, where IncludeLogs, LogsPageSize and LogsPage ask for
 * a page of its log entries. The paging values are plain ints, and no range is enforced here.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        [Key("Id")]
        public long Id { get; set; }

        [Key("IncludeLogs")]
        public bool IncludeLogs { get; set; }
        [Key("LogsPageSize")]
        public int LogsPageSize { get; set; }
        [Key("LogsPage")]
        public int LogsPage { get; set; }
    }
}
