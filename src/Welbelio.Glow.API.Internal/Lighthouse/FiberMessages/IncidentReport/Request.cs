/*
 * Carries one incident report as a MessagePack map keyed by property name. It describes what
 * happened and when, a title with optional description, and a typed data payload. It also names
 * the target the report concerns, from quantum space down to endpoint and photon id.
 */
using System;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : Welbelio.Glow.SDK.Fiber.FiberMsg
{
    [Key("IncidentType")]
    public Welbelio.Glow.SDK.IncidentTypes IncidentType { get; set; }

    [Key("Timestamp")]
    public DateTime Timestamp { get; set; }

    [Key("Flags")]
    public Welbelio.Glow.SDK.IncidentFlags Flags { get; set; }


    [Key("Category")]
    public string? Category { get; set; }

    /// <summary>
    /// Title and DataType are non-nullable but have no initializer, so they stay null until
    /// assigned.
    /// </summary>
    [Key("Title")]
    public string Title { get; set; }

    [Key("Description")]
    public string? Description { get; set; }

    [Key("DataType")]
    public string DataType { get; set; }

    [Key("Data")]
    public string? Data { get; set; }


    /// <summary>
    /// The only numeric target that is always present; the user and deployment ids are nullable and
    /// may be sent as nil.
    /// </summary>
    [Key("TargetQuantumSpaceId")]
    public long TargetQuantumSpaceId { get; set; }

    [Key("TargetUserId")]
    public long? TargetUserId { get; set; }

    [Key("TargetDeploymentId")]
    public long? TargetDeploymentId { get; set; }


    [Key("TargetService")]
    public string? TargetService { get; set; }

    [Key("TargetModule")]
    public string? TargetModule { get; set; }

    [Key("TargetEndpoint")]
    public string? TargetEndpoint { get; set; }



    [Key("TargetPhotonId")]
    public PhotonId TargetPhotonId { get; set; }
}
