/*
 * Defines a numbered set of error codes: zero for no error, one through twenty-four for specific
 * failures, and a separate value of one hundred.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Base.Deploy;

/// <summary>
/// Setting EditorBrowsable to Never hides the enum from IntelliSense completion in editors that
/// honor the attribute, but code can still use it.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public enum ErrorCodes
{
    /// <summary>
    /// Zero is also the default value of any ErrorCodes field that has not been assigned.
    /// </summary>
    None = 0,
    InvalidArguments_QuantumSpaceName = 1,
    InvalidArguments_Username = 2,
    InvalidArguments_InputFilePath = 3,
    InvalidArguments_InputFilePath_DoesNotExits = 4,
    InvalidArguments_ConnectionString = 5,
    InvalidArguments_Build = 6,
    InvalidArguments_DeployConfigs = 7,
    InvalidArguments_BadInput = 8,
    ConnectionString_ParseFailed = 9,
    ConnectionToLighthouseFailed = 10,
    LighthouseConnectionSetupFailed = 11,
    CouldNotOpenQuantumSpaceChannel = 12,
    CouldNotGetDeployedHologram = 13,
    CouldNotDeserializeDeployedHologram = 14,
    CompileHologramFailed = 15,
    ConfigurationApplyFailed = 16,
    DeployUnhandledException = 17,
    RolloutFailed = 18,
    LighthousePublicKeyFileNotFound = 19,
    LighthousePublicKeyFileInvalid = 20,
    HologramExportFailed = 21,
    CouldNotDownloadHologram = 22,
    CouldNotDownloadConfigMap = 23,
    CouldNotDeserializeConfigMap = 24,

    /// <summary>
    /// This value sits apart from the consecutive range, so new specific codes can follow
    /// twenty-four without colliding with it.
    /// </summary>
    DeployFailed = 100
}
