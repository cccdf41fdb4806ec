/*
 * MessagePack reply listing incidents split into four lists by state: Active, InReview, Resolved
 * and Archived. Each entry is an IncidentDescriptor holding when and what was reported, who
 * reported it, what it targets, a count, and optional links to an alert and an app job.
 * TotalIncidentCount is a separate int field and is not computed from the lists here.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using MessagePack;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Incidents.List;


[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response(): SafeType{

	[Key("IsSuccess")]
	public bool IsSuccess {get;set;}
	[Key("IsPermissionDenied")]
	public bool IsPermissionDenied {get;set;}
	[Key("Message")]
	public string? Message {get;set;}
	[Key("TotalIncidentCount")]
	public int TotalIncidentCount {get;set;}
	/// <summary>
	/// The four lists have no initializers and are null on a new instance until they are assigned
	/// or deserialized.
	/// </summary>
	[Key("Active")]
	public List<IncidentDescriptor> Active {get;set;}
	[Key("InReview")]
	public List<IncidentDescriptor> InReview {get;set;}
	[Key("Resolved")]
	public List<IncidentDescriptor> Resolved {get;set;}
	[Key("Archived")]
	public List<IncidentDescriptor> Archived {get;set;}

	/// <summary>
	/// Nested descriptor type; its fields mirror the Filter_ criteria used by incident filters.
	/// </summary>
	[MessagePackObject]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class IncidentDescriptor(): SafeType{

		[Key("Id")]
		public long Id {get;set;}
		[Key("Timestamp")]
		public DateTime Timestamp {get;set;}
		[Key("Type")]
		public IncidentTypes Type {get;set;}
		[Key("Flags")]
		public IncidentFlags Flags {get;set;}
		[Key("Category")]
		public string? Category {get;set;}
		[Key("Title")]
		public string? Title {get;set;}
		[Key("Description")]
		public string? Description {get;set;}
		[Key("DataType")]
		public string? DataType {get;set;}
		[Key("Data")]
		public string? Data {get;set;}
		[Key("ReportedByEntityType")]
		public EntityTypes ReportedByEntityType {get;set;}
		[Key("ReportedByEntityId")]
		public string? ReportedByEntityId {get;set;}
		[Key("TargetDeploymentId")]
		public long? TargetDeploymentId {get;set;}
		[Key("TargetService")]
		public string? TargetService {get;set;}
		[Key("TargetModule")]
		public string? TargetModule {get;set;}
		[Key("TargetEndpoint")]
		public string? TargetEndpoint {get;set;}
		[Key("TargetRayId")]
		public string? TargetRayId {get;set;}
		[Key("TargetPhotonId")]
		public string? TargetPhotonId {get;set;}
		/// <summary>
		/// Count is a long, wider than the int totals of the outer message.
		/// </summary>
		[Key("Count")]
		public long Count {get;set;}
		[Key("AlertId")]
		public long? AlertId {get;set;}
		[Key("AlertName")]
		public string? AlertName {get;set;}
		[Key("IsAlertActive")]
		public bool IsAlertActive {get;set;}
		[Key("AppJobQueueId")]
		public long? AppJobQueueId {get;set;}
		/// <summary>
		/// Nullable Guid, unlike the long ids used elsewhere in the descriptor.
		/// </summary>
		[Key("AppJobId")]
		public Guid? AppJobId {get;set;}
	}
}
