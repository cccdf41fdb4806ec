namespace Welbelio.Glow.SDK.Client.REST;

using Microsoft.Extensions.DependencyInjection;

public static class BuilderExtensions
{
    /// <summary>
    /// Add in Dependency Injection (DI) container.
    /// </summary>
    /// <param name="AddDefaultHttpClient">Whether to also register the default <see cref="HttpClient"/> factory.</param>
    /// <param name="baseAddress">The default base address.</param>
    public static IServiceCollection AddGlowRestClientFactory(this IServiceCollection services
        , bool AddDefaultHttpClient = true
        , string? baseAddress = null)
    {
        // Repeat calls return at once, so AddDefaultHttpClient and baseAddress are honoured only
        // on the first call that registers the factory.
        if (services.Any(s => s.ServiceType == typeof(IGlowRestClientFactory)))
            return services;

        services.AddOptions<GlowRestClientOptions>();
        if (AddDefaultHttpClient)
            services.AddHttpClient();

        services.AddSingleton<IGlowRestClientFactory, GlowRestClientFactory>();
        // Transient, so every resolve of the interface asks the singleton factory for a client
        // rather than reusing one.
        services.AddTransient(
            s => s.GetRequiredService<IGlowRestClientFactory>().GetClient()
        );
        // The concrete type is resolved by casting the factory result, so this resolve throws
        // InvalidCastException if GetClient returns another implementation.
        services.AddTransient(
            s => (GlowRestClient)s.GetRequiredService<IGlowRestClientFactory>().GetClient()
        );

        // Registers a plain scoped HttpClient whose base address keeps only scheme, host and a
        // non-default port; the path is dropped.
        if (!String.IsNullOrWhiteSpace(baseAddress))
        {
            services.AddScoped(sp => new HttpClient() {
                BaseAddress = getRootUri(baseAddress)
            });
        }

        return services;
    }

    /// <summary>
    /// Add in Dependency Injection (DI) container.
    /// <para /><para />
    /// <i>Caution</i>: Will not work if the 'default' client is <seealso cref="IGlowRestClient"/>, use the <see cref="GlowRestClient"/> without the interface for Default.
    /// </summary>
    /// <param name="services">The services container.</param>
    /// <param name="name">The (logical) name of the client.</param>
    /// <param name="configureHttpClient">The function for configuring the underlying <see cref="HttpClient"/>.</param>
    public static IHttpClientBuilder AddGlowRestClient
        (this IServiceCollection services, String name, Action<HttpClient>? configureHttpClient = null)
        => services.AddGlowRestClient(name, baseAddress: (String?)null, configureHttpClient);

    /// <summary>
    /// Add in Dependency Injection (DI) container.
    /// <para /><para />
    /// <i>Caution</i>: Will not work if the 'default' client is <seealso cref="IGlowRestClient"/>, use the <see cref="GlowRestClient"/> without the interface for Default.
    /// </summary>
    /// <param name="name">The (logical) name of the client.</param>
    /// <param name="baseAddress">The default base address.</param>
    /// <param name="configureHttpClient">The function for configuring the underlying <see cref="HttpClient"/>.</param>
    public static IHttpClientBuilder AddGlowRestClient
        (this IServiceCollection services, String name, Uri? baseAddress, Action<HttpClient>? configureHttpClient = null)
        => services.AddGlowRestClient(name, baseAddress?.ToString(), configureHttpClient);

    /// <summary>
    /// Add in Dependency Injection (DI) container.
    /// <para /><para />
    /// <i>Caution</i>: Will not work if the 'default' client is <seealso cref="IGlowRestClient"/>, use the <see cref="GlowRestClient"/> without the interface for Default.
    /// </summary>
    /// <param name="name">The (logical) name of the client.</param>
    /// <param name="baseAddress">The default base address.</param>
    /// <param name="configureHttpClient">The function for configuring the underlying <see cref="HttpClient"/>.</param>
    public static IHttpClientBuilder AddGlowRestClient
        (this IServiceCollection services, String name, String? baseAddress, Action<HttpClient>? configureHttpClient = null)
    {
        ArgumentNullException.ThrowIfNull(name);

        // Makes sure the shared factory and options exist before the named client is added; this
        // is harmless when they are already registered.
        services.AddGlowRestClientFactory();

        return services.AddHttpClient(name, (c) =>
        {
            // A null or blank base address leaves BaseAddress unset. The caller's callback runs
            // afterwards, so it can still override the address.
            if (!string.IsNullOrWhiteSpace(baseAddress))
                c.BaseAddress = new Uri(baseAddress);
            configureHttpClient?.Invoke(c);
        });
    }

    public static IHttpClientBuilder AddGlowRestClient<TClient>
        (this IServiceCollection services, String name, String? baseAddress, Action<HttpClient>? configureHttpClient = null)
        where TClient : class
        => services.AddGlowRestClient<TClient, TClient>(name, baseAddress, configureHttpClient);

    public static IHttpClientBuilder AddGlowRestClient<TClient, TImplementation>
        (this IServiceCollection services, String name, String? baseAddress, Action<HttpClient>? configureHttpClient = null)
        where TClient : class
        where TImplementation : TClient
    {
        ArgumentNullException.ThrowIfNull(name);

        // Options are registered under the client's name so each named client can be configured
        // separately.
        services.AddOptions<GlowRestClientOptions>(name);
        var ret = services.AddHttpClient(name, (c) =>
        {
            if (!string.IsNullOrWhiteSpace(baseAddress))
                c.BaseAddress = new Uri(baseAddress);
            configureHttpClient?.Invoke(c);
        });

        // A singleton cache reader is registered per TClient. Registering the same TClient again
        // adds a second descriptor, and a single resolve returns the last one added.
        services.AddSingleton<GlowRestClientFactory.ICacheReader<TClient>, GlowRestClientFactory.__CacheReader<TClient, TImplementation>>();

        return ret;
    }

    /// <summary>
    /// Returns the URI of the root (including scheme and port).
    /// </summary>
    /// <param name="path">The root URI.</param>
    private static Uri getRootUri(String path)
    {
        var uri = new Uri(path);
        return new Uri(String.Format("{0}://{1}{2}", uri.Scheme, uri.Host
            , (uri.Port == 80 || uri.Port == 443 ? String.Empty : ":" + uri.Port.ToString())));
    }
}
