/*
 * Lists the process exit codes for Lighthouse startup outcomes.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse;

[EditorBrowsable(EditorBrowsableState.Never)]
public enum LighthouseExitCodes
	{
	Normal								= 0,
	/// <summary>
	/// StartupCancelled shares 0 with Normal, so exit code 0 cannot tell a cancelled startup from a
	/// normal one.
	/// </summary>
	StartupCancelled					= 0,
	UnhandledExceptionDuringStartup		= 1,
	SecondaryModeInvalidLicenseType		= 2,
	SecondaryModeInvalidDBEngine		= 3,
	PrimaryCannotBeEphemeral			= 4,
	};
