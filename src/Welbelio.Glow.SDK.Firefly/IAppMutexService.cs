using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Firefly;

/// <summary>
/// Represents a service for acquiring and managing application-level mutexes (locks).
/// </summary>
public interface IAppMutexService
{
    /// <summary>
    /// Represents a handle to an acquired application mutex (lock).
    /// </summary>
    public interface IAppMutexHandler : IDisposable, IAsyncDisposable
    {
        /// <summary>
        /// Gets the scope in which this mutex is managed (e.g., application, account, etc.).
        /// </summary>
        GlowAppScope Scope { get; }
        /// <summary>
        /// Gets the name of the mutex.
        /// </summary>
        string MutexName { get; }
        /// <summary>
        /// Gets or sets a value indicating whether exceptions should be suppressed when releasing the mutex.
        /// </summary>
        bool SuppressExceptions { get; set; }
        /// <summary>
        /// Gets a value indicating whether the mutex handle is still valid (lock is still held).
        /// </summary>
        bool IsValid { get; }
        /// <summary>
        /// Event that is triggered when the lock has been lost, to allow the caller to handle an early release of the lock
        /// </summary>
        event OnLockLostDelegate OnLockLost;
        /// <summary>
        /// Handlers are called with no arguments, so a subscriber that needs to know which lock was
        /// lost must capture the handle itself. Once this fires, IsValid should be treated as false
        /// and the work guarded by the lock must stop.
        /// </summary>
        public delegate void OnLockLostDelegate();
    }


    /// <summary>
    /// Asynchronously acquires a lock with the specified mutex name and scope.
    /// </summary>
    /// <param name="mutexName">The name of the mutex to acquire.</param>
    /// <param name="scope">The scope in which the mutex is to be acquired. Defaults to <see cref="GlowAppScope.Account"/>.</param>
    /// <returns>
    /// A <see cref="ValueTask"/> that represents the asynchronous operation. The result contains an <see cref="IAppMutexHandler"/>
    /// that can be used to manage the acquired mutex (release the lock). 
    /// </returns>
    ValueTask<IAppMutexHandler> LockAsync(
        string mutexName,
        GlowAppScope scope = GlowAppScope.Account
    );


    /// <summary>
    /// Asynchronously acquires a lock with the specified mutex name, cancellation token, and scope.
    /// </summary>
    /// <param name="mutexName">The name of the mutex to acquire.</param>
    /// <param name="cancellationToken">A token that can be used to cancel the lock acquisition.</param>
    /// <param name="scope">The scope in which the mutex is to be acquired. Defaults to <see cref="GlowAppScope.Account"/>.</param>
    /// <returns>
    /// A <see cref="ValueTask"/> that represents the asynchronous operation. The result contains an <see cref="IAppMutexHandler"/>
    /// that can be used to manage the acquired mutex (release the lock).
    /// </returns>
    /// <exception cref="OperationCanceledException">Thrown if the lock acquisition is canceled via the cancellation token.</exception>
    ValueTask<IAppMutexHandler> LockAsync(
        string mutexName,
        CancellationToken cancellationToken,
        GlowAppScope scope = GlowAppScope.Account
    );
}
