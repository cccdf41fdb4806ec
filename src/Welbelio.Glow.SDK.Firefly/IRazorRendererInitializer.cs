/*
 * Builds an IRazorRenderer from a root assembly, a logger and a views path.
 */
using Microsoft.Extensions.Logging;
using System.Reflection;

namespace Welbelio.Glow.SDK.Firefly;
internal interface IRazorRendererInitializer
{
	IRazorRenderer buildEngine(Assembly rootAssembly, ILogger sysLogger, string viewsPath);
}
