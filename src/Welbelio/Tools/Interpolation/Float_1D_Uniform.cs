using System;

namespace Welbelio.Tools.Interpolation;

/// <summary>
/// Smooth 1D interpolation of values sampled on a uniform grid (a cardinal spline through every
/// point). Used by the line chart to draw smooth curves.
/// </summary>
public static class Float_1D_Uniform
{
    /// <summary>
    /// Work buffers reused between calls; a default instance has Length 0.
    /// </summary>
    public struct Arrays
    {
        internal float[] Tangents;
        public int Length => Tangents?.Length ?? 0;
    }

    public static Arrays AllocateHelperArrays(int count)
    {
        return new Arrays { Tangents = new float[count] };
    }

    /// <summary>
    /// Resamples <paramref name="yValues"/> into <paramref name="outCount"/> evenly spaced values
    /// spanning the first to the last point. <paramref name="smoothness"/> scales the tangents:
    /// 0 gives straight segments, 1 a Catmull-Rom spline.
    /// </summary>
    public static void Interpolate1D(float[] yValues, int outCount, float smoothness, ref Arrays arrays, ref float[] result)
    {
        int n = yValues.Length;
        if (result == null || result.Length < outCount)
            result = new float[outCount];
        if (outCount <= 0)
            return;
        if (n == 0)
        {
            Array.Clear(result, 0, outCount);
            return;
        }
        if (n == 1)
        {
            Array.Fill(result, yValues[0], 0, outCount);
            return;
        }
        if (arrays.Length < n)
            arrays = AllocateHelperArrays(n);

        var m = arrays.Tangents;
        for (int i = 0; i < n; i++)
        {
            float prev = yValues[Math.Max(i - 1, 0)];
            float next = yValues[Math.Min(i + 1, n - 1)];
            float span = Math.Min(i + 1, n - 1) - Math.Max(i - 1, 0);
            m[i] = smoothness * (next - prev) / span;
        }

        float step = outCount > 1 ? (n - 1) / (float)(outCount - 1) : 0;
        for (int k = 0; k < outCount; k++)
        {
            float x = k * step;
            int i = Math.Min((int)x, n - 2);
            float t = x - i;
            float t2 = t * t, t3 = t2 * t;
            float h00 = 2 * t3 - 3 * t2 + 1;
            float h10 = t3 - 2 * t2 + t;
            float h01 = -2 * t3 + 3 * t2;
            float h11 = t3 - t2;
            result[k] = h00 * yValues[i] + h10 * m[i] + h01 * yValues[i + 1] + h11 * m[i + 1];
        }
    }
}
