namespace Welbelio.Glow.SDK.Firefly.AspHost;

/// <summary>
/// A Firefly service hosted on ASP.NET Core: the host builds a GlowWebApplication for it and hands
/// it to ConfigureWebApplication before running it.
/// </summary>
public abstract class AspFireflyService : FireflyService
{
    /// <summary>
    /// Hook to add middleware and endpoints to the application. The default does nothing.
    /// </summary>
    protected virtual void ConfigureWebApplication(GlowWebApplication app)
    {
    }
}
