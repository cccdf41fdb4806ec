/*
 * Names the service's failure reasons as fixed integer codes, with zero standing for no error.
 */
namespace Welbelio.Glow.Debugger.FireflySrv;

public enum ErrorCodes
{
    None = 0,

    /// <summary>
    /// Failure codes run without gaps from 100 to 111, each value distinct.
    /// </summary>
    AssemblyNotFound = 100,
    AssemblyAbsolutePathNotFound = 101,
    ArgumentParsingFailed = 102,
    CouldNotFindParentProcess = 103,
    ForcesShutDown = 104,
    HologramCompilationFailed = 105,
    CouldNotCreateSystemFiber = 106,
    CouldNotConnectSystemFiber = 107,
    CouldNotActivateHologram = 108,
    CouldNotDetectQuantumSpaceId = 109,
    CouldNotStartService = 110,
    CouldNotStartServiceUnhandledException = 111,
}
