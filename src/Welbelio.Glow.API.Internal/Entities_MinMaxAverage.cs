/*
 * Summarizes a set of numbers as minimum, maximum and average, in a float form and a uint form,
 * both serialized by MessagePack with integer keys 0 to 2. Each struct can be built from explicit
 * values, from a raw sequence with optional filtering, or by merging earlier summaries.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using MessagePack;

namespace Welbelio.Glow.API.Internal;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public struct MinMaxAverage
{
    public MinMaxAverage(float min, float max, float average)
    {
        Min     = min;
        Max     = max;
        Average = average;
    }

    /// <summary>
    /// ignoreNegatives is checked first; when it is true, ignoreZeros has no effect, and zeros are
    /// kept because the filter only drops values below -0.00001.
    /// </summary>
    public MinMaxAverage(IEnumerable<float> sequence, bool ignoreZeros = false, bool ignoreNegatives = false)
    {
        if(ignoreNegatives == true)
        {
            // All is true for an empty sequence too, so empty or all-negative input gives -1 in
            // all three fields. Example: {-2, 0, 4} gives Min 0, Max 4, Average 2.
            if(sequence.All(s => s < -0.00001f))
                Min    = Max = Average = -1f;
            else
            {
                Min     = sequence.Where(s => s > -0.00001f).Min();
                Max     = sequence.Where(s => s > -0.00001f).Max();
                Average = sequence.Where(s => s > -0.00001f).Average();
            }
        }
        else
        {
            if(ignoreZeros == true)
            {
                // Zero is tested with AlmostEqual rather than ==; empty or all-zero input gives 0
                // in all three fields.
                if(sequence.All(s => s.AlmostEqual(0f)))
                    Min    = Max = Average = 0f;
                else
                {
                    Min     = sequence.Where(s => !s.AlmostEqual(0f)).Min();
                    Max     = sequence.Where(s => !s.AlmostEqual(0f)).Max();
                    Average = sequence.Where(s => !s.AlmostEqual(0f)).Average();
                }
            }
            else
            {
                // On this unfiltered path, Enumerable.Min, Max and Average throw
                // InvalidOperationException for an empty sequence; each statistic enumerates the
                // sequence again.
                Min     = sequence.Min();
                Max     = sequence.Max();
                Average = sequence.Average();
            }
        }
    }

    /// <summary>
    /// Merges summaries into the smallest Min, the largest Max and the plain mean of the averages,
    /// unweighted by how many values each covered. Example: (1,3,2) and (5,9,7) give (1,9,4.5).
    /// </summary>
    public MinMaxAverage(IEnumerable<MinMaxAverage> sequence)
    {
        Min     = sequence.Select(s => s.Min).Min();
        Max     = sequence.Select(s => s.Max).Max();
        Average = sequence.Select(s => s.Average).Average();
    }

    [Key(         0)]
    public float Min     { get; set; }
    [Key(         1)] public float Max     { get; set; }
    [Key(         2)] public float Average { get; set; }

    public static readonly MinMaxAverage Zero     = new MinMaxAverage(0, 0, 0);
    public static readonly MinMaxAverage One      = new MinMaxAverage(1, 1, 1);
    public static readonly MinMaxAverage MinusOne = new MinMaxAverage(-1, -1, -1);
}

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public struct MinMaxAverageUInt32
{
    public static readonly MinMaxAverageUInt32 Zero = new MinMaxAverageUInt32(0, 0, 0);

    public MinMaxAverageUInt32(uint min, uint max, uint average)
    {
        Min     = min;
        Max     = max;
        Average = average;
    }

    /// <summary>
    /// Averages through long, then the cast truncates: {1,2} gives 1.5 and stores 1. With
    /// ignoreZeros, empty or all-zero input gives 0; without it, empty input throws.
    /// </summary>
    public MinMaxAverageUInt32(IEnumerable<uint> sequence, bool ignoreZeros = false)
    {
        if(ignoreZeros == true)
        {
            if(sequence.All(s => s == 0))
                Min    = Max = Average = 0;
            else
            {
                Min     = sequence.Where(s => s != 0).Min();
                Max     = sequence.Where(s => s != 0).Max();
                Average = (uint) sequence.Where(s => s != 0).Select(v => (long) v).Average();
            }
        }
        else
        {
            Min     = sequence.Min();
            Max     = sequence.Max();
            Average = (uint) sequence.Select(v => (long) v).Average();
        }
    }

    /// <summary>
    /// Same merge rule as the float version, with the mean of the averages truncated to uint.
    /// </summary>
    public MinMaxAverageUInt32(IEnumerable<MinMaxAverageUInt32> sequence)
    {
        Min     = sequence.Select(s => s.Min).Min();
        Max     = sequence.Select(s => s.Max).Max();
        Average = (uint) sequence.Select(s => (long) s.Average).Average();
    }

    [Key(         0)]
    public uint Min { get; set; }
    [Key(                    1)] public uint Max     { get; set; }
    [Key(                    2)] public uint Average { get; set; }
}
