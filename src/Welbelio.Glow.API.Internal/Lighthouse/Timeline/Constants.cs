/*
 * Holds the fixed catalogue of timeline event messages, plus a token form of each message that is
 * built once when the type first loads. The static constructor maps every eMessages value to an m
 * entry carrying its event type, action, template text and named parameter types, and freezes that
 * map into Messages. It then walks Messages and cuts each template into text, argument, action and
 * highlight tokens, stored under the same key in PreParsedMessages. Both maps are set only inside
 * the static constructor, and Messages must exist before the tokenising loop reads it. In a
 * template, {!} or {!Word} marks the action, {*phrase} a highlighted phrase, {meta:...} a property
 * lookup, and a plain {name} an argument.
 */
using System.Collections.Frozen;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.Timeline;


/// <summary>
/// EditorBrowsable with Never hides this class from editor completion lists in referencing
/// projects; it stays public and callable.
/// </summary>
[EditorBrowsable( EditorBrowsableState.Never )]
public static class Constants
{
#pragma warning disable CS0618 // Type or member is obsolete
    /// <summary>
    /// Runs once, before the first use of Messages or PreParsedMessages. Any exception thrown here,
    /// such as a duplicate catalogue key, surfaces as a TypeInitializationException and leaves the
    /// class unusable for the rest of the process.
    /// </summary>
    static Constants()
    {
        // Each entry pairs a message key with its template and its list of placeholder names and
        // value types. The collection initializer calls Add, so listing the same eMessages key
        // twice throws during type initialization. Many entries share identical template text,
        // such as 'User {user} {!} {*device} {device}', and differ only in their
        // TimelineEventAction.
        var msgs = new Dictionary<eMessages, m>
        {
                { eMessages.user_created_quantum_space,                             new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Added,          "User {user} {!} {*quantum space} {qspace}",                     ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_edited_quantum_space,                              new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Edited,         "User {user} {!} {*quantum space} {qspace}",                     ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_deleted_quantum_space,                             new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Removed,        "User {user} {!Deleted} {*quantum space} {qspace}",              ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_disabled_quantum_space,                            new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Disabled,       "User {user} {!} {*quantum space} {qspace}",                     ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_enabled_quantum_space,                             new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Enabled,        "User {user} {!} {*quantum space} {qspace}",                     ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_set_default_quantum_space,                         new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Set,            "User {user} {!} {*default quantum space} to {qspace}",          ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_deployed_hologram_to_quantum_space,                new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Deployed,       "User {user} {!} {*hologram} {holoId} with deployment version {depVer} ( id:{depId} ) to {qspace} ( from {meta:holoId.Git_Branch}:{meta:holoId.Git_CommitId^16} )", ("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("depId", TimelineEventValueType.DeploymentId), ("depVer", TimelineEventValueType.DeploymentVersion), ("holoId", TimelineEventValueType.HologramId )) },
                { eMessages.user_deployed_hologram_to_quantum_space_v2,             new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Deployed,       "User {user} {!} {*hologram*} {holoId} with deployment id {depId} to {qspace} ( from {meta:holoId.Git_Branch}:{meta:holoId.Git_CommitId^16} )", ("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("depId", TimelineEventValueType.DeploymentId), ("holoId", TimelineEventValueType.HologramId )) },
                { eMessages.user_entered_maintenance_quantum_space,                 new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Disabled,       "User {user} {!Entered} {*Maintenance} mode for quantum space {qspace}",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_exited_maintenance_quantum_space,                  new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Enabled,        "User {user} {!Exited} {*Maintenance} mode quantum space {qspace}",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_entered_inspect_quantum_space,                      new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Disabled,       "User {user} {!Entered} {*Inspect} mode for quantum space {qspace}",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_exited_inspect_quantum_space,                       new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Enabled,        "User {user} {!Exited} {*Inspect} mode quantum space {qspace}",  ("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_enabled_deployments_on_quantum_space,              new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Enabled,        "User {user} {!} {*deployments} for quantum space {qspace}",     ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_disabled_deployments_on_quantum_space,             new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Disabled,       "User {user} {!} {*deployments} for quantum space {qspace}",     ("user",     TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_enabled_service,                                   new m(TimelineEventType.Services,               TimelineEventAction.Enabled,        "User {user} {!} {*service} {service} in quantum space {qspace}",("user",    TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace), ("service", TimelineEventValueType.Service)) },
                { eMessages.user_disabled_service,                                  new m(TimelineEventType.Services,               TimelineEventAction.Disabled,       "User {user} {!} {*service} {service} in quantum space {qspace}",("user",    TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace), ("service", TimelineEventValueType.Service)) },
                { eMessages.user_restarted_service,                                 new m(TimelineEventType.Services,               TimelineEventAction.Restarted,      "User {user} {!} {*service} {service} in quantum space {qspace}",("user",    TimelineEventValueType.User), ("qspace",   TimelineEventValueType.QuantumSpace), ("service", TimelineEventValueType.Service)) },
                { eMessages.user_added_user,                                        new m(TimelineEventType.Users,                  TimelineEventAction.Added,          "User {user} {!} new {*user} {targetUser}",                      ("user",     TimelineEventValueType.User), ("targetUser", TimelineEventValueType.User)) },
                { eMessages.user_edited_user,                                       new m(TimelineEventType.Users,                  TimelineEventAction.Edited,         "User {user} {!} {*user} {targetUser}",                          ("user",     TimelineEventValueType.User), ("targetUser", TimelineEventValueType.User)) },
                { eMessages.user_enabled_user,                                      new m(TimelineEventType.Users,                  TimelineEventAction.Enabled,        "User {user} {!} {*user} {targetUser}",                          ("user",     TimelineEventValueType.User), ("targetUser", TimelineEventValueType.User)) },
                { eMessages.user_disabled_user,                                     new m(TimelineEventType.Users,                  TimelineEventAction.Disabled,       "User {user} {!} {*user} {targetUser}",                          ("user",     TimelineEventValueType.User), ("targetUser", TimelineEventValueType.User)) },
                { eMessages.user_deleted_user,                                      new m(TimelineEventType.Users,                  TimelineEventAction.Removed,        "User {user} {!} {*user} {targetUser}",                          ("user",     TimelineEventValueType.User), ("targetUser", TimelineEventValueType.User)) },
                { eMessages.added_authkey_for_user,                                 new m(TimelineEventType.Users,                  TimelineEventAction.Added,          "{!} new {*AuthKey} '{authKey}' to user {user}",                 ("user",     TimelineEventValueType.User), ("authKey", TimelineEventValueType.User)) },
                { eMessages.user_added_authkey_for_user,                            new m(TimelineEventType.Users,                  TimelineEventAction.Added,          "User {srcUser} {!} new {*AuthKey} '{authKey}' to user {user}",  ("user",     TimelineEventValueType.User), ("srcUser", TimelineEventValueType.User), ("authKey", TimelineEventValueType.User)) },
                { eMessages.deleted_authkey_from_user,                              new m(TimelineEventType.Users,                  TimelineEventAction.Removed,        "{!} {*AuthKey} '{authKey}' from user {user}",                   ("user",     TimelineEventValueType.User), ("authKey", TimelineEventValueType.User)) },
                { eMessages.user_deleted_authkey_from_user,                         new m(TimelineEventType.Users,                  TimelineEventAction.Removed,        "User {srcUser} {!} {*AuthKey} '{authKey}' from user {user}",    ("user",     TimelineEventValueType.User), ("srcUser", TimelineEventValueType.User), ("authKey", TimelineEventValueType.User)) },
                { eMessages.user_added_certificate,                                 new m(TimelineEventType.Certificates,           TimelineEventAction.Added,          "User {user} {!} a new {*certificate} '{cert}'",                 ("user",     TimelineEventValueType.User), ("cert", TimelineEventValueType.Certificate)) },
                { eMessages.user_updated_certificate,                               new m(TimelineEventType.Certificates,           TimelineEventAction.Updated,        "User {user} {!} {*certificate} '{cert}'",                       ("user",     TimelineEventValueType.User), ("cert", TimelineEventValueType.Certificate)) },
                { eMessages.user_edited_certificate,                                new m(TimelineEventType.Certificates,           TimelineEventAction.Edited,         "User {user} {!} {*certificate} '{cert}'",                       ("user",     TimelineEventValueType.User), ("cert", TimelineEventValueType.Certificate)) },
                { eMessages.user_deleted_certificate,                               new m(TimelineEventType.Certificates,           TimelineEventAction.Removed,        "User {user} {!} {*certificate} '{cert}'",                       ("user",     TimelineEventValueType.User), ("cert", TimelineEventValueType.Certificate)) },
                { eMessages.user_restarted_entity,                                  new m(TimelineEventType.Entities,               TimelineEventAction.Restarted,      "User {user} {!} {*entity} {entity}",                            ("user",     TimelineEventValueType.User), ("entity",     TimelineEventValueType.Entity)) },
                { eMessages.user_created_servicegroup_for_qspace,                   new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Added,          "User {user} {!} a new {*service group} {srvGroup} for quantum space {qspace}",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("srvGroup", TimelineEventValueType.ServiceGroup))},
                { eMessages.user_edited_servicegroup_for_qspace,                    new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Edited,         "User {user} {!} {*service group} {srvGroup} in quantum space {qspace}",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("srvGroup", TimelineEventValueType.ServiceGroup))},
                { eMessages.user_deleted_servicegroup_for_qspace,                   new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Removed,        "User {user} {!} {*service group} {srvGroup} from quantum space {qspace}",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("srvGroup", TimelineEventValueType.ServiceGroup))},
                { eMessages.user_purged_logs_for_qspace,                            new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Removed,        "User {user} {!Purged} {*logs} for quantum space {qspace}. Deleted {deleted} entries",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("deleted", TimelineEventValueType.Data))},
                { eMessages.certificate_renew_started,                              new m(TimelineEventType.Certificates,           TimelineEventAction.Started,        "{!} renewal process for {*certificate} {cert} (domains {meta:cert.Domains})",("cert", TimelineEventValueType.Certificate)) },
                { eMessages.certificate_renewed,                                    new m(TimelineEventType.Certificates,           TimelineEventAction.Updated,        "{*Certificate} {cert} has been {!Renewed} (domains {meta:cert.Domains})",("cert", TimelineEventValueType.Certificate)) },
                { eMessages.certificate_renewal_failed,                             new m(TimelineEventType.Certificates,           TimelineEventAction.Failed,         "{*Certificate} renewal process {!} for {cert} (domains {meta:cert.Domains}) with error '{error}'",
                                                                                                                                                                               ("cert", TimelineEventValueType.Certificate), ("error", TimelineEventValueType.Unknown)) },
                { eMessages.user_created_entitygroup,                               new m(TimelineEventType.Entities,               TimelineEventAction.Added,          "User {user} {!} a new {*entity group} {entityGroup}",           ("user", TimelineEventValueType.User), ("entityGroup", TimelineEventValueType.EntityGroup)) },
                { eMessages.user_edited_entitygroup,                                new m(TimelineEventType.Entities,               TimelineEventAction.Edited,         "User {user} {!} {*entity group} {entityGroup}",                 ("user", TimelineEventValueType.User), ("entityGroup", TimelineEventValueType.EntityGroup)) },
                { eMessages.user_deleted_entitygroup,                               new m(TimelineEventType.Entities,               TimelineEventAction.Removed,        "User {user} {!} {*entity group} {entityGroup}",                 ("user", TimelineEventValueType.User), ("entityGroup", TimelineEventValueType.EntityGroup)) },
                { eMessages.device_added_for_user,                                  new m(TimelineEventType.Devices,                TimelineEventAction.Added,          "{*Device} {device} {!} to user {user}",                         ("user", TimelineEventValueType.User), ("device", TimelineEventValueType.Device)) },
                { eMessages.user_deleted_device,                                    new m(TimelineEventType.Devices,                TimelineEventAction.Removed,        "User {user} {!} {*device} {device}",                            ("user", TimelineEventValueType.User), ("device", TimelineEventValueType.Device)) },
                { eMessages.user_enabled_device,                                    new m(TimelineEventType.Devices,                TimelineEventAction.Enabled,        "User {user} {!} {*device} {device}",                            ("user", TimelineEventValueType.User), ("device", TimelineEventValueType.Device)) },
                { eMessages.user_disabled_device,                                   new m(TimelineEventType.Devices,                TimelineEventAction.Disabled,       "User {user} {!} {*device} {device}",                            ("user", TimelineEventValueType.User), ("device", TimelineEventValueType.Device)) },
                { eMessages.user_edited_device,                                     new m(TimelineEventType.Devices,                TimelineEventAction.Edited,         "User {user} {!} {*device} {device}",                            ("user", TimelineEventValueType.User), ("device", TimelineEventValueType.Device)) },
                { eMessages.user_transfered_domain_fromto_quantum_space,            new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Transferred,    "User {user} {!} {*domain} {domain} from {src_qspace} to {dst_qspace}",("user", TimelineEventValueType.User), ("domain", TimelineEventValueType.Domain), ("src_qspace", TimelineEventValueType.QuantumSpace), ("dst_qspace", TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_purged_archives_for_qspace,                        new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Removed,        "User {user} {!Purged} {*archives} for quantum space {qspace}",  ("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace)) },
                { eMessages.user_pushed_hologram_to_quantum_space,                  new m(TimelineEventType.QuantumSpaces,          TimelineEventAction.Pushed,         "User {user} {!} {*hologram} {holoId} to {qspace} ( from {meta:holoId.Git_Branch}:{meta:holoId.Git_CommitId^16} )", ("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("holoId", TimelineEventValueType.HologramId )) },
                { eMessages.user_purged_appfsm_bucket,                              new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Removed,        "User {user} {!Purged} {*App StateMachine Bucket} {bucket} in quantum space {qspace}. Deleted {deleted} entries",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("bucket", TimelineEventValueType.AppStateMachineBucket), ("deleted", TimelineEventValueType.Data)) },
                { eMessages.user_deleted_appfsm,                                    new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Removed,        "User {user} {!} {*App StateMachine} #{fsmId} from bucket {bucket} in quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("bucket", TimelineEventValueType.AppStateMachineBucket), ("fsmId", TimelineEventValueType.AppStateMachine)) },
                { eMessages.user_enabled_appfsm_bucket,                             new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Enabled,        "User {user} {!} {*App StateMachine Bucket} {bucket} in quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("bucket", TimelineEventValueType.AppStateMachineBucket)) },
                { eMessages.user_disabled_appfsm_bucket,                            new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Disabled,       "User {user} {!} {*App StateMachine Bucket} {bucket} in quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("bucket", TimelineEventValueType.AppStateMachineBucket)) },
                { eMessages.user_paused_appfsm_bucket,                              new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Paused,         "User {user} {!} {*App StateMachine Bucket} {bucket} in quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("bucket", TimelineEventValueType.AppStateMachineBucket)) },
                { eMessages.user_resumed_appfsm_bucket,                             new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Resumed,        "User {user} {!} {*App StateMachine Bucket} {bucket} in quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("queue", TimelineEventValueType.AppStateMachineBucket)) },
                { eMessages.user_deleted_appfsm_bucket,                             new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Removed,        "User {user} {!} {*App StateMachine Bucket} {bucket} from quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("bucket", TimelineEventValueType.AppStateMachineBucket)) },
                { eMessages.user_canceled_appfsm,                                   new m(TimelineEventType.AppStateMachines,       TimelineEventAction.Canceled,       "User {user} {!} {*App StateMachine} #{fsmId} from bucket {bucket} in quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("bucket", TimelineEventValueType.AppStateMachineBucket), ("fsmId", TimelineEventValueType.AppStateMachine)) },
                { eMessages.user_cleared_appcache,                                  new m(TimelineEventType.AppCache,               TimelineEventAction.Removed,        "User {user} {!Cleared} {*AppCache} {cache} in quantum space {qspace}. Deleted {deleted} entries",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("cache", TimelineEventValueType.AppCache), ("deleted", TimelineEventValueType.Data)) },
                { eMessages.user_edited_appfeatureflag,                             new m(TimelineEventType.AppFeatureFag,          TimelineEventAction.Edited,         "User {user} {!} {*AppFeatureFlag} {feature} in quantum space {qspace}.",("user", TimelineEventValueType.User), ("qspace", TimelineEventValueType.QuantumSpace), ("feature", TimelineEventValueType.AppFeatureFlag)) },
                { eMessages.database_reset,                                         new m(TimelineEventType.System,                 TimelineEventAction.Restarted,      "{database} database has been {!Reset}, since it exceeded the limit of {dbSizeLimit} gb or available space was too low",("database", TimelineEventValueType.Data), ("dbSizeLimit", TimelineEventValueType.Unknown)) },
        };

        // The catalogue is frozen before tokenising, so the loop below reads the same read-only
        // lookup that callers see; the loop enumerates this field, so this assignment must come
        // first.
        Messages = msgs.ToFrozenEx();

        // Only the two brace characters are split points; text outside braces, including quotes,
        // colons, periods and '#', passes through as literal pieces.
        splitChars = [ '{', '}' ];
        // Filled as a mutable dictionary keyed like Messages, then frozen once every template has
        // been tokenised.
        var parsedMsgs = new Dictionary<eMessages, (string, TokenType,string?)[]>();
        // Each catalogue entry gets one token array, so PreParsedMessages ends up with the same
        // key set as Messages.
        foreach( var (key, msg) in Messages )
        {
            // Prefixing every opening brace with '>>>' marks which pieces were inside braces:
            // after the split on both braces, placeholder bodies start with '>>>' and literal text
            // does not. For example, 'User {user} {!} {*device} {device}' becomes 'User ',
            // '>>>user', ' ', '>>>!', ' ', '>>>*device', ' ', '>>>device'. RemoveEmptyEntries
            // drops the empty piece left after a template that ends with a placeholder. A literal
            // text piece that itself began with '>>>' would be read as a placeholder.
            var parts = msg.Message
                           .Replace( "{", "{>>>" )
                           .Split( splitChars, StringSplitOptions.RemoveEmptyEntries );
            // Each tuple is (text, kind, metadata). The third element is set only for meta
            // placeholders, and the text is null only for a bare {!}.
            var tkns = new List<(string, TokenType, string? )>();
            // Tokens are added in the order their pieces appear in the template, so the array
            // preserves the left-to-right layout of the message, spacing included.
            foreach (var p in parts) {
                // The order of these tests matters. The bare ">>>!" must be checked before the
                // ">>>!" prefix, and "meta:" must be checked before the plain argument fallback.
                // Any marked piece that matches none of the prefixes becomes an argument whose
                // name is the whole placeholder body, so "{fsmId}" turns into an argument
                // named "fsmId".
                if( !p.StartsWith( ">>>" ) ) tkns.Add( ( p, TokenType.Text, null ) );
                else if( p == ">>>!" ) tkns.Add( (null, TokenType.Action, null) );
                else if( p.StartsWith( ">>>!" ) ) tkns.Add( ( p[">>>!".Length..], TokenType.Action, null ) );
                else if( p.StartsWith( ">>>*" ) ) tkns.Add( (p[">>>*".Length..], TokenType.Highlight, null) );
                else if( p.StartsWith( ">>>meta:" ) )
                {
                    // For '{meta:holoId.Git_CommitId^16}' this leaves 'holoId.Git_CommitId^16'. A
                    // suffix such as '^16' stays in the body and is not interpreted here.
                    var parm = p[">>>meta:".Length..];
                    // The body is cut at the '.' by the LeftOf and RightOf helpers, both with
                    // trimming. The LeftOf part becomes the token text and the RightOf part the
                    // third element. The kind is Argument, the same as a plain placeholder, so
                    // only the non-null third element distinguishes a meta lookup. For
                    // '{meta:cert.Domains}', the token text and the metadata both come from the
                    // string 'cert.Domains'.
                    tkns.Add( (parm.LeftOf( ".", 1, 0, trim:true ), TokenType.Argument, parm.RightOf(".",trim:true)) );
                }
                else tkns.Add( (p[">>>".Length..], TokenType.Argument, null ) );
            }
            // Add would throw on a repeated key, but the keys come straight from Messages, where
            // they are already unique.
            parsedMsgs.Add( key, tkns.ToArray() );
        }

        // Frozen only after the loop completes. A template that throws while being tokenised
        // aborts type initialization instead of leaving a partly filled map.
        PreParsedMessages = parsedMsgs.ToFrozenEx();
    }
#pragma warning restore CS0618 // Type or member is obsolete

    /// <summary>
    /// Catalogue entry type used as the value of Messages; its fields are readonly and are assigned
    /// only by its constructor.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class m
    {
        /// <summary>
        /// Event category recorded for this message, for example QuantumSpaces, Devices or
        /// Certificates.
        /// </summary>
        public readonly TimelineEventType                          Type;
        /// <summary>
        /// Action recorded with the event. A bare {!} yields an Action token with null text, so for
        /// those templates this field is the only action value the entry stores.
        /// </summary>
        public readonly TimelineEventAction                        Action;
        /// <summary>
        /// Raw template text with brace placeholders; PreParsedMessages holds the tokenised form of
        /// the same string under the same key.
        /// </summary>
        public readonly string                                     Message;
        /// <summary>
        /// Keys are the names given in the constructor's tuples, such as 'user' and 'qspace'. In
        /// each catalogue entry they are written separately from the placeholder names in the
        /// template text.
        /// </summary>
        public readonly FrozenDictionary<string, TimelineEventValueType> ParameterTypes;

        /// <summary>
        /// The params array lets each catalogue entry list its (name, type) pairs inline, in any
        /// number; when none are given, types is an empty array.
        /// </summary>
        public m( TimelineEventType type, TimelineEventAction action, string msg, params (string, TimelineEventValueType)[] types )
        {
            Type           = type;
            Action         = action;
            Message        = msg;
            // The first tuple item becomes the key and the second the value. The map is then
            // frozen, so an entry's parameter set cannot change after construction.
            ParameterTypes = types.ToDictionaryEx( e => e.Item1, e => e.Item2 ).ToFrozenEx();
        }
    }


    /// <summary>
    /// Kinds of token produced when the static constructor splits templates at their braces.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum TokenType
    {
        /// <summary>
        /// Literal text from outside braces, kept verbatim with its spaces and punctuation.
        /// </summary>
        Text,
        /// <summary>
        /// Placeholder for a value, from either a plain {name} or a {meta:...} form. The meta form
        /// also carries a non-null third tuple element.
        /// </summary>
        Argument,
        /// <summary>
        /// From {!} or {!Word}. The token text is null for the bare form, and otherwise is the word
        /// after the exclamation mark, such as 'Purged'.
        /// </summary>
        Action,
        /// <summary>
        /// From {*phrase}; the token text is everything after the asterisk, such as 'quantum space'
        /// or 'App StateMachine Bucket'.
        /// </summary>
        Highlight,
    }

    /// <summary>
    /// Message catalogue keyed by eMessages, assigned once by the static constructor and read-only
    /// afterwards.
    /// </summary>
    public static readonly FrozenDictionary<eMessages, m> Messages;
    /// <summary>
    /// Token arrays, one per template, keyed the same as Messages. Each tuple holds the token text,
    /// its kind, and for a meta placeholder the RightOf part of its body, which is null for every
    /// other token.
    /// </summary>
    public static readonly FrozenDictionary<eMessages, (string, TokenType, string?)[]> PreParsedMessages;
    /// <summary>
    /// Brace characters used as split points while tokenising; being private, it is read only by
    /// the static constructor, which also assigns it before the split loop.
    /// </summary>
    private static readonly char[] splitChars;
}
