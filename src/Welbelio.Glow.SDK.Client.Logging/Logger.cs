/*
 * Turns each log call into a RayLogMessage and appends it to the innermost open context of the
 * current async flow, dropping calls made when no such context is open. Message-template states
 * from the framework become a string-property map, with the template as the message. Other states
 * are serialized to JSON within size limits, and exceptions go through a wrapper that keeps only
 * plain fields. The innermost scope is attached, and messages stay in the context until its flush
 * hands them to LogFlusher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;

using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.SDK.Client.Logging {

    public sealed class Logger : ILogger {
        private readonly string categoryName;
        private readonly GlowClientLoggerOptions options;
        /// <summary>
        /// Each Logger instance keeps its own scope chain per async flow, so scopes begun on one
        /// category's logger are not seen by another.
        /// </summary>
        internal readonly AsyncLocal<Scope> currentScope = new AsyncLocal<Scope>();

        /// <summary>
        /// Contexts nest as a stack per async flow, and Log writes into the top one;
        /// BeginClientLoggingScope pushes it and disposing it pops it.
        /// </summary>
        internal static readonly AsyncLocal<Stack<Context>> currentContext = new AsyncLocal<Stack<Context>>();
        /// <summary>
        /// Holds names of state types whose handling threw or produced more than 10 MiB; later
        /// messages of these types carry the type name but no state JSON.
        /// </summary>
        private static readonly HashSet<string> _blacklistedTypes = new HashSet<string>();

        /// <summary>
        /// IgnoreCycles writes null for a reference loop instead of throwing, and MaxDepth 200
        /// limits how deeply objects can nest.
        /// </summary>
        internal static readonly JsonSerializerOptions jsonSettings = new JsonSerializerOptions() {
            PropertyNameCaseInsensitive = true,
            PropertyNamingPolicy = null,
            DictionaryKeyPolicy = null,
            AllowTrailingCommas = true,
            ReadCommentHandling = JsonCommentHandling.Skip,
            WriteIndented = false,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingDefault,
            IncludeFields = false,
            NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals | JsonNumberHandling.AllowReadingFromString,
            ReferenceHandler = ReferenceHandler.IgnoreCycles,
            MaxDepth = 200,
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        public Logger(string categoryName, GlowClientLoggerOptions options) {
            this.categoryName = categoryName;
            this.options = options;
        }

        public bool IsEnabled(LogLevel logLevel) {
            // Reports every level except None as enabled; whether a message is kept depends on
            // whether Log finds an open context.
            return logLevel != LogLevel.None;
        }

        internal static Context? GetCurrentContext() {
            var stack = currentContext.Value;
            if (stack != null && stack.Count > 0) {
                return stack.Peek();
            }
            return null;
        }

        public IDisposable? BeginScope<TState>(TState state) {
            var ctx = GetCurrentContext();
            // With no open context, no scope is tracked, and the shared no-op instance is returned
            // so that callers can still dispose it.
            if (ctx == null || ctx.IsDisposed) {
                return NoopScope.Instance;
            }
            var parentScope = this.currentScope.Value;
            var scope = new Scope(this, state, parentScope);
            this.currentScope.Value = scope;
            return scope;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string?>? formatter) {

            var ctx = GetCurrentContext();
            if (ctx == null || ctx.IsDisposed) return;
            // The context takes the options of whichever logger wrote to it last, and those
            // options decide the URI and the token send method at flush.
            ctx.Options = this.options;

            var stateType = AssemblyQualifiedName_Portable(state?.GetType());
            string? message = null;
            bool isEnrichment = false;
            Dictionary<string, string?>? enrichment = null;

            // special handling for state types from logging extensions
            if (stateType != null &&
                (stateType == "Microsoft.Extensions.Logging.FormattedLogValues, Microsoft.Extensions.Logging.Abstractions" ||
                stateType.StartsWith("Microsoft.Extensions.Logging.LoggerMessage+LogValues") ||
                stateType == "Serilog.Extensions.Logging.SerilogLogValues, Serilog.Extensions.Logging") &&
                state is IReadOnlyList<KeyValuePair<string, object>> keyValuePairs) {

                // These states are lists of template properties. For example, LogInformation("User
                // {Id}", 5) gives Properties {Id: "5"}, and once the {OriginalFormat} entry is
                // moved out, the Message is "User {Id}" rather than the formatted text.
                isEnrichment = true;
                enrichment = new Dictionary<string, string?>(keyValuePairs.Count);
                foreach (var kvp in keyValuePairs) {
                    if (!string.IsNullOrEmpty(kvp.Key)) {
                        var key = kvp.Key;
                        var value = kvp.Value?.ToString();
                        // For a key that starts with @, simple values just lose the @. Other
                        // values are stored as their JSON under the unchanged @ key, and they keep
                        // their ToString text if serialization throws.
                        if (key[0] == '@' && kvp.Value != null) {
                            var valueType = kvp.Value.GetType();
                            if (valueType == typeof(string) ||
                                valueType.IsPrimitive ||
                                valueType == typeof(DateTime) ||
                                valueType == typeof(Guid) ||
                                valueType == typeof(TimeSpan)) {
                                key = key.Substring(1);
                            } else if (kvp.Value != null) {
                                try {
                                    value = JsonSerializer.Serialize(kvp.Value, jsonSettings);
                                } catch {
                                }
                            }
                        }
                        enrichment[key] = value;
                    }
                }
                if (enrichment.TryGetValue("{OriginalFormat}", out var formatString)) {
                    enrichment.Remove("{OriginalFormat}");
                    message = formatString;
                }

            } else {
                // other state types
                if (state is Dictionary<string, string?> dict && dict.TryGetValue("{OriginalFormat}", out var formatString)) {
                    // A plain string dictionary that carries {OriginalFormat} is handled the same
                    // way, and the template entry is removed from that same dictionary object.
                    isEnrichment = true;
                    enrichment = dict;
                    enrichment.Remove("{OriginalFormat}");
                    message = formatString;
                } else {
                    // Any other state is formatted by the caller's formatter, and the message
                    // stays null when no formatter is given.
                    message = formatter?.Invoke(state, exception);
                }
            }

            var msg = new RayLogMessage() {
                LogLevel = (int)logLevel,
                Timestamp = DateTime.UtcNow,
                Category = this.categoryName,

                Message = message,
                Properties = enrichment,

                ExceptionType = AssemblyQualifiedName_Portable(exception?.GetType()),

                StateType = stateType
            };

            // The event id is attached only when it has both a nonzero id and a name.
            if (eventId.Id != 0 && eventId.Name != null) {
                msg.EventId = new RayLogMessage.EventIdDescriptor() { Id = eventId.Id, Name = eventId.Name };
            }

            if (exception != null) {
                try {
                    // If exception serialization fails, the failure is recorded as text in
                    // ExceptionJson instead of failing the log call.
                    msg.ExceptionJson = ExceptionToJSON(exception, false, false, true);
                } catch (Exception ex) {
                    msg.ExceptionJson = "Exception serialization failed (" + ex.Message + ")";
                }
            }

            if (state != null && msg.StateType != null && !isBlackListedType(msg.StateType)) {
                try {
                    // Enriched states already travel as Properties, and types from the Microsoft.
                    // or System. namespaces are dropped, so only other state types are serialized.
                    if (isEnrichment) {
                        msg.StateJson = null;
                        msg.StateType = null;
                    } else if (msg.StateType?.StartsWith("Microsoft.") == true || msg.StateType?.StartsWith("System.") == true) {
                        msg.StateJson = null;
                        msg.StateType = null;
                    } else {
                        if (state is Exception stateEx) {
                            try {
                                msg.StateJson = ExceptionToJSON(stateEx, false, false, true);
                            } catch (Exception ex) {
                                msg.StateJson = "State serialization failed (" + ex.Message + ")";
                            }
                        } else {
                            try {
                                msg.StateJson = JsonSerializer.Serialize(state, jsonSettings);
                            } catch (Exception ex) {
                                msg.StateJson = "State serialization failed (" + ex.Message + ")";
                            }
                        }
                        // JSON over 131072 characters is dropped from this message. Above 10 MiB
                        // (10485760 characters), the type is also blacklisted, so later messages
                        // skip serializing it.
                        if (msg.StateJson == null || msg.StateJson?.Length > 131072) {
                            if (msg.StateJson != null && msg.StateJson.Length > 1024 * 1024 * 10) {
                                lock (_blacklistedTypes) {
                                    _blacklistedTypes.Add(msg.StateType);
                                }
                            }
                            msg.StateJson = null;
                            msg.StateType = null;
                        }
                    }
                } catch {
                    if (msg.StateType != null) {
                        lock (_blacklistedTypes) {
                            _blacklistedTypes.Add(msg.StateType);
                        }
                    }
                }
            }

            var scope = this.currentScope.Value;
            var scopeCount = scope?.Count() ?? 0;
            if (scope != null && scopeCount > 0) {
                // Only the innermost scope is described, and ParentId falls back to 0 when the
                // scope has no parent.
                msg.Scope = new RayLogMessage.ScopeDescriptor() {
                    Id = scope.Id,
                    ParentId = scope?.Parent?.Id ?? 0,
                    Value = scope?.StateJson
                };
            }

            // add log to current context; parallel child tasks share it, and a flush may have
            // taken the list meanwhile, so the entry then starts a new one
            lock (ctx) (ctx.logs ??= new List<RayLogMessage>()).Add(msg);
        }

        /// <summary>
        /// Reads under the same lock that Log takes when adding names, since loggers may run on
        /// several threads at once.
        /// </summary>
        private static bool isBlackListedType(string type) {
            lock (_blacklistedTypes) {
                return _blacklistedTypes.Contains(type);
            }
        }

        internal static string? AssemblyQualifiedName_Portable(Type? type) {
            if (type == null) return null;
            // Gives the full type name and the assembly's simple name without version, culture or
            // key, such as Microsoft.Extensions.Logging.FormattedLogValues,
            // Microsoft.Extensions.Logging.Abstractions, which is the form the state checks in Log
            // compare against.
            return type.FullName + ", " + type.GetTypeInfo().Assembly.GetName().Name;
        }

        /// <summary>
        /// Copies only these members of an exception into strings and nested wrappers, so only they
        /// reach the JSON.
        /// </summary>
        private class SafeExceptionWrapper {
            public string? Type { get; set; }
            public string? Message { get; set; }
            public string? StackTrace { get; set; }
            public string? Source { get; set; }
            public string? Data { get; set; }
            public SafeExceptionWrapper? InnerException { get; set; }
            public List<SafeExceptionWrapper>? InnerExceptions { get; set; }
        }

        private static SafeExceptionWrapper? _wrapException(Exception? ex) {
            if (ex == null) return null;
            // Inner exceptions are wrapped recursively. For an AggregateException the inner list
            // is wrapped too, so its first inner exception appears both as InnerException and in
            // InnerExceptions. Data is stored as a JSON string.
            return new SafeExceptionWrapper() {
                Type = AssemblyQualifiedName_Portable(ex?.GetType()),
                Message = ex.Message,
                StackTrace = ex.StackTrace,
                Source = ex.Source,
                Data = ex.Data == null ? null : JsonSerializer.Serialize(ex.Data, jsonSettings),
                InnerException = _wrapException(ex.InnerException),
                InnerExceptions = (ex as AggregateException)?.InnerExceptions?.Select(_e => _wrapException(_e))?.ToList()
            };
        }

        /// <summary>
        /// Serializes the wrapper with the shared settings; serializer errors reach the caller, and
        /// Log catches them.
        /// </summary>
        internal static string? ExceptionToJSON(Exception ex, bool HtmlEncode = false, bool Indented = false, bool IgnoreNull = true) {
            if (ex == null) return null;
            return JsonSerializer.Serialize(_wrapException(ex), jsonSettings);
        }
    }
}
