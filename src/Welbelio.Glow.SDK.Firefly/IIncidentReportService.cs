using System.Runtime.CompilerServices;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Reports an incident of the running service; the host registers the implementation. The target
/// values narrow whom the incident concerns; a null category is derived from the caller.
/// </summary>
public interface IIncidentReportService
{
    Task<bool> ReportIncident(
        IncidentTypes type
        , string title
        , string description
        , object? data
        , string? category = null
        , string? TargetUser = null
        , string? TargetModule = null
        , string? TargetAction = null
        , PhotonId TargetPhotonId = default(PhotonId)
        , bool IsEntitySpecific = false
        , bool IsDeploymentIdSpecific = false
        , [CallerFilePath] string? callerFilePath = null
        , [CallerMemberName] string? callerMemberName = null);
}
