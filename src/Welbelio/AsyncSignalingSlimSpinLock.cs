/*
 * Lets one consumer await a signal from another: WaitAsync registers a single pending task, and
 * Pulse takes it out and completes it under a short spin lock. A pulse with no registered waiter
 * is dropped, not remembered.
 */
namespace Welbelio
{
    #region Using

    using System.ComponentModel;

    #endregion

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AsyncSignalingSlimSpinLock
    {
        private NonRecursiveSpinLock spinlock;
        private TaskCompletionSource _waiting;

        public void Pulse()
        {
            this.spinlock.Enter();
            TaskCompletionSource w;
            try
            {
                w = this._waiting;
                this._waiting = null;
            }
            finally
            {
                this.spinlock.Exit();
            }

            // Completing outside the lock keeps the spin lock short, and
            // RunContinuationsAsynchronously stops the awaiter from running inline on this thread.
            w?.TrySetResult();
        }

        public ValueTask WaitAsync()
        {
            this.spinlock.Enter();
            TaskCompletionSource w;
            try
            {
                if (this._waiting != null) throw new InvalidOperationException("Only one waiter is allowed to exist at a time!");
                w = this._waiting = new TaskCompletionSource(TaskCreationOptions.RunContinuationsAsynchronously);
            }
            finally
            {
                this.spinlock.Exit();
            }
            return new ValueTask(w.Task);
        }
    }
}
