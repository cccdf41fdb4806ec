/*
 * Asks a service over the channel for its endpoints, including action and interop endpoints, and
 * groups them by module for display. Load reports a failed request through ShowOperationError and
 * returns without touching Modules. Otherwise it builds one ModuleDescriptorMV per module name, in
 * first-seen order. A single selection property is read back as either a module or an endpoint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.ListEndpoints.Response;
using Welbelio.GUI;
using Welbelio.SPChannel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.EndpointViewer;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class EndpointViewerViewModel : ViewModelBase
{

    #region Properties

    public long QuantumSpaceId { get; set; }
    public string ServiceName { get; set; }

    public List<ModuleDescriptorMV> Modules { get; set; }

    /// <summary>
    /// Holds either a ModuleDescriptorMV or an EndpointDescriptor. The typed properties below cast
    /// it and give null for the other type.
    /// </summary>
    public object SelectedModuleEndpoint { get; set; }
    public ModuleDescriptorMV SelectedModule => SelectedModuleEndpoint as ModuleDescriptorMV;
    public EndpointDescriptor SelectedEndpoint => SelectedModuleEndpoint as EndpointDescriptor;
    /// <summary>
    /// A selected module shows its own name, and a selected endpoint shows the name of its module.
    /// </summary>
    public string SelectedEndpoint_Module => SelectedModule?.ModuleName ?? SelectedEndpoint?.ModuleName;
    public string SelectedEndpoint_Endpoint => SelectedEndpoint?.EndpointName;

    #endregion

    #region Helper Types

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ModuleDescriptorMV
    {
        public bool IsExpanded { get; set; }

        public string ModuleName { get; set; }
        public bool IsActionsExpanded { get; set; }
        public bool IsInteropsExpanded { get; set; }
        public bool HasActions => Actions.Count > 0;
        public bool HasInterops => Interops.Count > 0;

        public readonly List<EndpointDescriptor> Endpoints = [];
        public readonly List<EndpointDescriptor> Actions = [];
        public readonly List<EndpointDescriptor> Interops = [];

        public ModuleDescriptorMV()
        {

        }
    }

    #endregion

    #region Constructors

    public EndpointViewerViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId, string ServiceName) : base(BusyPage, Channel)
    {
        this.QuantumSpaceId = QuantumSpaceId;
        this.ServiceName = ServiceName;
    }

    #endregion

    public async Task Load()
    {
        var request = new Request()
        {
            Service = this.ServiceName,
            Flags = Request.eFlags.IncludeActionEndpoints | Request.eFlags.IncludeInteropEndpoints
        };

        var response = await this.Channel.SendRequestAsync<Response>(request);
        // Covers both a null response and one whose IsSuccess is false.
        if (response is not { IsSuccess: true })
        {
            await ShowOperationError("Could not list service endpoints" + Environment.NewLine + response?.Message?.WrapWithParenthesis());
            return;
        }

        // Names are matched ignoring case, so "Core" and "core" share one entry, which keeps the
        // spelling seen first.
        var d_moduleToModule = new Dictionary<string, ModuleDescriptorMV>(StringComparer.OrdinalIgnoreCase);
        var modules = new List<ModuleDescriptorMV>();
        if (response.Endpoints != null)
            foreach (var endpoint in response.Endpoints)
            {
                var module = d_moduleToModule.TryGetOrDefault(endpoint.ModuleName);
                if (module == null)
                    modules.Add(d_moduleToModule[endpoint.ModuleName] = module = new ModuleDescriptorMV(){ModuleName = endpoint.ModuleName});
                module.Endpoints.Add(endpoint);
                // Every endpoint goes into Endpoints. One carrying both flags is listed under both
                // Actions and Interops.
                if(endpoint.Flags.HasFlag(EndpointDescriptor.eFlags.IsAction))
                    module.Actions.Add(endpoint);
                if (endpoint.Flags.HasFlag(EndpointDescriptor.eFlags.IsInterop))
                    module.Interops.Add(endpoint);

                // Set again after each endpoint, so the last pass decides. A group starts expanded
                // only when it is the sole non-empty one: 2 actions and 0 interops expands
                // Actions, while 2 and 1 expands neither.
                module.IsActionsExpanded = module.Actions.Count > 0 && module.Interops.Count == 0;
                module.IsInteropsExpanded = module.Interops.Count > 0 && module.Actions.Count == 0;
            }
        // Set only after the whole list is built, and stays null until a load succeeds.
        this.Modules = modules;
    }

}
