/*
 * Models a three-level health tree of services, then their entities, then app health-check groups,
 * then a detail leaf under each group. Every node turns its 0–1 style Health value into an integer
 * percentage, and that percentage picks the icon and tooltip. A node's children come from its
 * explicit ReBuildTreeItems on the first read of TreeItems. After that, the set is kept in
 * cached_TreeItems and reused, so later changes to a node's child lists are not seen unless the
 * cache is reset.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static Welbelio.Extensions;
using static Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.GetHealthReport.Response;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components.HealthChecksInspector;


#nullable disable


public sealed partial class InspectorViewModel
{

   [EditorBrowsable(EditorBrowsableState.Never)]
   public interface ITreeItemData
   {
      public bool IsEnabled { get; }
      public float Health { get; }

      /// <summary>
      /// The int cast truncates, so a saturated value of 0.999 gives 99, not 100.
      /// </summary>
      public int HealthPerc => (int)(Health.Saturate() * 100);

      public bool IsUnhealthy => HealthPerc < 20;

      /// <summary>
      /// A disabled node shows the disabled icon at any health. Otherwise above 80 is high, 21 to
      /// 80 is medium and 20 or less is low, so exactly 80 shows medium.
      /// </summary>
      public string HealthIcon =>
         !IsEnabled ? "/img/unplugged_gray.png" :
         HealthPerc > 80 ? "/img/Health_High.png" :
         HealthPerc > 20 ? "/img/Health_Medium.png" :
         "/img/Health_Low.png"
         ;

      public string HealthTooltip =>
         !IsEnabled ? "Disabled/Offline" :
         HealthPerc > 80 ? "Healthy" :
         HealthPerc > 20 ? "Degraded" :
         "Unhealthy"
         ;

      public string Text { get; }

      public string Description { get; }

      public bool IsExpanded { get; set; }

      public string Icon { get; }

      /// <summary>
      /// Reading HasChild goes through TreeItems, so it builds and caches the children as a side
      /// effect.
      /// </summary>
      public bool HasChild => TreeItems != null && TreeItems.Any();

      public HashSet<ITreeItemData> TreeItems
      {
         // A null result from ReBuildTreeItems is never stored, so such a node rebuilds on every
         // read.
         get => cached_TreeItems ?? (cached_TreeItems = ReBuildTreeItems);
      }

      /// <summary>
      /// Each node class implements this explicitly, which keeps the cache off its public members.
      /// </summary>
      HashSet<ITreeItemData> cached_TreeItems { get; set; }

      HashSet<ITreeItemData> ReBuildTreeItems { get; }
   }


   // ============================================================================================


   private static readonly HashSet<ITreeItemData> noTreeData = new HashSet<ITreeItemData>();


   // ============================================================================================


   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed class AppHealthCheckEntryMV : ITreeItemData
   {
      public string Name => Model?.Name ?? "[Unknown]";
      public TimeSpan Duration => Model?.Duration ?? TimeSpan.Zero;

      public bool HasTags => Model?.Tags?.Any() ?? false;
      public string Tags => string.Join(", ", Model?.Tags ?? Enumerable.Empty<string>());

      public bool HasException => !string.IsNullOrWhiteSpace(Model?.Exception);
      /// <summary>
      /// The exception text is passed through FromJSON and then ToJSON. It becomes empty when the
      /// model, its text or the parse result is null.
      /// </summary>
      public string Exception => (Model?.Exception ?? string.Empty).FromJSON()?.ToJSON() ?? string.Empty;

      public bool HasData => !string.IsNullOrWhiteSpace(Model?.Data);
      public string Data => (Model?.Data ?? string.Empty).FromJSON()?.ToJSON() ?? string.Empty;

      public AppHealthCheckReportEntry Model;


      public bool IsExpanded { get; set; }
      public bool IsEnabled => true;

      public float Health => Model?.Health ?? 0;

      public string Text => Name;

      public string Description => Model?.Description;

      public string Icon => null;

      HashSet<ITreeItemData> ITreeItemData.cached_TreeItems { get; set; }
      /// <summary>
      /// Leaves return one shared static empty set, so HasChild is false; that set must not be
      /// modified.
      /// </summary>
      HashSet<ITreeItemData> ITreeItemData.ReBuildTreeItems => noTreeData;
   }

   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed class AppHealthChecksMV : ITreeItemData
   {
      public string Name => Model?.Name ?? "[Unknown]";

      /// <summary>
      /// Load gives this group and its single detail leaf the same report entry.
      /// </summary>
      public AppHealthCheckReportEntry Model;
      public HashSet<ITreeItemData> Entries;

      public bool IsExpanded { get; set; }
      public bool IsEnabled => true;

      public float Health => Model?.Health ?? 0;

      public string Text => Name;

      public string Description => Model?.Description;

      public string Icon => "/img/thunder.png";

      HashSet<ITreeItemData> ITreeItemData.cached_TreeItems { get; set; }
      /// <summary>
      /// Children are the Entries set itself, not a copy.
      /// </summary>
      HashSet<ITreeItemData> ITreeItemData.ReBuildTreeItems => Entries;
   }


   // ============================================================================================


   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed class EntityMV : ITreeItemData
   {
      public string EntityId => Model?.EntityId ?? "[Unknown]";
      public EntityTypes EntityType => Model?.EntityType ?? default;
      public string EntityTypeStr => EntityType.ToString();

      public List<AppHealthChecksMV> AppHealthChecks { get; set; }

      public ServiceInfo.EntityInfo Model;


      public bool IsExpanded { get; set; }
      public bool IsEnabled => true;

      public float Health => Model?.Health ?? 0;

      public string Text => EntityId;

      public string Description => null;

      /// <summary>
      /// Each conditional yields null unless its type matches, so the first match wins and any
      /// other type falls through to the generic entity icon.
      /// </summary>
      public string Icon => null
         ?? (EntityType == EntityTypes.Lighthouse ? "/img/Lighthouse.png" : null)
         ?? (EntityType == EntityTypes.Firefly ? "/img/Firefly.png" : null)
         ?? (EntityType == EntityTypes.Kaleidoscope ? "/img/Kaleidoscope.png" : null)
         ?? (EntityType == EntityTypes.Prism ? "/img/Prism.png" : null)
         ?? "/img/Entity.png"
      ;

      HashSet<ITreeItemData> ITreeItemData.cached_TreeItems { get; set; }
      /// <summary>
      /// The list is copied into a new set on first read; replacing AppHealthChecks afterwards
      /// leaves the cached children unchanged.
      /// </summary>
      HashSet<ITreeItemData> ITreeItemData.ReBuildTreeItems => AppHealthChecks.As<ITreeItemData>().ToHashSet();
   }


   // ============================================================================================


   [EditorBrowsable(EditorBrowsableState.Never)]
   public sealed class ServiceMV : ITreeItemData
   {
      public string Name => Model?.Name ?? "[Unknown]";
      public List<EntityMV> Entities { get; set; }

      public ServiceInfo Model;


      public bool IsExpanded { get; set; }
      /// <summary>
      /// This is the only node whose enabled state comes from its model. With no model it counts as
      /// disabled and shows the unplugged icon.
      /// </summary>
      public bool IsEnabled => Model?.IsEnabled ?? false;

      public float Health => Model?.Health ?? 0;

      public string Text => Name;

      public string Description => null;

      public string Icon => "/img/Service.png";

      HashSet<ITreeItemData> ITreeItemData.cached_TreeItems { get; set; }
      HashSet<ITreeItemData> ITreeItemData.ReBuildTreeItems => Entities.As<ITreeItemData>().ToHashSet();
   }
}


#nullable restore
