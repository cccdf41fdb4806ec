/*
 * Loads a deployed hologram and the domain bindings over the channel for a dashboard page.
 * LoadAsync first requests the hologram, keeping both its raw bytes and a deserialized form. It
 * then requests the domain bindings and turns them into base URLs. Null or unsuccessful responses
 * go to ShowOperationError, and the second request runs whatever the first returned.
 * ReactorServiceName is read when the request is built, so it must be set before LoadAsync.
 */
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using GetHologram = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHologram;
using GetDomainBindings = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.GetDomainBindings;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.SPChannel;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Dashboard
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class HologramViewModel : ViewModelBase
    {
        public Hologram? Hologram { get; set; }
        public byte[] SerializedHologram { get; set; }
        public string? ReactorServiceName { get; set; }
        public List<GetDomainBindings.Response.DomainInfo> Domains { get; set; }
        public List<string>? CleanDomains { get; set; }

        public HologramViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
        {
        }

        public async Task LoadAsync(long? HologramId)
        {
            BusyStatusMsg = "Retrieving Deployed Hologram...";
            GetHologram.Request GetHologramRequest = new GetHologram.Request
            {
                HologramId = HologramId,
                ReactorDebuggerPartialServiceHologram = ReactorServiceName
            };
            GetHologram.Response? GetHologramResponse = await Channel.SendRequestAsync<GetHologram.Response>(GetHologramRequest);

            if (GetHologramResponse is null) await ShowOperationError("Could not get hologram");
            else if (GetHologramResponse.IsSuccess is false) await ShowOperationError("Could not get hologram (" + GetHologramResponse.Message + ")");
            else
            {
                try
                {
                    // Assigned before deserializing, so the raw bytes stay set even when
                    // Deserialize throws and Hologram keeps its earlier value.
                    SerializedHologram = GetHologramResponse.Hologram;
                    Hologram = HologramTools.Deserialize(GetHologramResponse.Hologram);
                }
                catch
                {
                    await ShowOperationError("Could not deserialize hologram");
                }
            }

            BusyStatusMsg = "Retrieving Quantum Space info...";
            GetDomainBindings.Request GetQuantumSpaceInfoRequest = new GetDomainBindings.Request();
            GetDomainBindings.Response? GetQuantumSpaceInfoResponse = await Channel.SendRequestAsync<GetDomainBindings.Response>(GetQuantumSpaceInfoRequest);
            if (GetQuantumSpaceInfoResponse is null) await ShowOperationError("Could not get qspace info");
            else if (GetQuantumSpaceInfoResponse.IsSuccess is false) await ShowOperationError("Could not get qspace info (" + GetQuantumSpaceInfoResponse.Message + ")");
            else
            {
                Domains = GetQuantumSpaceInfoResponse.Domains;
                CleanDomains = GetQuantumSpaceInfoResponse.Domains?.Select(d => "http" + (d.CertificateId.HasValue ? "s" : null) + "://" + d.Domain).ToList();
            }
        }
    }
}
