/*
 * Sorts strings in natural order by splitting each one into runs of digits and runs of non-digits,
 * then comparing the runs pairwise from the left. Compare takes one run from each string, with
 * InChunk deciding where a run ends. Numeric runs are compared by integer value and other runs as
 * strings, and the first pair that differs decides the result. For example, "file2" and "file10"
 * tie on "file", then 2 < 10 gives -1, whereas plain string order would put "file10" first.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Text;
namespace Welbelio;
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AlphanumComparator<T> : IComparer<T>
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    enum ChunkType
    {
        Alphanumeric,
        Numeric
    }
    /// <summary>
    /// Returns true when ch is the same kind (digit or non-digit) as otherCh, the first character
    /// of the run being built; so "ab12" splits into "ab" then "12".
    /// </summary>
    private bool InChunk(char ch, char otherCh)
    {
        ChunkType type = ChunkType.Alphanumeric;
        if (char.IsDigit(otherCh))
        {
            type = ChunkType.Numeric;
        }
        if ((type == ChunkType.Alphanumeric && char.IsDigit(ch))
            || (type == ChunkType.Numeric && !char.IsDigit(ch)))
        {
            return false;
        }
        return true;
    }
    public int Compare(T x, T y)
    {
        string s1 = x as string;
        string s2 = y as string;
        // Arguments that are not strings, or are null, count as equal, so such a pair never
        // changes order.
        if (s1 == null || s2 == null)
        {
            return 0;
        }
        int thisMarker = 0, thisNumericChunk = 0;
        int thatMarker = 0, thatNumericChunk = 0;
        while ((thisMarker < s1.Length) || (thatMarker < s2.Length))
        {
            // All earlier runs matched and this string ran out first, so a string sorts before any
            // longer string it begins with: "a1" before "a1b".
            if (thisMarker >= s1.Length)
            {
                return -1;
            }
            else if (thatMarker >= s2.Length)
            {
                return 1;
            }
            char thisCh = s1[thisMarker];
            char thatCh = s2[thatMarker];
            StringBuilder thisChunk = new StringBuilder();
            StringBuilder thatChunk = new StringBuilder();
            while ((thisMarker < s1.Length) && (thisChunk.Length == 0 || InChunk(thisCh, thisChunk[0])))
            {
                thisChunk.Append(thisCh);
                thisMarker++;

                if (thisMarker < s1.Length)
                {
                    thisCh = s1[thisMarker];
                }
            }
            while ((thatMarker < s2.Length) && (thatChunk.Length == 0 || InChunk(thatCh, thatChunk[0])))
            {
                thatChunk.Append(thatCh);
                thatMarker++;
                if (thatMarker < s2.Length)
                {
                    thatCh = s2[thatMarker];
                }
            }
            // If both chunks contain numeric characters, sort them numerically
            int result = 0;
            // Numeric order applies only when both runs are digits; a digit run against a letter
            // run falls through to the string comparison below.
            if (char.IsDigit(thisChunk[0]) && char.IsDigit(thatChunk[0]))
            {
                thisNumericChunk = Extensions.ParseToInt32(thisChunk.ToStringInvariant(), 0);
                thatNumericChunk = Extensions.ParseToInt32(thatChunk.ToStringInvariant(), 0);
                if (thisNumericChunk < thatNumericChunk)
                {
                    result = -1;
                }
                if (thisNumericChunk > thatNumericChunk)
                {
                    result = 1;
                }
            }
            else
            {
                result = thisChunk.ToStringInvariant().CompareTo(thatChunk.ToStringInvariant());
            }

            if (result != 0)
            {
                return result;
            }
        }

        return 0;
    }
}
