using global::Welbelio.Database;
using global::Welbelio.Glow.API.Internal.Lighthouse.QuantumSpacePermissions;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.AppConfigs.RegisteredSolutions.Clusters.Queues;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.Deployments;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.Deployments.Downloadables;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.DeploymentSnapshots;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.FCMSimulations;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.Instances;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.Instances.InstanceLogHologram;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.Instances.Uplinks;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.Instances.Uplinks.ClusterQueues;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Apps.Deployable.Metrics;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.previews;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppMicroflow;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.IterationHistory;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.PublishFSM;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.SignalFSM;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.UpdateTimeoutFSM;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.ApplicationKeys;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Deprecated;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Deprecated.PresetConfigs;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Deprecated.PresetConfigs.Apply;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Deprecated.PresetScript;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Deprecated.ScriptExperimental;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.Deprecated.TuningExperimental;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.RegisteredSolution;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.AppGroup;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Components.ApplicationServices;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Custom;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.CaptchaRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.CaptchaRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.ImageRedirectRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.ImageRedirectRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.PageRedirectRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.PageRedirectRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.RateLimitRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.RateLimitRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.ReplaceChildNodeValueRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.ReplaceChildNodeValueRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.ReverseResponseProxyRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.ReverseResponseProxyRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.TemplateMacrosRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.TemplateMacrosRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.UserAgentCheckRule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Domains.Rules.UserAgentCheckRule.Components;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.InstanceLogHologram;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Rules;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.CET.Uplinks;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.EnvVault;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.ImageBuilds;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.KaleidoscopeConnectors;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.KaleidoscopeConnectors.EnvPortal;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.KaleidoscopeConnectors.FiaccoSecuritySuite;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.KaleidoscopeConnectors.VirtualFileSystem;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.KaleidoscopeConnectors.VirtualFileSystem.FileExplorer;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Monitoring.Infrastructure;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Monitoring.PublicAppInstances;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.NotificationServices.Jira;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.NotificationServices.Slack;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.NotificationServices.Trello;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.NotificationServices.Webhook;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.NotificationServices.Webhook.Services;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Deployment.Instances.Imprints;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Deployment.Instances.Snapshots;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Deployment.Instances.Snapshots.RestoreSource;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Deployment.Schedule;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Deployment.Volumes;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Domain;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Health;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Load;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.Secrets;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.SimpleNFS;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.UptimePool;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Services.UptimePool.MonitoringIntegration;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.SSL;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Timeline;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.QuantumSpace;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.Authentication;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.Credentials.AuthorizationSession;
using global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.User.OrganizationCluster.Credentials;
using global::Welbelio.Glow.API.Internal.Lighthouse.Timeline;
using global::Welbelio.Glow.Authentication;
using global::Welbelio.Glow.Base.Data;
using global::Welbelio.Glow.Base.Data.Users.Accounts;
using global::Welbelio.Glow.Blob;
using global::Welbelio.Glow.CAManager;
using global::Welbelio.Glow.CET;
using global::Welbelio.Glow.CET.Core;
using global::Welbelio.Glow.CET.Domain.Core;
using global::Welbelio.Glow.CET.DomainInspector;
using global::Welbelio.Glow.Credentials;
using global::Welbelio.Glow.DeadPool;
using global::Welbelio.Glow.DeadPool.Components.Server.Node.qSpace.DomainRules.ReverseResponseProxyRule.Templates.Settings;
using global::Welbelio.Glow.DeadPool.Components.Server.Node.qSpace.DomainRules.TemplateMacrosRule;
using global::Welbelio.Glow.DeadPool.Components.Server.Node.qSpace.DomainRules.TemplateMacrosRule.Components;
using global::Welbelio.Glow.DeadPool.Components.Server.Node.qSpace.KaleidoscopeConnectors.FiaccoSecuritySuite.Messages.CreateRule;
using global::Welbelio.Glow.DeadPool.Components.Server.Node.qSpace.KaleidoscopeConnectors.VirtualFileSystem.Actions.FileExplorer;
using global::Welbelio.Glow.DeadPool.Messages.Node.qSpace.ReverseResponseProxyRule;
using global::Welbelio.Glow.DeadPool.Messages.Node.qSpace.ReverseResponseProxyRule.TestUrlModification;
using global::Welbelio.Glow.Docker.API.Local;
using global::Welbelio.Glow.Docker.API.Local.Components.Containers.Commands;
using global::Welbelio.Glow.Docker.API.Local.Components.Images.Commands;
using global::Welbelio.Glow.ExceptionRecord;
using global::Welbelio.Glow.ExceptionRecord.ExceptionRecordComponent;
using global::Welbelio.Glow.Lighthouse.AppDataDatabase;
using global::Welbelio.Glow.Lighthouse.Blob;
using global::Welbelio.Glow.Lighthouse.CATestDatabase;
using global::Welbelio.Glow.Lighthouse.CATestDatabase.ChallengeExecLogs;
using global::Welbelio.Glow.Lighthouse.MasterDatabase;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeploymentInstanceEvents;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeploymentInstanceIterationLogReports;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeployments;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeployments.DockerContainerStats;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeployments.DockerDaemon;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeployments.DomainEntryExecLogs;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeployments.Downloadables;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeployments.Nodes;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.AppDeployments.UpstreamExecLogsP;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.RegisteredSolutions;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.RegisteredSolutions.ApplicationMessages;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.RegisteredSolutions.ApplicationSignature;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.RegisteredSolutions.ExceptionSessions;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.SecurityLog;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.SecurityProxy;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Models.SecurityProxy.Httpx;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.ScriptExecutionLog;
using global::Welbelio.Glow.Lighthouse.MasterDatabase.Services.Secrets;
using global::Welbelio.Glow.Lighthouse.ProcessControl.API;
using global::Welbelio.Glow.Lighthouse.RegisteredSolutionsDatabase.Snapshot;
using global::Welbelio.Glow.Lighthouse.Services.ApplicationSignature;
using global::Welbelio.Glow.Lighthouse.Services.Authentication;
using global::Welbelio.Glow.Lighthouse.Services.Authentication.Services.AuthorizeSession;
using global::Welbelio.Glow.Lighthouse.Services.Authentication.Services.Totp;
using global::Welbelio.Glow.Lighthouse.Services.Authorization;
using global::Welbelio.Glow.Lighthouse.Services.Cache;
using global::Welbelio.Glow.Lighthouse.Services.DeploymentMonitoring;
using global::Welbelio.Glow.Lighthouse.Services.DeploymentMonitoring.Uplinks;
using global::Welbelio.Glow.Lighthouse.Services.DistributedFSM;
using global::Welbelio.Glow.Lighthouse.Services.DockerServices;
using global::Welbelio.Glow.Lighthouse.Services.DomainEntryExecLog;
using global::Welbelio.Glow.Lighthouse.Services.EnvPortal;
using global::Welbelio.Glow.Lighthouse.Services.FCM;
using global::Welbelio.Glow.Lighthouse.Services.Hologram;
using global::Welbelio.Glow.Lighthouse.Services.Hologram.Exporters;
using global::Welbelio.Glow.Lighthouse.Services.Hologram.Filters;
using global::Welbelio.Glow.Lighthouse.Services.Instance;
using global::Welbelio.Glow.Lighthouse.Services.InstanceLogHologram;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Dynamic;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Dynamic.Document;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Dynamic.Media;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Kreator;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Kreator.Models;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Queue;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Queue.Config;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Queue.Reverse;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Queue.Surface;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.Vault;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Access;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Explorer;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Impact;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.MountFS;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.MountFS.Instance;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.MountFS.Instance.Uplink;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.QSpaceCacheFS;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.CA.Notice;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.CA.Notice.ApplicationKey;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.CA.Notice.Detail;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.CA.Notice.Detail.Exception;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.CA.Session;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Folders;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance.MonitorVisualization;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance.MonitorVisualization.Components;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance.MonitorVisualization.Components.Chart;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance.MonitorVisualization.Components.Chart.OtelExp;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance.MonitorVisualization.Components.Heatmap;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance.MonitorVisualization.Components.RadialBar;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Instance.MonitorVisualization.Components.Text;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Sources.Solutions;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Storage;
using global::Welbelio.Glow.Lighthouse.Services.KaleidoscopeConnectors.VirtualFileSystem.Storage.Patches;
using global::Welbelio.Glow.Lighthouse.Services.KreatorPresetSubmissions;
using global::Welbelio.Glow.Lighthouse.Services.LoadBalancers;
using global::Welbelio.Glow.Lighthouse.Services.MetricsService;
using global::Welbelio.Glow.Lighthouse.Services.MonitoringIntegration;
using global::Welbelio.Glow.Lighthouse.Services.MonitoringIntegration.RemoteProbe.MetricPush;
using global::Welbelio.Glow.Lighthouse.Services.NameService;
using global::Welbelio.Glow.Lighthouse.Services.NearcastService;
using global::Welbelio.Glow.Lighthouse.Services.Notification.Http;
using global::Welbelio.Glow.Lighthouse.Services.Notification.Slack;
using global::Welbelio.Glow.Lighthouse.Services.QSpaceMetrics;
using global::Welbelio.Glow.Lighthouse.Services.QuantumSpaceComponents;
using global::Welbelio.Glow.Lighthouse.Services.RegisteredSolutions;
using global::Welbelio.Glow.Lighthouse.Services.RequestLogger;
using global::Welbelio.Glow.Lighthouse.Services.RequestLogger.MasterDatabase.Models;
using global::Welbelio.Glow.Lighthouse.Services.RequestLogger.QuestDB;
using global::Welbelio.Glow.Lighthouse.Services.RequestLogger.QuestDB.Filters;
using global::Welbelio.Glow.Lighthouse.Services.SecurityLog;
using global::Welbelio.Glow.Lighthouse.Services.Slack;
using global::Welbelio.Glow.Lighthouse.Services.Subscription;
using global::Welbelio.Glow.Lighthouse.Services.SubscriptionPool;
using global::Welbelio.Glow.Lighthouse.Services.Timeline;
using global::Welbelio.Glow.Lighthouse.Services.Timeline.Database;
using global::Welbelio.Glow.Lighthouse.Services.Timeline.Database.Models;
using global::Welbelio.Glow.Lighthouse.Services.Timeline.Database.Models.Metadata;
using global::Welbelio.Glow.Lighthouse.SPChannelServer.Channels;
using global::Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection.qSpace.qSpaceChannel.StateMachines;
using global::Welbelio.Glow.SDK;
using global::Welbelio.Glow.SDK.Abstractions;
using global::Welbelio.Glow.SDK.Fiber.Abstractions;
using global::Welbelio.Glow.SDK.Hologram;
using global::Welbelio.Glow.SDK.Photons;
using global::Welbelio.Glow.Tracking;
using global::Welbelio.SPChannel.Channels.AbstractSPChannel;
using global::Welbelio.SPChannel.Channels;
using global::EFCoreSecondLevelCacheInterceptor;
using global::Microsoft.EntityFrameworkCore;
using global::System;
using global::System.Collections.Generic;
using global::System.Data.Common;
using global::System.Linq;
using global::System.Linq.Expressions;
using global::System.Threading;
using global::System.Threading.Tasks;
using global::System.Text.Json;
using global::System.Text.RegularExpressions;
using CancelFSMMessages = global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.CancelFSM;
using DeleteFSMMessages = global::Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.DeleteFSM;

namespace Welbelio.Glow.Lighthouse.SPChannelServer.UserConnection
{
    internal sealed partial class qSpaceChannel : CustomAsyncChannel
    {
        /// <summary>
        /// Cancels one workflow instance in a bucket of this qSpace. Every outcome, including a
        /// thrown exception, comes back as a Response with IsSuccess set. Nothing is thrown to the
        /// channel.
        /// </summary>
        async Task<CancelFSMMessages.Response> handle_qSpace_App_AppStateMachines_CancelFSM(CancelFSMMessages.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // This must stay the first step so that a user without the permission never
                // reaches the database or the FSM service. The catch below turns a
                // PermissionDeniedException into a reply with IsPermissionDenied set.
                await CheckPermission(App_AppStateMachinePermissions.CancelFSM);
                // This copies the id into a local, so the query lambda captures a plain long
                // instead of the channel instance. The same value is reused for the timeline
                // entry.
                long _qSpaceId = qSpaceId;

                // The context is disposed when the method leaves, including on the early returns
                // and when an exception goes to the catch.
                await using var db = Registry.DB_AppData.GetDB();

                long queueId = req.BucketId;
                // GetAppFSMBuckets needs a slot. Without one there is nothing to look up, so this
                // returns a failure instead of letting SlotId.Value throw.
                if(qSpace.SlotId == null)
                    return new CancelFSMMessages.Response { IsSuccess = false, Message = "No slot id for qspace" };
                int slotId = qSpace.SlotId.Value;

                // Both conditions are required. Matching on Id alone would let a caller name a
                // bucket that belongs to another qSpace. With the qSpace filter, such an id finds
                // no row and ends as "Queue not found".
                var q_ = db
                    .GetAppFSMBuckets(slotId)
                    .Where(e => e.QuantumSpaceId == (long?)_qSpaceId && e.Id == queueId)
                    .Select(e => new
                    {
                        ServiceName = e.ServiceName,
                        QueueName = e.Name,
                        Scope = e.Scope
                    })
                ;

                // The result is held in the second-level cache for an absolute 25 ms. For example,
                // two requests for the same bucket 10 ms apart read the database once. A bucket
                // that is removed or renamed can still be returned until those 25 ms pass.
                var queue = await q_
                    .Cacheable(CacheExpirationMode.Absolute, TimeSpan.FromMilliseconds(25))
                    .FirstOrDefaultAsync(cancellationToken);

                // This is null when no bucket has this id within this qSpace. The reply is a
                // failure and no timeline entry is written.
                if(queue == null)
                    return new CancelFSMMessages.Response { IsSuccess = false, Message = "Queue not found" };

                // The FSM service addresses the bucket by service name plus queue name, not by the
                // bucket id, which is why the lookup above is needed. A false status comes with a
                // message that is passed to the client unchanged.
                var (status, msg) = await Registry.AppDistributedFSM.Cancel(
                    qSpaceId,
                    queue.ServiceName,
                    queue.QueueName,
                    req.FSMId,
                    cancellationToken
                );

                // Returning here means the timeline only records cancels that the FSM service
                // reported as successful.
                if(status == false)
                    return new CancelFSMMessages.Response { IsSuccess = false, Message = msg };

                // The bucket label is "service:queue" when ServiceName is set, otherwise just the
                // queue name, because a null interpolates as empty. For example, "billing" and
                // "jobs" give "billing:jobs", and a null service with "jobs" gives "jobs". The
                // entry goes to the master database, not the app-data context above. If this
                // submission throws, the catch reports failure even though the cancel has already
                // taken effect.
                await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, eMessages.qSpace_App_StateMachines_CancelFSM)
                    .WithValue_User("user", User)
                    .WithValue_QuantumSpace("qspace", qSpace)
                    .WithValue("bucket", $"{(queue.ServiceName != null ? queue.ServiceName + ":" : null)}{queue.QueueName}")
                    .WithValue("fsmId", req.FSMId.ToStringInvariant())
                    .ForDeploymentId(qSpace.DeploymentId)
                    .SubmitAsync(Registry.DB_Master);

                // Success is reported only after both the cancel and the timeline write have
                // completed.
                return new CancelFSMMessages.Response { IsSuccess = true };
            }
            catch(Exception ex)
            {
                // A permission denial is an expected outcome, so only other exceptions are passed
                // to DebugEx.Assert.
                if(ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception");
                // The inner exception's message is preferred when there is one, and this goes down
                // one level only. IsPermissionDenied lets the client tell a denial apart from
                // other failures, which only have IsSuccess false.
                return ex switch
                {
                    PermissionDeniedException pe => new CancelFSMMessages.Response
                    {
                        IsSuccess = false,
                        IsPermissionDenied = true,
                        Message = pe.InnerException?.Message ?? pe.Message
                    },
                    _ => new CancelFSMMessages.Response
                    {
                        IsSuccess = false,
                        Message = ex.InnerException?.Message ?? ex.Message
                    },
                };
            }
        }
        /// <summary>
        /// Removes one workflow instance from a bucket of this qSpace. The steps and failure
        /// replies are the same as in the cancel handler. The removal also returns a schedule id,
        /// which is recorded in the timeline.
        /// </summary>
        async Task<DeleteFSMMessages.Response> handle_qSpace_App_AppStateMachines_DeleteFSM(DeleteFSMMessages.Request req, CancellationToken cancellationToken)
        {
            try
            {
                // This check comes before any lookup or removal, for the same reason as in the
                // cancel handler.
                await CheckPermission(App_AppStateMachinePermissions.DeleteFSM);
                // This local is captured by the query lambda and reused for the timeline entry.
                long _qSpaceId = qSpaceId;

                await using var db = Registry.DB_AppData.GetDB();

                long queueId = req.BucketId;
                // Without a slot there are no buckets to query, so this returns a failure instead
                // of letting SlotId.Value throw.
                if(qSpace.SlotId == null)
                    return new DeleteFSMMessages.Response { IsSuccess = false, Message = "No slot id for qspace" };
                int slotId = qSpace.SlotId.Value;

                // Filtering on the qSpace as well as the bucket id keeps a bucket id from another
                // qSpace from matching.
                var q_ = db
                    .GetAppFSMBuckets(slotId)
                    .Where(e => e.QuantumSpaceId == (long?)_qSpaceId && e.Id == queueId)
                    .Select(e => new
                    {
                        ServiceName = e.ServiceName,
                        QueueName = e.Name,
                        Scope = e.Scope
                    })
                ;

                // Cacheable() is called without arguments, so the cache expiry follows the
                // interceptor's configured default, not the 25 ms window of the cancel handler.
                var queue = await q_
                    .Cacheable()
                    .FirstOrDefaultAsync(cancellationToken);

                // No matching bucket means nothing is removed and nothing is written to the
                // timeline.
                if(queue == null)
                    return new DeleteFSMMessages.Response { IsSuccess = false, Message = "Queue not found" };

                // The service takes the bucket by service name plus queue name. On success,
                // scheduleId is kept for the timeline entry.
                var (status, msg, scheduleId) = await Registry.AppDistributedFSM.RemoveFSM(
                    qSpace.Id,
                    queue.ServiceName,
                    queue.QueueName,
                    req.FSMId,
                    cancellationToken
                );

                // On a false status, msg goes to the client unchanged and no timeline entry is
                // written.
                if (status == false)
                    return new DeleteFSMMessages.Response { IsSuccess = false, Message = msg };

                // The entry records scheduleId as well as the instance id. The bucket label is
                // built the same way as in the cancel handler, "service:queue" or just the queue
                // name when ServiceName is null. If this submission throws, the reply is a failure
                // even though the removal has already happened.
                await Helpers.SubmitTimelineEntry(_qSpaceId, User.Id, eMessages.qSpace_Services_Timeline_RemoveFSM)
                    .WithValue_User("user", User)
                    .WithValue_QuantumSpace("qspace", qSpace)
                    .WithValue("scheduleId", scheduleId.ToStringInvariant())
                    .WithValue("bucket", $"{(queue.ServiceName != null ? queue.ServiceName + ":" : null)}{queue.QueueName}")
                    .WithValue("id", req.FSMId.ToStringInvariant())
                    .ForDeploymentId(qSpace.DeploymentId)
                    .SubmitAsync(Registry.DB_Master);

                // Success is returned only after both the removal and the timeline write have
                // completed.
                return new DeleteFSMMessages.Response { IsSuccess = true };
            }
            catch(Exception ex)
            {
                // Permission denials skip the assertion, and every other exception is passed to
                // DebugEx.Assert.
                if(ex is not PermissionDeniedException)
                    DebugEx.Assert(ex, "Unhandled exception");
                // The message comes from the inner exception when there is one, and otherwise from
                // the exception itself. Only a denial sets IsPermissionDenied.
                return ex switch
                {
                    PermissionDeniedException pe => new DeleteFSMMessages.Response
                    {
                        IsSuccess = false,
                        IsPermissionDenied = true,
                        Message = pe.InnerException?.Message ?? pe.Message
                    },
                    _ => new DeleteFSMMessages.Response
                    {
                        IsSuccess = false,
                        Message = ex.InnerException?.Message ?? ex.Message
                    },
                };
            }
        }
    }
}
