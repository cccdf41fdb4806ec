/*
 * Splits a slash-separated path into segments once and caches the result per string instance in a
 * ConditionalWeakTable. Equal strings that are different instances are therefore split again. A
 * Reader is a cursor over the shared segment array. It lets callers peek, dequeue and rebuild the
 * remaining path without copying the array.
 */
using Cysharp.Text;
using System.Runtime.CompilerServices;

namespace Welbelio.Glow.Prism.Types;

internal sealed class StringSplitQueue
{
    readonly string[] args;

    private StringSplitQueue(string pathStr)
    {
        ResizableArrayBuilder<string?> pathArgsList = new ResizableArrayBuilder<string?>(8);
        // Outer slashes are trimmed and empty segments from "//" are skipped. ".." removes the
        // previous segment, so "/a/b/../c/" gives ["a","c"]. Whitespace is trimmed only from
        // segments that a slash follows.
        var pathSpan = pathStr.AsSpan().Trim('/');
        while (pathSpan.Length > 0)
        {
            var splitterPosi = pathSpan.IndexOf('/');
            ReadOnlySpan<char> elementSpan;
            if (splitterPosi == -1)
            {
                elementSpan = pathSpan;
                pathSpan = ReadOnlySpan<char>.Empty;
            }
            else
            {
                elementSpan = pathSpan.Slice(0, splitterPosi).Trim();
                pathSpan = pathSpan.Slice(splitterPosi + 1);
            }
            if (elementSpan.Length > 0)
            {
                if (elementSpan == "..")
                {
                    pathArgsList.RemoveLast();
                }
                else
                {
                    pathArgsList.Add(Helpers.WeakInternSafe(elementSpan));
                }
            }
        }
        args = pathArgsList.GetArray()!;
    }

    static readonly ConditionalWeakTable<string, StringSplitQueue> __cache = new();

    public static StringSplitQueue GetStack(string pathStr)
    {
        // Two threads may both build an instance for the same string. AddOrUpdate keeps the last
        // one, and both are equivalent.
        if (!__cache.TryGetValue(pathStr, out var cache))
        {
            cache = new StringSplitQueue(pathStr);
            __cache.AddOrUpdate(pathStr, cache);
        }
        return cache;
    }

    public Reader GetReader()
    {
        return new Reader(this);
    }

    /// <summary>
    /// Reader is a struct, so each copy advances its own position over the shared array.
    /// </summary>
    public struct Reader
    {
        int index;
        int len;
        readonly string?[] args;

        public int Count => len - index;

        internal Reader(StringSplitQueue argStack)
        {
            this.args = argStack.args;
            this.index = 0;
            this.len = args.Length;
        }

        public string? PeekOrDefault()
        {
            if (index >= len) return null;
            return args[index];
        }

        /// <summary>
        /// extra is counted from the current position, so PeekOrDefault(1) looks one segment past
        /// the next one to dequeue.
        /// </summary>
        public string? PeekOrDefault(int extra)
        {
            if (index + extra >= len) return null;
            return args[index + extra];
        }

        public bool TryPeek(out string? ret)
        {
            if (index < len)
            {
                ret = args[index];
                return true;
            }
            ret = null;
            return false;
        }

        public bool TryPeek(int extra, out string? ret)
        {
            var j = index + extra;
            if (j < len)
            {
                ret = args[j];
                return true;
            }
            ret = null;
            return false;
        }


        public string? DequeueOrDefault()
        {
            if (index >= len) return null;
            var i = index;
            index++;
            return args[i];
        }

        /// <summary>
        /// Joins the remaining segments without consuming them, putting separators between segments
        /// but not after the last. Remaining ["a","c"] with prefix "/" gives "/a/c".
        /// </summary>
        public string Build(string? prefix = null, string? suffix = null, char separator = '/')
        {
            using var str = ZString.CreateStringBuilder(true);
            if (prefix != null)
            {
                str.Append(prefix);
            }
            int i = 0;

            var lastIndex = Count - 1;

            for (int j = index; j < len; j++)
            {
                str.Append(args[j]);
                if (i != lastIndex)
                {
                    str.Append(separator);
                }
                i++;
            }

            if (suffix != null)
            {
                str.Append(suffix);
            }
            return str.ToString();
        }

        /// <summary>
        /// Returns null, rather than an empty array, when nothing remains.
        /// </summary>
        public string[]? ToArrayOrNull()
        {
            if (index >= len) return null;
            return args.Skip(index).ToArray()!;
        }
    }
}
