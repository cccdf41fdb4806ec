/*
 * Process exit codes; Ok is an alias of Success, both being 0.
 */
namespace Welbelio.Glow.Kaleidoscope
{
    public enum ExitCodes
    {
        Success = 0,
        Ok = Success,
        UnknownStartupError = 1,
        LocalSystemfiberDisconnected = 100,
        KILL_DoNotRestartServiceSignal = 143
    }
}
