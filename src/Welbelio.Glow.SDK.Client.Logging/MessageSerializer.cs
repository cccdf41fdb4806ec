/*
 * Shapes the JSON body that LogFlusher posts: a list of messages, each holding the level as its
 * integer value, a UTC timestamp, the category, template properties, optional state and exception
 * JSON, the event id and the innermost scope.
 */
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Client.Logging {
    public sealed class RayLogMessageSubmitRequest {
        public List<RayLogMessage> Messages { get; set; }
    }

    public sealed class RayLogMessage {
        public int? LogLevel { get; set; }
        public DateTime? Timestamp { get; set; }
        public string? Category { get; set; }

        public string? Message { get; set; }
        public Dictionary<string, string?>? Properties { get; set; }

        public string? StateJson { get; set; }
        public string? StateType { get; set; }

        public string? ExceptionJson { get; set; }
        public string? ExceptionType { get; set; }

        public EventIdDescriptor? EventId { get; set; }
        public ScopeDescriptor? Scope { get; set; }

        public bool IsEnrichment { get; set; }


        public class EventIdDescriptor {
            public int Id { get; set; }
            public string Name { get; set; } = null!;
        }

        public class ScopeDescriptor {
            /// <summary>
            /// Scope never assigns 0 as an id, so a ParentId of 0 means the scope has no parent.
            /// </summary>
            public uint Id { get; set; } = 0;
            public uint ParentId { get; set; } = 0;

            public string? Value { get; set; }
        }
    }

}
