/*
 * Holds the view models that the project editor page edits. These are services with their builds,
 * build commands and environment variables, references to other Glow projects, and URL rewrite
 * rules. The page owns three lists, each starting empty with an init-only setter, so code changes
 * their contents in place rather than replacing them. Build and build-command models link back to
 * their owner through a Parent property. Several read-only properties turn the editable fields
 * into display text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Microsoft.AspNetCore.Components;

using MudBlazor;

using Welbelio.Glow.API.Internal.Project;
using Welbelio.Glow.Base.GUI;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;

namespace Welbelio.Glow.Project.Editor.Desktop.Pages;

public partial class EditProjectPage : PageBase
{
    /// <summary>
    /// The list reference can only be set during construction, so adding or removing services must
    /// edit this instance.
    /// </summary>
    public List<Model_Service> Services
    {
        get;
        init;
    } = new List<Model_Service>();

    public List<ProjectReferenceMV> ProjectReferences
    {
        get;
        init;
    } = new List<ProjectReferenceMV>();

    public class Model_ServiceBuildCommand
    {
        public Model_ServiceBuild Parent { get; set; }
        public string Value { get; set; }
    };

    public class Model_ServiceBuild
    {
        public Model_Service Parent { get; set; }
        public List<Model_ServiceBuildCommand> BuildCommands
        {
            get;
            init;
        } = new List<Model_ServiceBuildCommand>();
        public string AssemblyFilePath { get; set; }
        public ServiceBuilds Build { get; set; }
    }

    public class Model_EnvironmentVariable
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    public class Model_Service
    {
        public string Title
        {
            get
            {
                // First tries to name the service from the .csproj path, then from the builds'
                // assembly paths, and uses "New Service" when both attempts return null.
                return EditProjectPage.TryGetServiceName(CSProjectPath) ?? EditProjectPage.TryGetServiceName(Builds.Select(b => b.AssemblyFilePath)) ?? "New Service";
            }
        }
        public bool IsEnabled { get; set; }
        public string ServiceNameOverride { get; set; }
        public bool IgnoreDeploymentVersion { get; set; } = false;
        public bool IsPrivateService { get; set; } = false;
        public bool IsSingletonService { get; set; } = false;
        public string ServiceFailureMaxMemoryUsageSize { get; set; } = null;
        public int ServiceFailureMaxRestarts { get; set; } = -1;
        public int ServiceFailureRestartDelay { get; set; } = 10;
        public int ServiceFailureMaxMemory { get; set; } = 90;
        public int ServiceFailureMaxMemoryUsage { get; set; } = 90;
        public int ServiceFailureMaxMemoryDuration { get; set; } = 1500;
        public int ServiceFailureMaxCpuUsage { get; set; } = 95;
        public int ServiceFailureMaxCpuDuration { get; set; } = 1500;
        public int ServiceShutdownTimeout { get; set; } = 600;
        public int ServiceShutdownHostedServiceTimeout { get; set; } = 300;
        public int ServiceShutdownActionDispatcherTimeout { get; set; } = 300;
        public ServiceHosts ServiceHost { get; set; } = ServiceHosts.DotNet_Portable;

        /// <summary>
        /// Computed once and shared by every Model_Service, so building the selectable upgrade
        /// methods does not call Enum.GetValues for each instance.
        /// </summary>
        private static readonly IEnumerable<ServiceUpgradeMethods> cached_ServiceUpgradeMethods = Enum.GetValues(typeof(ServiceUpgradeMethods)).Cast<ServiceUpgradeMethods>();
        /// <summary>
        /// Has no initializer, so a new service starts with the enum's zero value rather than an
        /// explicit choice.
        /// </summary>
        public ServiceUpgradeMethods ServiceUpgradeMethod { get; set; }
        public IEnumerable<ServiceUpgradeMethods> ServiceUpgradeMethodValues => cached_ServiceUpgradeMethods;
        public string CSProjectPath { get; set; } = null;
        /// <summary>
        /// The private setter stops outside code from replacing the list, but builds can still be
        /// added to or removed from it.
        /// </summary>
        public List<Model_ServiceBuild> Builds
        {
            get;
            private set;
        } = new List<Model_ServiceBuild>();
        public int ServiceUpgradeHoldTime { get; set; } = 600;
        public int ServiceUpgradeBackoffTime { get; set; } = 300;
        /// <summary>
        /// Cached once per type in the same way as the upgrade-method values.
        /// </summary>
        private static readonly IEnumerable<ContainerizationMethods> cached_ContainerizationMethodsValues = Enum.GetValues(typeof(ContainerizationMethods)).Cast<ContainerizationMethods>();
        public ContainerizationMethods Containerization { get; set; } = ContainerizationMethods.None;
        public IEnumerable<ContainerizationMethods> ContainerizationValues => cached_ContainerizationMethodsValues;
        public string ContainerOptions_Image { get; set; } = null;
        public string ContainerOptions_Limits_CPU { get; set; } = null;
        public string ContainerOptions_Limits_Memory { get; set; } = null;
        public string ContainerOptions_Limits_Storage { get; set; } = null;
        public string ContainerOptions_Requests_CPU { get; set; } = null;
        public string ContainerOptions_Requests_Memory { get; set; } = null;
        public string ContainerOptions_Requests_Storage { get; set; } = null;
        public string DockerOptions_Image { get; set; } = null;
        public string DockerOptions_Network { get; set; } = null;
        public string DockerOptions_Ports { get; set; } = null;
        public string KubernetesOptions_Image { get; set; } = null;
        public int? KubernetesOptions_Replicas { get; set; } = null;
        public string KubernetesOptions_Ports { get; set; } = null;
        public bool ImageOptions_Build { get; set; } = false;
        public bool ImageOptions_Push { get; set; } = false;
        public string ImageOptions_Dockerfile { get; set; } = null;
        public string ImageOptions_Tags { get; set; } = null;

        /// <summary>
        /// Gives the bracketed enum name for any method other than None, and null for None.
        /// </summary>
        public string ContainerizationTip
        {
            get
            {
                if (Containerization != ContainerizationMethods.None)
                {
                    return $"[ {Containerization} ]";
                }
                return null;
            }
        }

        /// <summary>
        /// Basic counts as the default and gives null. Any other method gives text such as "[ X
        /// upgrade ]", where X is the enum name.
        /// </summary>
        public string ServiceUpgradeTip
        {
            get
            {
                if (ServiceUpgradeMethod != ServiceUpgradeMethods.Basic)
                {
                    return $"[ {ServiceUpgradeMethod} upgrade ]";
                }
                return null;
            }
        }

        /// <summary>
        /// Derived only from ServiceHost and has no setter, so changing the host is the only way to
        /// change it.
        /// </summary>
        public bool IsSelfHosted => ServiceHost == ServiceHosts.Self_Hosted;

        public List<Model_EnvironmentVariable> EnvironmentVariables
        {
            get;
            private set;
        } = new List<Model_EnvironmentVariable>();

        /// <summary>
        /// A public field, unlike the properties around it, with every new service starting at
        /// 1000.
        /// </summary>
        public int orderIndex = 1000;
    };

    public class ProjectReferenceMV
    {
        public string Title
        {
            get
            {
                // Uses the file name from the trimmed path, or "none" when the path is null or
                // TrimOrNull returns null. A space and the description, passed through
                // WrapWithParenthesis(true), follow it. For example, a path of "C:/p/Core.glow "
                // gives "Core.glow" followed by the wrapped description.
                return $"{Path.GetFileName(GlowProjectPath?.TrimOrNull() ?? "none")}" + " " + Description.WrapWithParenthesis(true);
            }
        }
        /// <summary>
        /// References start enabled, while a new service's IsEnabled starts false.
        /// </summary>
        public bool IsEnabled { get; set; } = true;
        public string GlowProjectPath { get; set; }
        public string Description { get; set; }
    }

    /// <summary>
    /// Init-only like the other page lists, so rules are edited in place.
    /// </summary>
    public List<Model_UrlRewriteRule> UrlRewriteRules { get; init; } = new List<Model_UrlRewriteRule>();

    public class Model_UrlRewriteRule
    {
        public string From { get; set; }
        public string To { get; set; }
        public bool IgnoreCase { get; set; }
        public bool Enabled { get; set; }
        /// <summary>
        /// Built fresh from From and To on each read. For example, "/old" and "/new" give "/old
        /// -&gt; /new", and a null side shows as empty text.
        /// </summary>
        public string RuleName => $"{From} -> {To}";
    }
}
