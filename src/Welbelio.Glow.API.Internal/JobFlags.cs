/*
 * Only None is defined, so JobFlags carries no options yet.
 */
using System;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[Flags]
[EditorBrowsable(EditorBrowsableState.Never)]
public enum JobFlags
	{
	None		= 0,
	};
