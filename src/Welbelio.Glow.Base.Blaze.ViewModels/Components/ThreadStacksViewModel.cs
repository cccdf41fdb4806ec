/*
 * Asks a server over the channel for the thread stacks of the target given by quantum space,
 * entity and service, and turns the reply into a list for display. The collect handler runs inside
 * a busy-page operation and hands that page a cancellation source so the request can be cancelled
 * from there. Any failure is shown on the busy page rather than thrown, and the operation is ended
 * on every path. Threads come back sorted deepest stack first, and each frame gets a trimmed name
 * and a flag for framework code.
 */
using System.ComponentModel;
using Welbelio.SPChannel;
using Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Diagnostics;
using CollectThreadStack = Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.Diagnostics.CollectThreadStack;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Components
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ThreadStacksViewModel : ViewModelBase
    {
        /// <summary>
        /// Set once by the constructor and copied into every collect request; each may be null.
        /// </summary>
        public readonly long? QuantumSpaceId;
        public readonly string? EntityId;
        public readonly string? ServiceName;

        /// <summary>
        /// Replaced as a whole only when a collect succeeds, so a failed or cancelled collect
        /// leaves the earlier list in place.
        /// </summary>
        public List<ThreadInfo> Threads = [];


        public ThreadStacksViewModel(IBusyPage BusyPage, IChannel Channel, long? QuantumSpaceId, string? EntityId, string? ServiceName) : base(BusyPage, Channel)
        {
            this.QuantumSpaceId = QuantumSpaceId;
            this.EntityId = EntityId;
            this.ServiceName = ServiceName;

        }

        public async Task Load()
        {
        }
        public async Task btn_Collect_Click()
        {
            // Disposed in the outer finally, which runs only after EndOperation has completed, so
            // the source lasts for the whole busy operation.
            var cts = new CancellationTokenSource();
            try
            {
                await BusyPage.StartOperation("COLLECT THREAD STACKS", "Collecting thread stacks...");
                BusyPage.BusyCancellationTokenSource = cts;
                try
                {
                    // A null response and a response with IsSuccess false both throw, and the
                    // catch below turns either into an error shown on the busy page.
                    var request = await Channel.SendRequestAsync<CollectThreadStack.Response>(new CollectThreadStack.Request()
                    {
                        QuantumSpace = QuantumSpaceId,
                        EntityId = EntityId,
                        ServiceName = ServiceName
                    }, null, cts.Token) ?? throw new Exception("Failed to send request to server");
                    if (!request.IsSuccess)
                        throw new Exception("Request failed : " + request.Message);

                    var threads = new List<ThreadInfo>();
                    if (request.Threads is not null)
                    {
                        // A thread with a null Stack counts as depth 0 and sorts last, and the
                        // sort is stable, so depths 3, null, 7 come out as 7, 3, null.
                        foreach (var t in request.Threads.OrderByDescending(t => t.Stack?.Count ?? 0))
                        {
                            // Capacity is preset from the frame count; the list stays empty when
                            // the server sent no frames.
                            var stack = new List<ThreadInfo.StackFrame>(t.Stack?.Count ?? 0);

                            if (t.Stack is not null)
                            {
                                foreach (var f in t.Stack)
                                {
                                    // The signature is cut in turn at '(', '+', '`' and '[' to get
                                    // the name used for prefix matching; a null signature yields a
                                    // null name.
                                    var stackFrame = new ThreadInfo.StackFrame()
                                    {
                                        MethodName = f.MethodName,
                                        MethodSignature = f.MethodSignature,
                                        CleanMethodName = f.MethodSignature?.LeftOf('(')?.LeftOf('+')?.LeftOf('`')?.LeftOf('[')
                                    };
                                    // Frames with no cleaned name are never marked as system.
                                    // Matching is by prefix on the cleaned name, so platform
                                    // "Welbelio." frames count as framework code alongside System
                                    // and Microsoft.
                                    stackFrame.IsSystem = stackFrame.CleanMethodName is not null &&
                                                          (stackFrame.CleanMethodName.StartsWith("System.") ||
                                                          stackFrame.CleanMethodName.StartsWith("Microsoft.") ||
                                                          stackFrame.CleanMethodName.StartsWith("Welbelio.") ||
                                                          stackFrame.CleanMethodName.StartsWith("ILStubClass."));
                                    // Frames keep the order in which the server sent them.
                                    stack.Add(stackFrame);
                                }
                            }

                            threads.Add(new ThreadInfo()
                            {
                                Name = t.Name,
                                ManagedThreadId = t.ManagedThreadId,
                                OSThreadId = t.OSThreadId,
                                Stack = stack
                            });
                        }
                    }
                    // Assigned only after every thread has been built, so a failure partway
                    // through never leaves a half-filled list.
                    Threads = threads;
                }
                catch (Exception ex)
                {
                    // Cancellation through the token also arrives here and is shown like any other
                    // error.
                    await BusyPage.ShowOperationError(ex);
                }
                finally
                {
                    await BusyPage.EndOperation();
                }
            }
            finally
            {
                cts?.Dispose();
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class ThreadInfo : SafeType
        {
            public string? Name { get; set; }
            public uint OSThreadId { get; set; }
            public int ManagedThreadId { get; set; }
            /// <summary>
            /// The collect handler always sets this to a list, which may be empty.
            /// </summary>
            public List<StackFrame> Stack { get; set; }

            [EditorBrowsable(EditorBrowsableState.Never)]
            public sealed class StackFrame : SafeType
            {
                public string CleanMethodName { get; set; } = null!;
                public string? MethodName { get; set; }
                public string? MethodSignature { get; set; }
                public bool IsSystem { get; set; }
            }
        }
    }
}
