using System;

namespace Welbelio.Glow.Lighthouse.FiberBusses.LoggingBusHandlers
{
	internal sealed partial class LogDBWriter : IDisposable
	{
	}
}
