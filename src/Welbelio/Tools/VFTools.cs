/*
 * Static helpers for common chores: reading a file from disk or a URL, comparing, chunking and
 * MD5-hashing strings, testing type relations, opening URLs, running an external process and
 * collecting its output, splitting a command line, trimming base64 text and reading an assembly's
 * public key token. The methods share no state. Each can be called on its own in any order.
 */
namespace Welbelio.Tools;

using System.ComponentModel;
using System.Diagnostics;

using Welbelio.Streams;

using System.Net.Mail;
using System.Security.Cryptography;
using System.Net.Sockets;
using System.Reflection.PortableExecutable;
using System.Runtime.Loader;
using System.Text;

/// <summary>
/// Various tools class
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public static class VFTools
{
    /// <summary>
    /// Reads or downloads a file.
    /// </summary>
    /// <param name="fileSource">The file source, can be a url or local file full path</param>
    /// <param name="maxLength">Maximum stream length to allow</param>
    /// <param name="cancellationToken">Cancellation token</param>
    /// <returns>File contents (byte[])</returns>
    /// <exception cref="FileNotFoundException">File not found</exception>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static Task<byte[]?> ReadOrDownloadFile(string fileSource, CancellationToken cancellationToken, int maxLength = 1024 * 1024 * 1024)
    {
        // A null or blank source gives a completed task holding null instead of an exception.
        if (string.IsNullOrWhiteSpace(fileSource))
        {
            return Task.FromResult<byte[]?>(null);
        }

        if (fileSource.StartsWith("http://", false) || fileSource.StartsWith("https://", false))
        {
            return Http.DownloadFile(fileSource, maxLength, cancellationToken);
        }

        return File.ReadAllBytesAsync(fileSource, cancellationToken);
    }

    /// <summary>
    /// Compares to strings for equlity
    /// </summary>
    /// <param name="A">String A</param>
    /// <param name="B">String B</param>
    /// <param name="IgnoreCase">Ignore case</param>
    /// <returns>True if strings are equal, false otherwise</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool StringEqualityEx(string? A, string? B, bool IgnoreCase = false)
    {
        // Blank strings are normalized to null so that null, "" and "  " all compare equal. For
        // example, (" ", null) gives true and ("a", "") gives false.
        if (string.IsNullOrWhiteSpace(A))
        {
            A = null;
        }

        if (string.IsNullOrWhiteSpace(B))
        {
            B = null;
        }

        if (A == null && B == null)
        {
            return true;
        }

        if ((A != null && B == null) || (A == null && B != null))
        {
            return false;
        }

        // Non-blank strings are compared ordinally without trimming, so "a " and "a" differ.
        return string.Compare(A!, B!, IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) == 0;
    }

    /// <summary>
    /// Chunks a string to strings
    /// </summary>
    /// <param name="str">String to chunk</param>
    /// <param name="chunkSize">Chunk size</param>
    /// <returns>The chunks</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static IEnumerable<string> StringChunk(string str, int chunkSize)
    {
        // This is an iterator, so nothing runs, not even the read of str.Length, until the result
        // is enumerated.
        int startsAt = 0;

        while (startsAt < str.Length)
        {
            // The last chunk holds whatever is left. For example, "abcde" with size 2 yields "ab",
            // "cd" and "e".
            yield return str.Substring(startsAt, Math.Min(chunkSize, str.Length - startsAt));
            startsAt += chunkSize;
        }
    }

    /// <summary>
    /// Generates a random hash
    /// </summary>
    /// <param name="seed">Seed</param>
    /// <returns>Random hash</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string GenerateRandomHash(string seed)
    {
        using (MD5 md5Hash = MD5.Create())
        {
            // A random integer is appended to the seed before hashing, so calls with the same seed
            // give different hashes. ASCII encoding turns non-ASCII characters into '?'.
            var buff = System.Text.Encoding.ASCII.GetBytes(seed + MathTools.GetRandomNumber(int.MinValue + 1, int.MaxValue - 1).ToStringInvariant());

            byte[] data = md5Hash.ComputeHash(buff);

            var sb = new System.Text.StringBuilder(data.Length);

            for (int i = 0; i < data.Length; i++)
            {
                // Each of the 16 MD5 bytes becomes two uppercase hex digits, for 32 characters in
                // total. The result has the form seed + "-" + those 32 characters.
                sb.Append(data[i].ToString("X2"));
            }

            return seed + "-" + sb.ToStringInvariant();
        }
    }

    /// <summary>
    /// Generates a deterministic buffer
    /// </summary>
    /// <param name="length">Buffer length</param>
    /// <returns>The buffer</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static byte[] GenerateDeterministricBuffer(int length)
    {
        // The buffer holds whatever the stream yields when read to its end. The stream is disposed
        // after reading.
        using (var ds = new DeterministicStream(length, true))
        {
            return ds.ReadToEnd();
        }
    }

    /// <summary>
    /// Hash string
    /// </summary>
    /// <param name="seed">Seed</param>
    /// <returns>Hash</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string HashString(string seed)
    {
        // Null or empty input is returned unchanged without hashing.
        if (string.IsNullOrEmpty(seed))
        {
            return seed;
        }

        using (MD5 md5Hash = MD5.Create())
        {
            var buff = System.Text.Encoding.ASCII.GetBytes(seed);

            byte[] data = md5Hash.ComputeHash(buff);

            var sb = new System.Text.StringBuilder(data.Length);

            for (int i = 0; i < data.Length; i++)
            {
                sb.Append(data[i].ToString("X2"));
            }

            // Unlike GenerateRandomHash, there is no random part and no seed prefix, so the same
            // seed always gives the same 32 hex characters.
            return sb.ToStringInvariant();
        }
    }

    /// <summary>
    /// Check if type inherits interface
    /// </summary>
    /// <param name="inheritor">Type </param>
    /// <param name="interface_type">Interface type</param>
    /// <returns>True if class inherits interface, false otherwise</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool InheritsFromInterface(Type inheritor, Type interface_type)
    {
        // The match is made by the interface's full name through Type.GetInterface, which searches
        // interfaces the type implements or inherits.
        return inheritor.GetInterface(interface_type.FullName!) != null;
    }

    /// <summary>
    /// Checks if an object inherits from a raw generic type
    /// </summary>
    /// <param name="toCheck">Type to check</param>
    /// <param name="generic">Generic type</param>
    /// <returns>True if it inherits, false otherwise</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool IsSubclassOfRawGeneric(Type toCheck, Type generic)
    {
        // Plain assignability covers closed types. An open definition like List<> is never
        // assignable from List<int>, so such cases fall through to the checks below.
        if (generic.IsAssignableFrom(toCheck))
        {
            return true;
        }

        // The walk starts with toCheck itself. For example, List<int> against typeof(List<>)
        // matches at the first step.
        for (var t = toCheck; t is not null; t = t.BaseType)
        {
            if (t.IsGenericType && t.GetGenericTypeDefinition() == generic)
            {
                return true;
            }
        }

        // Interfaces are checked last. For example, List<int> against typeof(IEnumerable<>) is
        // true here.
        return toCheck.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == generic);
    }

    /// <summary>
    /// Checks if an object inherits from a raw generic type
    /// </summary>
    /// <param name="toCheck">Type to check</param>
    /// <param name="generic">Generic type</param>
    /// <returns>True if it inherits, false otherwise</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool IsSubclassOfRawGeneric(Type toCheck, IEnumerable<Type?> generic)
    {
        // Null candidates are skipped. The first match returns true, and an empty or all-null
        // sequence gives false.
        foreach (var g in generic.WhereNotNull())
        {
            if (IsSubclassOfRawGeneric(toCheck, g))
            {
                return true;
            }
            
        }
        return false;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool OpenURL(string url)
    {
        // On Windows three launch methods are tried in order. The first one that does not throw
        // wins, and only if all fail is false returned.
        if (EnvironmentEx.IsRunningOnWindows)
        {
            try
            {
                // The empty "" argument fills start's title slot. Quotes in the url become %22 so
                // they cannot close the quoted argument passed to cmd.
                Process.Start(new ProcessStartInfo("cmd", $"/c start \"\" \"{url?.Replace("\"", "%22")}\"") { CreateNoWindow = true, UseShellExecute = false });
                return true;
            }
            catch { }

            try
            {
                Process.Start("start", url);
                return true;
            }
            catch { }

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(url);
                psi.UseShellExecute = true;
                Process.Start(psi);
                return true;
            }
            catch { }

            return false;
        }

        try
        {
            // On other platforms the url is handed to the shell once, and any exception gives
            // false.
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
            return true;
        }
        catch
        {
            return false;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static bool IsValidEmailAddress(string emailaddress)
    {
        if (string.IsNullOrWhiteSpace(emailaddress))
        {
            return false;
        }

        try
        {
            var mailAdd = new MailAddress(emailaddress);
            return true;
        }
        catch { }
        return false;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static async Task<(int exitCode, string output)> RunShellCommandAsync(string command, string arguments, string? workingDir = null, bool CreateNoWindow = true, Stream? inputStream = null, bool ignoreOutputStream = false)
    {
        try
        {
            // Error codes: -1 for an empty command or a failure before the process runs, and -123
            // for an exception after it started.
            if (string.IsNullOrEmpty(command))
            {
                return (-1, "Invalid command");
            }

            // A command that contains a space and does not already start with a quote is wrapped
            // in quotes.
            if (command.Contains(' ') && command[0] != '"')
            {
                command = $"\"{command}\"";
            }

            using var p = Process.Start(new ProcessStartInfo()
            {
                FileName = command,
                Arguments = arguments,
                WorkingDirectory = workingDir,
                UseShellExecute = false,
                CreateNoWindow = CreateNoWindow,
                RedirectStandardInput = inputStream is not null,
                RedirectStandardOutput = !ignoreOutputStream,
                RedirectStandardError = !ignoreOutputStream
            })!;

            try
            {
                // Standard error starts draining right away, alongside standard output. That way
                // the child does not stall on a full error pipe while standard output is being
                // read.
                Task<string>? errTask = ignoreOutputStream ? null : p.StandardError.ReadToEndAsync();

                var outputSB = new System.Text.StringBuilder();

                async Task outputTask()
                {
                    try
                    {
                        while (true)
                        {
                            // Output is read line by line. A read failure ends the loop quietly
                            // and keeps what was gathered so far. AppendLine re-terminates each
                            // line with Environment.NewLine.
                            string? txt = await p.StandardOutput.ReadLineAsync();
                            if (txt is null)
                            {
                                break;
                            }

                            outputSB.AppendLine(txt);
                        }
                    }
                    catch
                    {
                    }
                }

                Task? outTask = null;

                if (!ignoreOutputStream)
                {
                    outTask = Task.Run(outputTask);
                }

                if (inputStream is not null)
                {
                    // The input is copied in full and stdin is then closed, so the child sees end
                    // of input and can finish.
                    await inputStream.CopyToAsync(p.StandardInput.BaseStream);

                    p.StandardInput.Flush();
                    p.StandardInput.Close();
                }

                // After an initial 150 ms pause, sleepInLoop polls HasExited every 150 ms. If
                // HasExited throws, the wait just ends.
                await Task.Delay(150);

                static async Task sleepInLoop(Process p)
                {
                    await Task.Yield();

                    try
                    {
                        while (!p.HasExited)
                        {
                            await Task.Delay(150);
                        }
                    }
                    catch { }
                }

                await sleepInLoop(p);

                if (outTask is not null)
                {
                    await outTask.TimeoutAfter(TimespanEx.FromSeconds(3));
                }

                string? txt = outputSB?.ToString()?.Trim()?.Trim(['\r', '\n'])?.TrimOrNull();

                // On exit code 0 only standard output is returned, and standard error is ignored.
                if (p.ExitCode == 0)
                {
                    return (p.ExitCode, txt ?? string.Empty);
                }

                int exitCode = p.ExitCode;

                // On a non-zero exit, standard output is used if it has text, otherwise standard
                // error. For example, exit 2 with empty stdout and "file missing" on stderr gives
                // (2, "file missing").
                txt ??= errTask is null ? null : (await errTask)?.Trim()?.Trim(['\r', '\n'])?.Trim();

                return (exitCode, txt ?? string.Empty);
            }
            catch (Exception exc)
            {
                return (-123, exc.Message);
            }
        }
        catch (Exception exc)
        {
            return (-1, exc.Message);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static List<string> ParseCommandLine(string cmdLine)
    {
        List<string> parsedResult = [];

        StringBuilder currentArg = new StringBuilder();
        bool insideQuotes = false;
        bool escaping = false;

        cmdLine = cmdLine?.TrimOrNull();

        if (string.IsNullOrWhiteSpace(cmdLine))
        {
            return parsedResult;
        }

        for (int i = 0; i < cmdLine.Length; i++)
        {
            // A backslash is dropped and marks the next character as escaped. Two backslashes give
            // one, so "a\\b" becomes a\b. A backslash before an ordinary character just vanishes,
            // so a\nb becomes anb.
            if (cmdLine[i] == '\\')
            {
                // Check for escape.
                if (!escaping)
                {
                    // Begin escape/escaping
                    escaping = true;

                    continue;
                }

                // Escaped char.
                currentArg.Append('\\');
            }
            else if (cmdLine[i] == '\"')
            {
                // Check for escape.
                if (escaping)
                {
                    // Escaped char.
                    currentArg.Append(cmdLine[i]);
                }
                else if (!insideQuotes)
                {
                    // An opening quote does not flush earlier text, so ab"c d" yields the single
                    // argument "abc d".
                    insideQuotes = true;
                }
                else
                {
                    // A closing quote always ends the argument, even an empty one.
                    parsedResult.Add(currentArg.ToString());

                    currentArg = new StringBuilder();

                    insideQuotes = false;
                }
            }
            else if (cmdLine[i] == ' ')
            {
                // Inside quote, add to arg.
                if (insideQuotes)
                {
                    // Spaces inside quotes are kept. Outside quotes a run of spaces ends at most
                    // one argument, because empty text is never added there.
                    currentArg.Append(cmdLine[i]);
                }
                else if (currentArg.Length > 0)
                {
                    // Not inside quotes, set argument and add to array.
                    parsedResult.Add(currentArg.ToString());

                    currentArg = new StringBuilder();
                }
            }
            else
            {
                // Not a special char, add to arg.
                currentArg.Append(cmdLine[i]);
            }

            // An escape covers only the single character after the backslash.
            escaping = false;
        }

        // Add last arg.
        if (currentArg.Length > 0)
        {
            // Text left at the end is added, including text from an unclosed quote. For example,
            // "a b with no closing quote gives a b.
            parsedResult.Add(currentArg.ToString());
        }

        return parsedResult.WhereNotNullOrWhitespace().ToList();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? RepadBase64(string? base64)
    {
        if (base64 == null)
        {
            return null;
        }

        if (base64.Length == 0)
        {
            return string.Empty;
        }

        int size = base64.Length;

        // Only a string whose length leaves remainder 1 when divided by 4, and that ends in '=',
        // is changed. That one trailing character is removed, so "QUJD=" (length 5) becomes
        // "QUJD". Every other input is returned as is.
        if (size % 4 != 1)
        {
            return base64;
        }

        if (base64[size - 1] != '=')
        {
            return base64;
        }

        return base64.Substring(0, size - 1);

    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string? GetAssemblyPublicKeyToken(string fpath)
    {
        try
        {
            if (!File.Exists(fpath))
            {
                // A missing file gives null without touching the loader.
                return default;
            }

            // The assembly name is read from the file's metadata. Any exception, such as a file
            // that is not an assembly, gives null.
            return AssemblyLoadContext.GetAssemblyName(fpath).GetPublicKeyToken()?.ToHexString(null);
        }
        catch
        {
            return null;
        }
    }
}
