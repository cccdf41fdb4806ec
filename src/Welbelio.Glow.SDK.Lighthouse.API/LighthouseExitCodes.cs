/*
 * Names the process exit codes, which run from 0 to 4.
 */
namespace Welbelio.Glow.SDK.Lighthouse.API
{
    public enum LighthouseExitCodes
    {
        Normal                                  = 0,

        /// <summary>
        /// Shares 0 with Normal, so an exit code of 0 cannot tell the two apart.
        /// </summary>
        StartupCancelled                        = 0,
        UnhandledExceptionDuringStartup         = 1,

        SecondaryModeInvalidLicenseType         = 2,
        SecondaryModeInvalidDBEngine            = 3,

        PrimaryCannotBeEphemeral                = 4,
    }
}
