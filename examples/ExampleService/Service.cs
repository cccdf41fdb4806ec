using Welbelio.Glow.SDK.Firefly;

namespace ExampleService;

/// <summary>
/// The service's main type: the one FireflyService of the assembly, which the Hologram compiler
/// collects and SrvHost.DotNet starts. Its modules are the FireflyModule classes beside it.
/// </summary>
[ServiceName("ExampleService")]
public sealed class Service : FireflyService
{
}
