using System.ComponentModel;

namespace Welbelio.Glow.Reactor.Debugger
{
  /// <summary>
  /// Process exit codes. Zero means success, and failures start at 100. Values are explicit, so
  /// reordering members keeps them the same. 112 is not assigned.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  public enum ErrorCodes
  {
    /// <summary>
    /// It means no error occured
    /// </summary>
    None = 0,

    /// <summary>
    /// The assembly provided was not found
    /// </summary>
    AssemblyNotFound = 100,

    /// <summary>
    /// The absolute path of the assembly provided was not found
    /// </summary>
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

    LoadFromHologramFailed = 113,
    SubServiceClosed = 114,
    ForcesShutDown_AfterException = 115

  }
}
