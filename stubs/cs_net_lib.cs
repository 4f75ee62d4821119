// Replacement for cs_net_lib, the component library that ships with Tekla Structures: Compare and
// SetPlane do the real work on the stand-in model; Security stands in for its licence check against the
// licence server, and always refuses.
using System;
using System.Collections.Generic;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace cs_net_lib
{
	/// <summary>Comparisons of lengths in millimetres, within a small tolerance.</summary>
	public static class Compare
	{
		const double Tolerance = 0.001;

		public static bool EQ(double a, double b)
		{
			return Math.Abs(a - b) < Tolerance;
		}

		public static bool NE(double a, double b)
		{
			return !EQ(a, b);
		}

		public static bool LT(double a, double b)
		{
			return a < b - Tolerance;
		}

		public static bool LE(double a, double b)
		{
			return a < b + Tolerance;
		}

		public static bool GE(double a, double b)
		{
			return a > b - Tolerance;
		}
	}

	/// <summary>Changes the model's current plane, rewriting the registered points in place and re-selecting
	/// the registered objects; each End undoes the latest Begin.</summary>
	public class SetPlane
	{
		readonly WorkPlaneHandler handler;
		readonly List<ModelObject> objects = new List<ModelObject>();
		readonly List<Point> points = new List<Point>();
		readonly Stack<TransformationPlane> previous = new Stack<TransformationPlane>();

		public SetPlane(Model model)
		{
			handler = model.GetWorkPlaneHandler();
		}

		public void AddModelObjects(ModelObject[] modelObjects)
		{
			objects.AddRange(modelObjects);
		}

		public void AddPoints(Point[] newPoints)
		{
			points.AddRange(newPoints);
		}

		/// <summary><paramref name="system"/> is given in the current plane's coordinates.</summary>
		public void Begin(CoordinateSystem system)
		{
			TransformationPlane current = handler.GetCurrentTransformationPlane();
			previous.Push(current);
			Change(current, new TransformationPlane(current.ToGlobal(system)));
		}

		public void End()
		{
			Change(handler.GetCurrentTransformationPlane(), previous.Pop());
		}

		void Change(TransformationPlane from, TransformationPlane to)
		{
			foreach (Point point in points)
			{
				Point moved = to.ToLocal(from.ToGlobal(point));
				point.X = moved.X;
				point.Y = moved.Y;
				point.Z = moved.Z;
			}
			handler.SetCurrentTransformationPlane(to);
			foreach (ModelObject modelObject in objects)
				if (modelObject != null)
					modelObject.Select();
		}
	}

	/// <summary>Stands in for the licence check: the licence server is not here, so permission is never given.</summary>
	public class Security
	{
		static readonly Security instance = new Security();

		public static Security GetInstance()
		{
			return instance;
		}

		public string SecretProgramNameString { get; set; }
		public string SecretVersionNumberString { get; set; }

		public bool ObtainPermission(bool showMessage)
		{
			if (showMessage)
				Console.Error.WriteLine("No licence for " + SecretProgramNameString + " " + SecretVersionNumberString + ".");
			return false;
		}
	}
}
