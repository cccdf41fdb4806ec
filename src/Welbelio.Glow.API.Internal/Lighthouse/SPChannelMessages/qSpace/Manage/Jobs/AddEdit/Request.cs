/*
 * MessagePack request that carries one job's editable settings. Each property is written under its
 * string key, so renaming a C# property leaves the wire format alone, but changing a key string
 * breaks any peer that reads it.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.AddEdit
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
            /// <summary>
            /// Nullable, so the message can be sent with no Id at all, in which case MessagePack
            /// writes nil under this key.
            /// </summary>
            [Key("Id")]
            public long? Id { get; set; }
            [Key("Name")]
            public string? Name { get; set; }
            [Key("Description")]
            public string? Description { get; set; }
            [Key("IsEnabled")]
            public bool IsEnabled { get; set; }
            [Key("Category")]
            public JobCategories Category { get; set; }
            [Key("SubCategory")]
            public int SubCategory { get; set; }
            [Key("CronExpression")]
            public string? CronExpression { get; set; }
            [Key("Flags")]
            public JobFlags Flags { get; set; }
            [Key("Metadata")]
            public string? Metadata { get; set; }
    }
}
