/*
 * Requests a health report over the channel and rebuilds the service tree from it. Services holds
 * the typed root nodes and ServicesSet holds the same nodes as tree items. Load refills both in
 * that order.
 */
using Welbelio.Glow.API;
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using qSpace = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using static Welbelio.Extensions;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.HealthChecksInspector;

#nullable disable

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed partial class InspectorViewModel : ViewModelBase
{
   private const string msgBoxTitle = "HEALTH CHECKS";

   public long QuantumSpaceId { get; set; }

   public List<ServiceMV> Services { get; } = new List<ServiceMV>();
   public HashSet<ITreeItemData> ServicesSet { get; } = new HashSet<ITreeItemData>();

   public ITreeItemData SelectedEntry { get; set; }

   public InspectorViewModel(IBusyPage BusyPage, IChannel Channel, long QuantumSpaceId) : base(BusyPage, Channel)
   {
      this.QuantumSpaceId = QuantumSpaceId;
   }

   public async Task Load(CancellationToken cancellationToken = default)
   {
      var request = new qSpace.GetHealthReport.Request();

      var response = await Channel.SendRequestAsync<qSpace.GetHealthReport.Response>(request, null, cancellationToken);

      // The thrown message carries the response's own message when there is one. The old tree is
      // kept because clearing happens only after this check.
      if(response is null || !response.IsSuccess)
      {
         throw new Exception(
            "Could not get health check report" +
            Environment.NewLine +
            response?.Message?.WrapWithParenthesis()
         );
      }

      Services.Clear();

      if(response.Services is not null)
      {
         foreach(var svr in response.Services)
         {
            // Null entity or report collections become empty lists, so ReBuildTreeItems always
            // gets a list from this path.
            Services.Add(new ServiceMV
            {
               Model = svr,
               Entities = svr.Entities?.Select(e => new EntityMV
               {
                  Model = e,
                  AppHealthChecks = e.AppHealthCheckReports?.Select(f => new AppHealthChecksMV
                  {
                     Model = f,
                     Entries = new HashSet<ITreeItemData>()
                     {
                        new AppHealthCheckEntryMV
                        {
                           Model = f,
                        }
                     }
                  }).ToList() ?? new List<AppHealthChecksMV>(),
               }).ToList() ?? new List<EntityMV>()
            });
         }
      }

      // ServicesSet is rebuilt after Services so the root set holds the new nodes, whose child
      // caches start empty.
      ServicesSet.Clear();

      ServicesSet.AddFromSource(Services);
   }
}

#nullable restore
