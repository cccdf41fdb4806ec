/*
 * Holds the static folder names for the Prism area as a read-only set built with an ordinal
 * ignore-case comparer, so any casing of its single interned entry, wwwroot, matches.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

// ReSharper disable once CheckNamespace
namespace Welbelio.Glow.API.Internal.Prism;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
    public static readonly IReadOnlySet<string> StaticFolderNamesLower = new ReadOnlySet<string>(new[]
                                                                                                     {
                                                                                                         string.Intern("wwwroot")
                                                                                                     }, StringComparer.OrdinalIgnoreCase
                                                                                                );
}
