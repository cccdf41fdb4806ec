using System;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Client.Logging {
    /// <summary>
    /// Collects all logs (including scopes) created, as part of a request or process in general !
    /// </summary>
    public interface IRayLoggingContext : IDisposable {
        string? Token { get; }
        /// <summary>
        /// True once a flush has taken the entries, until the next entry is logged.
        /// </summary>
        bool IsFlushed { get; }
        Task FlushAsync();
    }
}
