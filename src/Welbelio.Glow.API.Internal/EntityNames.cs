/*
 * Maps entity kinds between three forms: full type names, two-letter prefixes that start entity
 * ids, and the SDK's EntityTypes enum. Lookups by prefix use case-insensitive dictionaries, while
 * conversion to the enum accepts only the exact constant or its all-lowercase spelling.
 * GetEntityType and GetEntitySDKType chain these: an id's first two characters give a type name,
 * which ToSdk turns into an enum value. GetInternedEntityType returns the shared constant instance
 * for a name given in any casing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class EntityNames
    {
        /// <summary>
        /// Full type names; these are also the values the prefix lookup returns, so ToSdk receives
        /// exactly these spellings from GetEntitySDKType.
        /// </summary>
        public const string GenericClient      = "GenericClient";
        public const string Firefly            = "Firefly";
        public const string Prism              = "Prism";
        public const string Kaleidoscope       = "Kaleidoscope";
        public const string Lighthouse         = "Lighthouse";
        public const string Blaze              = "Blaze";
        public const string Reactor            = "Reactor";
        public const string ReactorDebugger    = "ReactorDebugger";

        /// <summary>
        /// Two-letter prefixes; GetEntityType reads exactly the first two characters of an id, so
        /// each entry must stay two characters long to be found.
        /// </summary>
        public const string Abbreviated_GenericClient   = "GC";
        public const string Abbreviated_Firefly         = "FF";
        public const string Abbreviated_Prism           = "PR";
        public const string Abbreviated_Kaleidoscope    = "KS";
        public const string Abbreviated_Lighthouse      = "LH";
        public const string Abbreviated_Blaze           = "BZ";
        public const string Abbreviated_Reactor         = "RR";
        public const string Abbreviated_ReactorDebugger = "RD";

        /// <summary>
        /// Type name to prefix, ignoring case on keys; it holds all eight kinds and is the table
        /// the static constructor walks.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> EntityType2Abbreviated =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                {GenericClient,Abbreviated_GenericClient},
                {     Firefly,Abbreviated_Firefly},
                {     Prism,Abbreviated_Prism},
                {     Kaleidoscope,Abbreviated_Kaleidoscope},
                {     Lighthouse,Abbreviated_Lighthouse},
                {     Blaze,Abbreviated_Blaze},
                {     Reactor,Abbreviated_Reactor},
                {ReactorDebugger,Abbreviated_ReactorDebugger}
            }.AsReadOnly();

        /// <summary>
        /// Reverse map from prefix to type name; keys ignore case, so an id starting with "ff"
        /// resolves the same as one starting with "FF".
        /// </summary>
        public static readonly IReadOnlyDictionary<string, string> Abbreviated2EntityType =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                {Abbreviated_GenericClient,     GenericClient},
                {Abbreviated_Firefly,           Firefly},
                {Abbreviated_Prism,             Prism},
                {Abbreviated_Kaleidoscope,      Kaleidoscope},
                {Abbreviated_Lighthouse,        Lighthouse},
                {Abbreviated_Blaze,             Blaze},
                {Abbreviated_Reactor,           Reactor},
                {Abbreviated_ReactorDebugger,   ReactorDebugger},
            }.AsReadOnly();

        /// <summary>
        /// Runs once before first use of the class; interns every name and prefix, plus the
        /// WeakIntern result of each.
        /// </summary>
        static EntityNames() //Intern Names
        {
            foreach(KeyValuePair<string, string> entry in EntityType2Abbreviated)
            {
                string.Intern(entry.Key);
                string.Intern(entry.Key.WeakIntern());
                string.Intern(entry.Value);
                string.Intern(entry.Value.WeakIntern());
            }
        } 

        /// <summary>
        /// Matches only the exact constant or its all-lowercase form, so "PRISM" or "pRism" give
        /// Undefined. GenericClient and Blaze have no case here and also give Undefined.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static EntityTypes ToSdk(string entityName) => entityName switch
        {
            Prism       or "prism"        => EntityTypes.Prism,
            Kaleidoscope or "kaleidoscope" => EntityTypes.Kaleidoscope,
            Firefly     or "firefly"      => EntityTypes.Firefly,
            Lighthouse  or "lighthouse"   => EntityTypes.Lighthouse,
            Reactor     or "reactor"      => EntityTypes.Reactor,
            ReactorDebugger or "reactordebugger" => EntityTypes.ReactorDebugger,
            _                             => EntityTypes.Undefined,
        };

        /// <summary>
        /// Inverse of ToSdk for the six mapped kinds; Undefined or any other value gives null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string FromSdk(EntityTypes type) => type switch
        {
            EntityTypes.Prism       => EntityNames.Prism,
            EntityTypes.Kaleidoscope => EntityNames.Kaleidoscope,
            EntityTypes.Firefly     => Firefly,
            EntityTypes.Lighthouse  => EntityNames.Lighthouse,
            EntityTypes.Reactor     => Reactor,
            EntityTypes.ReactorDebugger => ReactorDebugger,
            _                       => null
        };

        /// <summary>
        /// Example: "FF12ab" takes prefix "FF" and gives "Firefly". Blank ids and ids shorter than
        /// two characters return null before any lookup; an unknown prefix gets the lookup's
        /// default.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetEntityType(string EntityId)
        {
            if (string.IsNullOrWhiteSpace(EntityId) || EntityId.Length<2)
                return null; //Invalid EntityId
            return Abbreviated2EntityType.TryGetOrDefaultReadonly(EntityId.Substring(0, 2));
        }

        /// <summary>
        /// Example: "BZ01" gives "Blaze", which ToSdk turns into Undefined because it has no Blaze
        /// case; ids starting with "GC" end the same way.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static EntityTypes GetEntitySDKType(string EntityId)
        {
            if(string.IsNullOrWhiteSpace(EntityId) || EntityId.Length<2)
                return EntityTypes.Undefined; //Invalid EntityId
            return ToSdk(Abbreviated2EntityType.TryGetOrDefaultReadonly(EntityId.Substring(0, 2)));
        }

        /// <summary>
        /// On a case-insensitive match it returns the constant's own instance, so "firefly" gives
        /// the Firefly constant; GenericClient is not listed and, like any unknown name, comes back
        /// unchanged, and null stays null.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetInternedEntityType(string EntityType) => EntityType is null ? null :
                                                                             string.Equals(EntityType, Lighthouse, StringComparison.OrdinalIgnoreCase)      ? Lighthouse :
                                                                             string.Equals(EntityType, Firefly, StringComparison.OrdinalIgnoreCase)            ? Firefly :
                                                                             string.Equals(EntityType, Prism, StringComparison.OrdinalIgnoreCase)              ? Prism :
                                                                             string.Equals(EntityType, Kaleidoscope, StringComparison.OrdinalIgnoreCase)       ? Kaleidoscope :
                                                                             string.Equals(EntityType, Blaze, StringComparison.OrdinalIgnoreCase)              ? Blaze :
                                                                             string.Equals(EntityType, Reactor, StringComparison.OrdinalIgnoreCase)              ? Reactor :
                                                                             string.Equals(EntityType, ReactorDebugger, StringComparison.OrdinalIgnoreCase)      ? ReactorDebugger :
                                                                             EntityType;
    }
}
