using System.Diagnostics;
using Microsoft.Diagnostics.Runtime;
using Microsoft.Diagnostics.Runtime.Interfaces;
using Welbelio.Glow.API.Internal.Lighthouse.FiberMessages;
using Welbelio.Glow.SDK.Fiber;
using CollectThreadStackMsg = Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.CollectThreadStack;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServiceBusHandlers;

/// <summary>
/// Captures managed stacks of every thread in this process, dropping threads that only show idle
/// runtime frames.
/// </summary>
public static class CollectThreadStack
{
  public static async Task<CollectThreadStackMsg.Response?> Handle(IFiber fiber, CollectThreadStackMsg.Request req, CancellationToken cancellationToken)
  {
    // Only requests from the control entity are served; any other sender gets no reply.
    if (req.GetEntityType() != "Lighthouse")
      return null;

    // Yields first so the snapshot work does not run on the caller's synchronous path.
    await Task.Yield();
    List<CollectThreadStackMsg.ThreadInfo> threads = new List<CollectThreadStackMsg.ThreadInfo>();
    try
    {
      // Take a snapshot of the process and attach to it
      using (var dataTarget = DataTarget.CreateSnapshotAndAttach(Program.myProcess?.Id ?? 0))
      {
        // Single throws if the snapshot holds zero or several runtimes; the catch below then turns
        // that into a failed response.
        var clrInfo = dataTarget.ClrVersions.Single();
        // The DAC that ships beside this process's own runtime: the snapshot does not give ClrMD
        // the runtime's version (it reads 0.0), so it cannot match a DAC by version itself.
        var dac = clrInfo.DebuggingLibraries.FirstOrDefault(d => d.Kind == DebugLibraryKind.Dac);
        using (var runtime = dac is null ? clrInfo.CreateRuntime()
                   : clrInfo.CreateRuntime(Path.Combine(Path.GetDirectoryName(clrInfo.ModuleInfo.FileName)!, Path.GetFileName(dac.FileName)), ignoreMismatch: true))
        {
          // Build a dictionary of managed thread id -> Name
          var threadNames = new Dictionary<int, string>();
          // Thread names live only on the managed Thread objects, so the heap is walked to map
          // managed id to name before the threads are listed.
          foreach (var obj in runtime.Heap.EnumerateObjects())
          {
            if (obj.Type is not null && obj.Type.Name == "System.Threading.Thread")
            {
              int managedThreadId = obj.ReadField<int>("_managedThreadId");
              string? name = obj.ReadStringField("_name", 4096); // Limit length to avoid huge strings
              threadNames[managedThreadId] = name ?? "Unknown";
            }
          }

          foreach (var thread in runtime.Threads)
          {
            // A thread with no matching Thread object on the heap keeps a null name and is
            // reported as "Unknown".
            threadNames.TryGetValue(thread.ManagedThreadId, out string? threadName);
            CollectThreadStackMsg.ThreadInfo threadInfo = new CollectThreadStackMsg.ThreadInfo()
            {
              Name = threadName ?? "Unknown",
              Stack = new List<CollectThreadStackMsg.ThreadInfo.StackFrame>(),
              OSThreadId = thread.OSThreadId,
              ManagedThreadId = thread.ManagedThreadId,
            };
            foreach (var frame in thread.EnumerateStackTrace())
            {
              if (frame.Method is ClrMethod method)
              {
                // Frames without a signature and interop stubs are left out, so the pattern checks
                // below see only managed frames.
                if (method.Signature is not null && !method.Signature.StartsWith("Interop+"))
                {
                  threadInfo.Stack.Add(new CollectThreadStackMsg.ThreadInfo.StackFrame()
                  {
                    MethodName = method.Name,
                    MethodSignature = method.Signature
                  });
                }
              }
            }
            
            // if the stack info is one of the following, ignore it as we cannot extract more domain-related information
            if ((threadInfo.Stack.Count == 3) &&
                (threadInfo.Stack[0].MethodSignature == "System.Threading.LowLevelLifoSemaphore.WaitForSignal(Int32)") &&
                (threadInfo.Stack[1].MethodSignature == "System.Threading.LowLevelLifoSemaphore.Wait(Int32, Boolean)") &&
                (threadInfo.Stack[2].MethodSignature == "System.Threading.PortableThreadPool+WorkerThread.WorkerThreadStart()"))
            {
              // A stack that is nothing but the idle wait must match exactly: three frames in this
              // order. Any extra frame keeps the thread.
              threadInfo.Stack.Clear();
            }

            // if the stack info is one of the following, ignore it as we cannot extract more domain-related information
            if ((threadInfo.Stack.Count == 1) &&
                (threadInfo.Stack[0].MethodSignature == "System.Threading.PortableThreadPool+IOCompletionPoller.Poll()"))
            {
              threadInfo.Stack.Clear();
            }

            // if the stack info is one of the following, ignore it as we cannot extract more domain-related information
            if ((threadInfo.Stack.Count == 3) &&
                (threadInfo.Stack[0].MethodSignature == "System.Threading.WaitHandle.WaitOneCore(IntPtr, Int32)") &&
                (threadInfo.Stack[1].MethodSignature == "System.Threading.WaitHandle.WaitOneNoCheck(Int32)") &&
                (threadInfo.Stack[2].MethodSignature == "System.Threading.TimerQueue.TimerThread()"))
            {
              threadInfo.Stack.Clear();
            }
            
            // if the stack info is one of the following, ignore it as we cannot extract more domain-related information
            if ((threadInfo.Stack.Count == 3) &&
                (threadInfo.Stack[0].MethodSignature == "System.Threading.WaitHandle.WaitOneCore(IntPtr, Int32)") &&
                (threadInfo.Stack[1].MethodSignature == "System.Threading.WaitHandle.WaitOneNoCheck(Int32)") &&
                (threadInfo.Stack[2].MethodSignature == "System.Threading.PortableThreadPool+GateThread.GateThreadStart()"))
            {
              threadInfo.Stack.Clear();
            }
            
            // Only stacks deeper than five frames are checked for the host's own entry or stdin
            // monitor methods; shorter ones are kept.
            if (threadInfo.Stack.Count > 5)
            {
              // if the stack info includes one of the following, ignore it as we cannot extract more domain-related information
              if (threadInfo.Stack.Any(s =>
                    s.MethodSignature == "Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.Program.StdInMonitor()" ||
                    s.MethodSignature == "Welbelio.Glow.Firefly.SrvHost.Program.<Main>(System.String[])"))
              {
                threadInfo.Stack.Clear();
              }
            }

            // Threads whose stack is empty, either from the filters or because no frame qualified,
            // are left out of the reply.
            if (threadInfo.Stack.Count > 0)
              threads.Add(threadInfo);
          }
        }
      }
    }
    catch (Exception ex)
    {
      // Any failure, including attach or snapshot errors, gives a failed response carrying the
      // exception message instead of throwing.
      DebugEx.Assert(ex, "failed to collect thread stack information");
      return new CollectThreadStackMsg.Response()
      {
        IsSuccess = false,
        Message = ex.Message,
      };
    }

    return new CollectThreadStackMsg.Response()
    {
      IsSuccess = true,
      Threads = threads,
    };
  }
}
