using Microsoft.EntityFrameworkCore;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.SDK;
using Request = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport.Request;

namespace Welbelio.Glow.Lighthouse.FiberBusses.EntityBusHandlers;

public static partial class IncidentReport
{
    /// <summary>
    /// Stores the reported incident in the master database and queues it for the push worker.
    /// An enabled incident filter of the same space drops the incident when none of its set
    /// fields misses (see filterPassed). A TargetQuantumSpaceId of 0 means no space.
    /// </summary>
    public static async partial Task ReportIncident(Request req, long? AlertId, long? AppJobQueueId, Guid? AppJobId, long? AppFSMBucketId, Guid? AppFSMMachineId)
    {
        long? qSpaceId = req.TargetQuantumSpaceId != 0 ? req.TargetQuantumSpaceId : null;
        var spaceInfo = qSpaceId.HasValue ? Registry.QuantumSpaces.TryGetOrDefault(qSpaceId.Value) : null;
        var reportedByEntityId = req.GetEntityId();
        var reportedByEntityType = req.GetEntityType();
        Enum.TryParse<EntityTypes>(reportedByEntityType, true, out var reportedByEntityType2);

        // The same kind of incident from the same source and target gets the same code (stable
        // across restarts), which incident filters match with Filter_HashCode.
        long hashCode = (long)string.Join("\n", (int)req.IncidentType, req.Category, req.Title, reportedByEntityType2,
            req.TargetService, req.TargetModule, req.TargetEndpoint).ComputeSimpleUHash64();

        await using var db = Registry.DB_Master.GetDB();

        var filters = await db.IncidentFilters.AsNoTracking().Where(f => f.IsEnabled && f.QuantumSpaceId == qSpaceId).ToListAsync();
        foreach (var f in filters)
        {
            bool passed =
                filterPassed(f.Filter_HashCode, hashCode) ||
                filterPassed(f.Filter_IncidentType, req.IncidentType) ||
                filterPassed(f.Filter_Title, req.Title) ||
                filterPassed(f.Filter_Category, req.Category) ||
                filterPassed(f.Filter_Description, req.Description) ||
                filterPassed(f.Filter_Data, req.Data) ||
                filterPassed(f.Filter_DataType, req.DataType) ||
                filterPassed(f.Filter_ReportedByEntityType, reportedByEntityType2) ||
                filterPassed(f.Filter_ReportedByEntityId, reportedByEntityId) ||
                filterPassed(f.Filter_TargetService, req.TargetService) ||
                filterPassed(f.Filter_TargetModule, req.TargetModule) ||
                filterPassed(f.Filter_TargetEndpoint, req.TargetEndpoint);
            if (!passed)
                return;
        }

        var incident = new Incident()
        {
            IncidentType = req.IncidentType,
            // Sorted as the incident lists sort them (space; else user; else system), with the
            // audience PushIncident reaches for each.
            IncidentFlags = req.Flags | (qSpaceId.HasValue ? IncidentFlags.QuantumSpace | IncidentFlags.AllowQSpace
                : req.TargetUserId.HasValue ? IncidentFlags.User | IncidentFlags.NonBroadcast
                : IncidentFlags.System | IncidentFlags.AllowUsers),
            Timestamp = req.Timestamp,
            Category = req.Category,
            Title = req.Title,
            Description = req.Description,
            DataType = req.DataType,
            Data = req.Data,
            QuantumSpaceId = qSpaceId,
            UserId = req.TargetUserId,
            TargetDeploymentId = req.TargetDeploymentId,
            TargetService = req.TargetService,
            TargetModule = req.TargetModule,
            TargetEndpoint = req.TargetEndpoint,
            TargetPhotonId = req.TargetPhotonId.IsValid() ? req.TargetPhotonId.ToString() : null,
            ReportedByEntityId = reportedByEntityId,
            ReportedByEntityType = reportedByEntityType,
            ReportedByEntityType2 = reportedByEntityType2,
            HashCode = hashCode,
            Count = 1,
            AlertId = AlertId,
            AppJobQueueId = AppJobQueueId,
            AppJobId = AppJobId,
            State = IncidentStates.Active,
        };
        db.Incidents.Add(incident);
        await db.SaveChangesAsync();

        IncidentPusher.Writer.TryWrite(new incidentPushReq(incident, spaceInfo));
    }
}
