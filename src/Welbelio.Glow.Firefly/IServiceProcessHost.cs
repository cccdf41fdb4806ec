/*
 * Declares how a hosted service process is driven: started, stopped within a timeout or killed,
 * its output and error lines read with timeouts, core-dumped to a file, and handed accepted
 * channel connections. The host is released through asynchronous disposal.
 */
using System.ComponentModel;

namespace Welbelio.Glow.Firefly
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IServiceProcessHost : IAsyncDisposable
    {
        #region Methods
        public Task StartAsync();

        public Task StopAsync(TimespanEx timeout);

        public Task<string> ReadLineAsync(TimespanEx timeout);
        public Task<string> ReadLineErrorAsync(TimespanEx timeout);
        public void Kill();
        #endregion

        #region Properties
        long DeploymentId { get; }

        bool IsStarted { get; }

        bool IsDisposed { get; }
        #endregion

        public Welbelio.Glow.SDK.Firefly.SrvHost.Configs GetConfigs();

        public void OnConnectionAccepted(Welbelio.SPChannel.IConnection Connection);

        public Task CreateCoreDumpAsync(string filepath, Welbelio.Glow.API.Internal.CoreDumpTypes dumpType, CancellationToken cancellationToken);
    }
}
