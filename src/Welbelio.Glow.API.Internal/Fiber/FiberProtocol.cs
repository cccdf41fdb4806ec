/*
 * Keeps one fixed, read-only catalogue of Fiber message types as Type handles, grouped by the bus
 * or area each belongs to. It also defines GenericResponse, a small reply holding a success flag
 * and text, which is itself listed in the catalogue. The catalogue is built once by the static
 * initializer and cannot be changed through the interface it is exposed as. The aliases at the top
 * let nested Request and Response classes from many namespaces be named by a short prefix, while
 * some groups spell out the full namespace instead.
 */
using MessagePack;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Read;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Remove;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Write;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs;
using Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex;
using ConnectivityInfo = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;
using DebuggerAttachDettach = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach;
using EntityRestart = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;
using GetPartialHologram = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram;
using OpenBlazeTunnel = Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel;
using Welbelio.Glow.API.Internal.Fiber.FileBus.Messages.FileSync;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using CollectThreadStack = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack;
using EntityAuthKeyCheck = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.EntityAuthKeyCheck;
using FetchDevCertificate = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.FetchDevCertificate;
using GetAppFeatureFlagsValues = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetAppFeatureFlagsValues;
using GetDeploymentInfo = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetDeploymentInfo;
using GetFireflyResourceMetrics = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetFireflyResourceMetrics;
using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.GetHologram;
using Hail = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Hail;
using IncidentReport = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.IncidentReport;
using LetsEncryptChallenge = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.LetsEncryptChallenge;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping;
using ServiceAuthKeyLogin = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing;
using ServiceRestart = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart;
using LogMsgBatch = Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;
using DisconnectClient = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.DisconnectClient;
using ProbeClient = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.ProbeClient;
using PushMessage = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.PushMessage;
using Welbelio.Glow.API.Internal.Photon;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber;

/// <summary>
/// Holds no state besides Types and has no methods, so the message set is defined entirely by the
/// contents and order of that one list.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)] // needs to be public for client visibility (not allowed to reference project), but hide from users
public static class FiberProtocol
{
  /// <summary>
  /// Built as a List and then wrapped by AsReadOnly in a ReadOnlyCollection. The CLR runs this
  /// initializer once, before first access to the class. readonly stops the field being reassigned,
  /// and the wrapper throws NotSupportedException on Add or Remove even if a caller casts it to
  /// IList. Entries keep the order they are written in, and nothing sorts or de-duplicates them.
  /// Inserting a type in the middle therefore moves the index of every later type, and listing a
  /// type twice leaves two entries. The group comments exist only for readers, since the list
  /// itself has no boundaries between groups.
  /// </summary>
  public static readonly System.Collections.Generic.IReadOnlyList<Type> Types = new System.Collections.Generic.List<Type>()
  {
    // low-level messages, generic
    typeof(FiberMsg),
    typeof(FiberErrorMsg),
    typeof(FiberNotFoundErrorMsg),
    typeof(FiberGenericResponse),
    typeof(FiberMsgpack),
    typeof(FiberMsgPackedWithJson),
    typeof(FiberEncapsulatedMsg),
    typeof(GenericResponse),

    // Fiber intrinsic messages
    typeof(Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages.AsyncIteratorItemBatchMsg),
    typeof(Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages.OpenStreamAnswer),
    typeof(Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages.OpenTunnelAnswer),
    typeof(Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages.ChannelManagement.FiberChannelOpenResponse),

    // Photon messages
    typeof(Welbelio.Glow.SDK.Photon),
    typeof(Welbelio.Glow.SDK.PhotonRequest),
    typeof(Welbelio.Glow.SDK.PhotonResponse),
    typeof(Welbelio.Glow.SDK.PhotonInteropRequest),
    typeof(Welbelio.Glow.SDK.PhotonInteropResponse),
    typeof(Welbelio.Glow.SDK.PhotonActionRequest),
    typeof(Welbelio.Glow.SDK.PhotonActionResponse),

    // EntityBus
    typeof(DebuggerAttachDettach.Request),
    typeof(DebuggerAttachDettach.Response),
    typeof(EntityRestart.Request),
    typeof(EntityRestart.Response),
    typeof(OpenBlazeTunnel.Request),
    typeof(OpenBlazeTunnel.Response),
    typeof(ConnectivityInfo.Request),
    typeof(ConnectivityInfo.Response),
    typeof(GetPartialHologram.Request),
    typeof(GetPartialHologram.Response),

    // FileBus
    typeof(GetFileRequest),
    typeof(GetFileSimpleRequest),
    typeof(GetFileResponse),

    // LoggingBus
    typeof(LogMsgBatch.Request),
    typeof(LogMsgBatch.Response),

    // PushBus
    typeof(PushMessage.Request),
    typeof(PushMessage.Response),
    typeof(DisconnectClient.Request),
    typeof(DisconnectClient.Response),
    typeof(ProbeClient.Request),
    typeof(ProbeClient.Response),

    // AppBus
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Read.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Read.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Write.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Write.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.InvalidationEvent.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.InvalidationEvent.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Remove.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Remove.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Touch.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Touch.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamps.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamps.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamp.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.GetTimestamp.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Increment.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.Increment.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.ListKeys.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache.ListKeys.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Lock.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Add.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.RequestJob.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJob.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJob.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.Manage.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ManageJob.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.CountJobs.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.CountJobs.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Create.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.RequestJob.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.RequestJob.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitResult.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitResult.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitStatus.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SubmitStatus.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SetFsmState.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.SetFsmState.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Manage.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.Manage.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.ManageFsm.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.ManageFsm.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.GetFSM.Response),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs.Request),
    typeof(Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedFSM.CountFSMs.Response),

    // [PHOTON EXCEPTION]
    typeof(PhotonExceptionPacked),

    // lighthouse (announcements)
    typeof(DefaultQuantumSpaceChanged),
    typeof(QuantumSpaceIsEnabledChanged),
    typeof(QuantumSpaceMaintenanceModeChanged),
    typeof(QuantumSpaceInspectModeChanged),
    typeof(MemoryCompactionRequest),
    typeof(ServiceIsEnabledChanged),
    typeof(NewDeploymentAnnouncement),
    typeof(RequiresHailAnnouncement),
    typeof(ServiceGroupChangedAnnouncement),
    typeof(EntityGroupUpdateAnnouncement),
    typeof(QuantumSpaceDeleteAnnouncement),
    typeof(QuantumSpaceUpdateAnnouncement),
    typeof(QuantumSpaceDomainTransferAnnouncement),
    typeof(EntitySuspensionUpdateAnnouncement),
    typeof(AppFeatureFlagsValueChangedAnnouncement),

    // lighthouse requests
    typeof(LetsEncryptChallenge.Request),
    typeof(LetsEncryptChallenge.Response),
    typeof(GetAppFeatureFlagsValues.Request),
    typeof(GetAppFeatureFlagsValues.Response),
    typeof(Hail.Request),
    typeof(Hail.Response),
    typeof(GetHologram.Request),
    typeof(GetHologram.Response),
    typeof(Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping.Request),
    typeof(Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.Ping.Response),
    typeof(Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing.Request),
    typeof(Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServicePing.Response),
    typeof(IncidentReport.Request),
    typeof(IncidentReport.Response),
    typeof(GetDeploymentInfo.Request),
    typeof(GetDeploymentInfo.Response),
    typeof(CollectThreadStack.Request),
    typeof(CollectThreadStack.Response),
    typeof(EntityAuthKeyCheck.Request),
    typeof(EntityAuthKeyCheck.Response),
    typeof(GetFireflyResourceMetrics.Request),
    typeof(GetFireflyResourceMetrics.Response),
    typeof(ServiceRestart.Request),
    typeof(ServiceRestart.Response),
    typeof(FetchDevCertificate.Request),
    typeof(FetchDevCertificate.Response),
    typeof(ServiceAuthKeyLogin.Request),
    typeof(ServiceAuthKeyLogin.Response),
  }.AsReadOnly();
}

/// <summary>
/// Serialised by MessagePack with explicit string keys, because the attribute turns off automatic
/// property-name keys. Each value is written into a map under the key given in its Key attribute,
/// not by position. Renaming a property leaves the wire format unchanged as long as its key string
/// stays the same. Changing a key string stops old data from being read into that property.
/// </summary>
[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class GenericResponse : Welbelio.Glow.SDK.Fiber.FiberMsg
{
  /// <summary>
  /// The interpolated string has no holes, so the key is the constant text IsSuccess. A reply that
  /// omits this key deserialises with the default false.
  /// </summary>
  [Key($"IsSuccess")]
  public bool IsSuccess { get; set; }
  /// <summary>
  /// Nothing initialises this property, so a newly built response carries null here until a caller
  /// sets it.
  /// </summary>
  [Key($"Message")]
  public string Message { get; set; }
}
