/*
 * Console helpers that send output through a queue instead of writing it directly, and read masked
 * or multi-line keyboard input. Write and WriteLine only enqueue text. The queue's consumer
 * delegate, _consumer, takes each batch of queued strings, passes every string to the optional
 * WriteLineCB callback and then writes the batch to Out in chunks. On Windows, callers can also
 * register handlers for console control events and send a break event to a process group.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace Welbelio
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class ConsoleEx
    {
        public delegate bool ConsoleCtrlEventHandler(CtrlType sig);

        /// <summary>A delegate called for every line written to the console. Allowable to set to null.</summary>
        public static Action<string> WriteLineCB = null;


        /// <summary>
        /// Each queued string reaches _consumer as one element of an ArraySegment batch, and
        /// flooding protection is set to DropRequest.
        /// </summary>
        private static readonly RequestQueueConsumer<string> rqc =
            new RequestQueueConsumer<string>(_consumer, 65536, RequestQueueConsumer.FloodingProtectionMethods.DropRequest, false, 256, false);

        /// <summary>
        /// Reused across batches and cleared at the start of each _consumer call, so one batch's
        /// text never carries into the next.
        /// </summary>
        private static readonly StringBuilder str_builder = new StringBuilder(65536);

        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum CtrlType
        {
            /// <summary>
            /// These values match the control codes Windows passes to a console control handler.
            /// </summary>
            CTRL_C_EVENT = 0,
            CTRL_BREAK_EVENT = 1,
            CTRL_CLOSE_EVENT = 2,
            CTRL_LOGOFF_EVENT = 5,
            CTRL_SHUTDOWN_EVENT = 6
        }

        [DllImport("Kernel32", EntryPoint = "GenerateConsoleCtrlEvent")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static extern bool GenerateConsoleCtrlEvent(int dwCtrlEvent, int dwProcessGroupId);

        [DllImport("Kernel32", EntryPoint = "SetConsoleCtrlHandler")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        private static extern bool SetConsoleCtrlHandler(ConsoleCtrlEventHandler handler, bool add);


        /// <summary>
        /// Holds every delegate passed to SetConsoleCtrlHandler, so the garbage collector cannot
        /// reclaim one while native code still calls it.
        /// </summary>
        private static ConsoleCtrlEventHandler _handler;

        /// <summary>
        /// Read fresh on each access, so a writer set through Console.SetOut is picked up by the
        /// next batch.
        /// </summary>
        public static TextWriter Out => Console.Out;

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void Write(string text)
        {
            // Goes through the same queue as WriteLine, so _consumer also puts a line break after
            // this text.
            rqc.EnqueueAsync(text);
        }


        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void WriteLine() => WriteLine(string.Empty);


        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void WriteLine(string text)
        {
            rqc.EnqueueAsync(text);
        }

        /// <summary>
        /// Waits until the new key is pressed and returns it's passed value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static ConsoleKeyInfo ReadKey()
        {
            return Console.ReadKey();
        }

        /// <summary>
        /// Reads the next line of input and returns the entered value.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string ReadLine()
        {
            return Console.ReadLine();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void ClearInput()
        {
            while (Console.KeyAvailable) Console.ReadKey(true);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string GetMaskedInput(bool IgnoreControlCharacters = true)
        {
            string result = "";
            while (true)
            {
                var key = Console.ReadKey(true);
                // Backspace and Enter are handled before the control-character check, so
                // IgnoreControlCharacters never affects them.
                if (key.Key == ConsoleKey.Backspace)
                {
                    if (result.Length > 0)
                    {
                        result = result.Substring(0, result.Length - 1);
                        // Moves the cursor back, overwrites the last asterisk with a space and
                        // moves back again. For example, typing "ab" and then Backspace leaves "a"
                        // and one asterisk on screen.
                        Console.Write("\b \b");
                    }

                    continue;
                }

                if (key.Key == ConsoleKey.Enter) break;
                if (IgnoreControlCharacters)
                    if (char.IsControl(key.KeyChar))
                        continue;
                result += key.KeyChar;
                Console.Write("*");
            }

            return result;
        }


        /// <summary>
        /// Enter keys are never added to the result, so lines typed across several Enters are
        /// joined with no separator.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static string ReadLongLine(bool IgnoreControlCharacters = true, bool returnOnDoubleEnter = false,
            Func<string, bool> enterEarlyBreakCondition = null)
        {
            ConsoleKeyInfo lastEntered = new ConsoleKeyInfo();
            string result = "";
            while (true)
            {
                var key = Console.ReadKey(true);
                if (key.Key == ConsoleKey.Enter)
                {
                    Console.WriteLine();
                    if (enterEarlyBreakCondition != null)
                    {
                        if (enterEarlyBreakCondition(result))
                        {
                            break;
                        }

                        // With a callback, Enter only ends input when the callback accepts the
                        // text or when this is a second Enter in a row with returnOnDoubleEnter
                        // set. Otherwise the loop keeps reading, even if returnOnDoubleEnter is
                        // false.
                        if (returnOnDoubleEnter && lastEntered.Key == ConsoleKey.Enter)
                        {
                            break;
                        }

                        lastEntered = key;
                        continue;
                    }

                    if (!returnOnDoubleEnter)
                    {
                        break;
                    }

                    // Any other key resets lastEntered, which breaks an Enter run. For example,
                    // typing "ab", Enter, "c", Enter, Enter returns "abc".
                    if (lastEntered.Key == ConsoleKey.Enter)
                    {
                        break;
                    }

                    lastEntered = key;
                    continue;
                }

                if (key.Key == ConsoleKey.Backspace)
                {
                    if (result.Length > 0)
                    {
                        // A Backspace is never added to the result, whatever
                        // IgnoreControlCharacters is set to.
                        result = result[..^1];
                        Console.Write("\b \b");
                    }
                }
                else if (!IgnoreControlCharacters || !char.IsControl(key.KeyChar))
                {
                    result += key.KeyChar;
                    Console.Write(key.KeyChar);
                }

                lastEntered = key;
            }

            return result;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private static ValueTask _consumer(ArraySegment<string> args)
        {
            // Out and WriteLineCB are read once, so a change made during the batch only takes
            // effect from the next batch.
            var console_writer = Out;
            var write_cb = WriteLineCB;
            if (write_cb is not null)
            {
                try
                {
                    foreach (var msg in args)
                    {
                        write_cb(msg);
                    }
                }
                catch
                {
                    // A callback that throws is turned off for all later batches. The rest of the
                    // current batch still goes to the console.
                    WriteLineCB = null;
                }
            }

            str_builder.Clear();
            foreach (var msg in args)
            {
                str_builder.AppendLine(msg);
                // Flushes when the buffer passes 32768 characters, which keeps each write to the
                // console writer bounded in size.
                if (str_builder.Length > 32768)
                {
                    console_writer.Write(str_builder);
                    str_builder.Clear();
                }
            }

            console_writer.Write(str_builder);
            return ValueTask.CompletedTask;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void RegisterExitCaptureHandler(ConsoleCtrlEventHandler handler)
        {
            // On other platforms the handler is neither stored nor registered.
            if (!EnvironmentEx.IsRunningOnWindows)
                return;

            try
            {
                // Registration failures are swallowed, so the caller gets no sign of whether the
                // handler was installed.
                var registered = new ConsoleCtrlEventHandler(handler);
                _handler += registered;
                SetConsoleCtrlHandler(registered, true);
            }
            catch
            {
                // ignored
            }
        }

        /// <summary>
        /// Returns the result of the native GenerateConsoleCtrlEvent call.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool SendConsoleCtrlC(int processId)
        {
            // processId is passed as the process group id. CTRL_C_EVENT cannot be limited to a
            // group (with a nonzero id the call succeeds but the group never gets it), so the group
            // gets CTRL_BREAK_EVENT, which the default handler and Console.CancelKeyPress take as
            // they take Ctrl+C.
            return GenerateConsoleCtrlEvent((int)CtrlType.CTRL_BREAK_EVENT, processId);
        }
    }
}
