using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels.Pages.Admin.Entities;

/// <summary>
/// A position on the connectivity map's canvas.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public readonly record struct Point(double X, double Y)
{
    public static Point Add(Point point, Vector vector) => new(point.X + vector.X, point.Y + vector.Y);

    public static Point Subtract(Point point, Vector vector) => new(point.X - vector.X, point.Y - vector.Y);

    /// <summary>
    /// The displacement that leads from <paramref name="point2"/> to <paramref name="point1"/>.
    /// </summary>
    public static Vector Subtract(Point point1, Point point2) => new(point1.X - point2.X, point1.Y - point2.Y);
}

/// <summary>
/// A displacement on the connectivity map's canvas.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public readonly record struct Vector(double X, double Y)
{
    public double Length => Math.Sqrt(X * X + Y * Y);

    /// <summary>
    /// The vector of length 1 in the same direction; a zero vector stays zero.
    /// </summary>
    public Vector Normalize()
    {
        double length = Length;
        return length == 0 ? this : new Vector(X / length, Y / length);
    }

    public static Vector Multiply(Vector vector, double scalar) => new(vector.X * scalar, vector.Y * scalar);
}
