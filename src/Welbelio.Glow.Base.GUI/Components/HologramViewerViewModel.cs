using System.ComponentModel;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.HologramDescriptors;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components;

/// <summary>
/// View model of the hologram viewer: it turns the descriptors of one hologram into the lists its
/// tabs show (services, service configurations, REST routes by method, path overrides). Setting
/// Hologram rebuilds them all; ReApplyFilter narrows the REST routes.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class HologramViewerViewModel : ViewModelBase
{
    public HologramViewerViewModel(IBusyPage BusyPage, IChannel Channel) : base(BusyPage, Channel)
    {
    }

    private Hologram _Hologram;
    public Hologram Hologram
    {
        get => _Hologram;
        set
        {
            if (ReferenceEquals(_Hologram, value))
                return;
            _Hologram = value;
            rebuild();
        }
    }

    /// <summary>
    /// Comes from the packed hologram's header, which only the host that opened the file has; null
    /// hides the row.
    /// </summary>
    public bool? IsSelfContained { get; set; }

    public string EnvironmentNameStr => Hologram == null ? null : (string.IsNullOrWhiteSpace(Hologram.EnvironmentName) ? "[ None ]" : Hologram.EnvironmentName);

    public string BuildMacrosStr => Hologram?.BuildMacros == null ? null : string.Join(", ", Hologram.BuildMacros.Select(kv => kv.Key + "=" + kv.Value));

    public List<ServiceMV> List_Services { get; private set; } = new();

    public List<ServiceConfigMV> ServiceConfigs { get; private set; } = new();

    /// <summary>
    /// The number of services with modified configurations; null (no badge) when there are none.
    /// </summary>
    public int? ServiceConfigsBadge
    {
        get
        {
            var count = ServiceConfigs?.Count(s => s.HasModifiedConfigs) ?? 0;
            return count > 0 ? count : null;
        }
    }

    public List<PathOverrideMV> List_REST_PathOverrides { get; private set; } = new();

    /// <summary>
    /// The REST routes grouped by HTTP method, narrowed by the last filter.
    /// </summary>
    public List<(string Name, List<RestEntryMV> Entries)> REST_Collections { get; private set; } = new();

    private List<(string Name, List<RestEntryMV> Entries)> all_REST_Collections = new();
    private string filter;

    private void rebuild()
    {
        var holo = _Hologram;

        List_Services = holo?.Services?.Where(s => s != null).Select(s => new ServiceMV(s)).ToList() ?? new();

        ServiceConfigs = holo?.FireflySchema?.Services?
            .Where(s => s != null)
            .Select(s => new ServiceConfigMV(s.Name, s.Configurations?.Select(kv => new ServiceConfigEntryMV(kv.Key, kv.Value)).ToList() ?? new()))
            .ToList() ?? new();

        List_REST_PathOverrides = holo?.PrismSchema?.UrlRewriteRules?.Select(kv => new PathOverrideMV(kv.Key, kv.Value)).ToList() ?? new();

        var entries = new List<RestEntryMV>();
        foreach (var srv in holo?.PrismSchema?.Services ?? new())
        {
            foreach (var route in srv?.RestRoutes ?? new())
            {
                if (route == null)
                    continue;
                entries.Add(new RestEntryMV(route.AbsoluteRoute, route));
                foreach (var alias in route.Aliases ?? new())
                    entries.Add(new RestEntryMV(alias, route));
            }
        }
        all_REST_Collections = entries
            .GroupBy(e => e.Hook.Method)
            .OrderBy(g => g.Key)
            .Select(g => (g.Key.ToString(), g.OrderBy(e => e.FullPath, StringComparer.OrdinalIgnoreCase).ToList()))
            .ToList();

        ReApplyFilter(filter);
    }

    /// <summary>
    /// Keeps the routes whose path, service, module or action contains the text (ignoring case);
    /// an empty text keeps all.
    /// </summary>
    public void ReApplyFilter(string text)
    {
        filter = text;
        if (string.IsNullOrWhiteSpace(text))
        {
            REST_Collections = all_REST_Collections;
            return;
        }
        REST_Collections = all_REST_Collections
            .Select(c => (c.Name, c.Entries.Where(e => e.Matches(text)).ToList()))
            .ToList();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceMV
    {
        public ServiceMV(HologramServiceDescriptor model)
        {
            Model = model;
        }

        public HologramServiceDescriptor Model { get; }
        public string Name => Model?.Name;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceConfigMV
    {
        public ServiceConfigMV(string name, List<ServiceConfigEntryMV> configs)
        {
            Name = name;
            Configs = configs;
        }

        public string Name { get; }
        public List<ServiceConfigEntryMV> Configs { get; }
        public bool HasModifiedConfigs => Configs.Any(c => c.IsModified);
    }

    /// <summary>
    /// One configuration member of a service; it counts as modified when the hologram carries a
    /// value for it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceConfigEntryMV
    {
        public ServiceConfigEntryMV(string key, Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry model)
        {
            Model = model;
            Name = model?.DisplayName ?? model?.MemberName ?? key;
            Value = model?.Value;
        }

        public Welbelio.Glow.SDK.HologramDescriptors.Firefly.ConfigEntry Model { get; }
        public string Name { get; }
        public string Description => Model?.DisplayDescription;
        public bool IsDirectValue => Model?.IsDirectValue ?? false;
        public bool IsModified => Model?.Value != null;
        public string Value { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class PathOverrideMV
    {
        public PathOverrideMV(string fromPath, string toPath)
        {
            FromPath = fromPath;
            ToPath = toPath;
        }

        public string FromPath { get; }
        public string ToPath { get; }
    }

    /// <summary>
    /// One route (or one alias of a route); FullPath always starts with "/", so a domain can be put
    /// in front of it.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class RestEntryMV
    {
        public RestEntryMV(string path, RestRoute hook)
        {
            FullPath = "/" + (path ?? "").TrimStart('/');
            Hook = hook;
        }

        public string FullPath { get; }
        public RestRoute Hook { get; }

        internal bool Matches(string text)
            => FullPath.Contains(text, StringComparison.OrdinalIgnoreCase)
            || (Hook?.ServiceName?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false)
            || (Hook?.ModuleName?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false)
            || (Hook?.ActionName?.Contains(text, StringComparison.OrdinalIgnoreCase) ?? false);
    }
}
