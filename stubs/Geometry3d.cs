// Stand-in for Tekla Structures' Tekla.Structures.Geometry3d: points, vectors and coordinate systems.
namespace Tekla.Structures.Geometry3d
{
	/// <summary>
	/// Points, vectors and coordinate systems; a vector scales when multiplied by a number.
	/// </summary>
	public class Point
	{
		public double X { get; set; }
		public double Y { get; set; }
		public double Z { get; set; }

		public Point() { }

		public Point(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public Point(Point point) : this(point.X, point.Y, point.Z) { }
	}

	public class Vector : Point
	{
		public Vector(double x, double y, double z) : base(x, y, z) { }

		public static Vector operator *(double factor, Vector vector)
		{
			return new Vector(factor * vector.X, factor * vector.Y, factor * vector.Z);
		}
	}

	public class CoordinateSystem
	{
		public Point Origin { get; set; } = new Point();
		public Vector AxisX { get; set; } = new Vector(1, 0, 0);
		public Vector AxisY { get; set; } = new Vector(0, 1, 0);
	}
}
