namespace Welbelio.Glow.SDK;

/// <summary>
/// Incident type, ordered by severity: a larger value is more severe, which the code relies on
/// (Max over open incidents, minimum-level notification filters, log level from the type).
/// The code base names the levels in several ways; the extra names below are the same levels.
/// The upper-case scale (LOW ... FATAL) maps one to one, in order, onto the nine levels above None.
/// Serialized as Int32.
/// </summary>
public enum IncidentTypes
{
    None = 0,
    Unknown = None,
    Safe = None,
    USER_IMPACT = None,

    Information = 1,
    LOW = Information,
    DataValidationInformation = Information,

    ActionRequired = 2,
    INFO = ActionRequired,

    Warning = 3,
    WARNING = Warning,
    MINOR = Warning,
    DataValidationWarning = Warning,
    PerformanceWarning = Warning,
    DiskInsufficientSpaceAvailable = Warning,

    MaLiAlert = 4,
    MEDIUM = MaLiAlert,

    SecurityAlert = 5,
    Security = SecurityAlert,
    MAJOR = SecurityAlert,

    Blocked = 6,
    CRITICAL = Blocked,

    ServiceException = 7,
    HIGH = ServiceException,
    Default = ServiceException,
    ProgrammaticThread = ServiceException,
    ModuleAction = ServiceException,

    Error = 8,
    ERROR = Error,
    SEVERE = Error,
    Exception = Error,
    DataValidationError = Error,
    LogicalError = Error,
    CoreSystem_Error = Error,
    Entity_InternalError = Error,
    L200_Exception = Error,
    AppStateMachineFailure = Error,
    MajorIssue = Error,
    SrvOutage = Error,

    Fatal = 9,
    FATAL = Fatal,
    FatalException = Fatal,
    Critical = Fatal,
}
