// Stand-in for Tekla Structures' Tekla.Structures.Model: the one open model, kept in memory in global
// coordinates and read and written through the current transformation plane, with the geometry of its
// beams. Assemblies are the model's grouping of its parts: GetAllObjects does not list them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model
{
	public class Model
	{
		internal static readonly SortedDictionary<int, ModelObject> Objects = new SortedDictionary<int, ModelObject>();
		internal static TransformationPlane Plane = new TransformationPlane(new CoordinateSystem());
		static int lastId;

		internal static int NextId()
		{
			return ++lastId;
		}

		internal static ModelObject Find(Identifier identifier)
		{
			ModelObject stored;
			return Objects.TryGetValue(identifier.ID, out stored) ? stored : null;
		}

		public ModelObject SelectModelObject(Identifier identifier)
		{
			ModelObject stored = Find(identifier);
			return stored == null ? null : stored.Copy(Plane.ToLocal);
		}

		public ModelObjectSelector GetModelObjectSelector()
		{
			return new ModelObjectSelector();
		}

		public WorkPlaneHandler GetWorkPlaneHandler()
		{
			return new WorkPlaneHandler();
		}
	}

	public class ModelObjectSelector
	{
		public ModelObjectEnumerator GetAllObjects()
		{
			return new ModelObjectEnumerator(Model.Objects.Values.Where(o => !(o is Assembly)).Select(o => o.Copy(Model.Plane.ToLocal)).ToList());
		}
	}

	public class ModelObjectEnumerator
	{
		readonly IEnumerator<ModelObject> objects;

		internal ModelObjectEnumerator(List<ModelObject> objects)
		{
			this.objects = objects.GetEnumerator();
		}

		public ModelObject Current { get { return objects.Current; } }

		public bool MoveNext()
		{
			return objects.MoveNext();
		}
	}

	public class WorkPlaneHandler
	{
		public TransformationPlane GetCurrentTransformationPlane()
		{
			return Model.Plane;
		}

		public bool SetCurrentTransformationPlane(TransformationPlane plane)
		{
			Model.Plane = plane;
			// Always true in this stub, which takes any plane without a check; Tekla Structures
			// reports a plane it cannot set with false.
			return true;
		}
	}

	/// <summary>A coordinate system given in global coordinates, with unit axes.</summary>
	public class TransformationPlane
	{
		readonly Point origin;
		readonly Vector axisX, axisY, axisZ;

		public TransformationPlane(CoordinateSystem system)
		{
			origin = new Point(system.Origin);
			axisX = Unit(system.AxisX);
			axisY = Unit(Add(system.AxisY, -Dot(system.AxisY, axisX), axisX));
			axisZ = new Vector(axisX.Y * axisY.Z - axisX.Z * axisY.Y, axisX.Z * axisY.X - axisX.X * axisY.Z, axisX.X * axisY.Y - axisX.Y * axisY.X);
		}

		internal static double Dot(Point a, Point b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		/// <summary>a + factor * b</summary>
		internal static Vector Add(Point a, double factor, Point b)
		{
			return new Vector(a.X + factor * b.X, a.Y + factor * b.Y, a.Z + factor * b.Z);
		}

		internal static Vector Unit(Point vector)
		{
			return Add(new Point(), 1 / Math.Sqrt(Dot(vector, vector)), vector);
		}

		internal Vector DirectionToLocal(Point direction)
		{
			return new Vector(Dot(direction, axisX), Dot(direction, axisY), Dot(direction, axisZ));
		}

		internal Vector DirectionToGlobal(Point direction)
		{
			return Add(Add(Add(new Point(), direction.X, axisX), direction.Y, axisY), direction.Z, axisZ);
		}

		internal Point ToLocal(Point point)
		{
			return new Point(DirectionToLocal(Add(point, -1, origin)));
		}

		internal Point ToGlobal(Point point)
		{
			return new Point(Add(origin, 1, DirectionToGlobal(point)));
		}

		internal CoordinateSystem ToLocal(CoordinateSystem system)
		{
			return new CoordinateSystem { Origin = ToLocal(system.Origin), AxisX = DirectionToLocal(system.AxisX), AxisY = DirectionToLocal(system.AxisY) };
		}

		internal CoordinateSystem ToGlobal(CoordinateSystem system)
		{
			return new CoordinateSystem { Origin = ToGlobal(system.Origin), AxisX = DirectionToGlobal(system.AxisX), AxisY = DirectionToGlobal(system.AxisY) };
		}
	}

	public abstract class ModelObject
	{
		public Identifier Identifier { get; set; } = new Identifier();

		/// <summary>Kept with the stored object: user properties are written to the model at once.</summary>
		Dictionary<string, string> userProperties = new Dictionary<string, string>();

		/// <summary>A copy of this object, its coordinates mapped by <paramref name="map"/>.</summary>
		internal virtual ModelObject Copy(Func<Point, Point> map)
		{
			ModelObject copy = (ModelObject)MemberwiseClone();
			copy.Identifier = new Identifier(Identifier.ID);
			return copy;
		}

		public virtual bool Insert()
		{
			// Always succeeds here, with no check of the object's data; in Tekla Structures an
			// insert that the model rejects returns false.
			Identifier = new Identifier(Model.NextId());
			ModelObject stored = Copy(Model.Plane.ToGlobal);
			stored.userProperties = new Dictionary<string, string>();
			Model.Objects[Identifier.ID] = stored;
			return true;
		}

		public bool Modify()
		{
			ModelObject old = Model.Find(Identifier);
			if (old == null)
				return false;
			ModelObject stored = Copy(Model.Plane.ToGlobal);
			stored.userProperties = old.userProperties;
			Model.Objects[Identifier.ID] = stored;
			return true;
		}

		public virtual bool Delete()
		{
			return Model.Objects.Remove(Identifier.ID);
		}

		public bool Select()
		{
			ModelObject stored = Model.Find(Identifier);
			if (stored == null)
				return false;
			ModelObject copy = stored.Copy(Model.Plane.ToLocal);
			for (Type type = GetType(); type != typeof(object); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					field.SetValue(this, field.GetValue(copy));
			return true;
		}

		public bool SetUserProperty(string name, string value)
		{
			ModelObject stored = Model.Find(Identifier);
			if (stored == null)
				return false;
			stored.userProperties[name] = value;
			return true;
		}

		public bool GetUserProperty(string name, ref string value)
		{
			ModelObject stored = Model.Find(Identifier);
			string found;
			if (stored == null || !stored.userProperties.TryGetValue(name, out found))
				return false;
			value = found;
			return true;
		}
	}

	public class Profile
	{
		public string ProfileString { get; set; } = "";
	}

	public class Material
	{
		public string MaterialString { get; set; } = "";
	}

	public class NumberingSeries
	{
		public string Prefix { get; set; } = "";
		public int StartNumber { get; set; }

		public NumberingSeries() { }

		public NumberingSeries(string prefix, int startNumber)
		{
			Prefix = prefix;
			StartNumber = startNumber;
		}
	}

	public class Offset
	{
		public double Dx { get; set; }
		public double Dy { get; set; }
		public double Dz { get; set; }
	}

	public class Position
	{
		public enum PlaneEnum { MIDDLE, LEFT, RIGHT }
		public enum DepthEnum { MIDDLE, FRONT, BEHIND }
		public enum RotationEnum { FRONT = 0, TOP = 1, BACK = 2, BELOW = 3 }

		public PlaneEnum Plane { get; set; }
		public double PlaneOffset { get; set; }
		public DepthEnum Depth { get; set; }
		public double DepthOffset { get; set; }
		public RotationEnum Rotation { get; set; } = RotationEnum.TOP;
		public double RotationOffset { get; set; }

		internal Position Copy()
		{
			return (Position)MemberwiseClone();
		}
	}

	/// <summary>A box kept by its corners in global coordinates, bounded in the plane that is current when it is read.</summary>
	public class Solid
	{
		readonly List<Point> corners;

		internal Solid(List<Point> corners)
		{
			this.corners = corners;
		}

		public Point MinimumPoint { get { return Bound(Enumerable.Min); } }
		public Point MaximumPoint { get { return Bound(Enumerable.Max); } }

		Point Bound(Func<IEnumerable<double>, double> pick)
		{
			List<Point> local = corners.Select(p => Model.Plane.ToLocal(p)).ToList();
			return new Point(pick(local.Select(p => p.X)), pick(local.Select(p => p.Y)), pick(local.Select(p => p.Z)));
		}
	}

	public abstract class Part : ModelObject
	{
		public string Name { get; set; } = "";
		public string Class { get; set; } = "";
		public Profile Profile { get; set; } = new Profile();
		public Material Material { get; set; } = new Material();
		public Position Position { get; set; } = new Position();
		public NumberingSeries PartNumber { get; set; } = new NumberingSeries();
		public NumberingSeries AssemblyNumber { get; set; } = new NumberingSeries();

		public abstract Solid GetSolid();
		public abstract CoordinateSystem GetCoordinateSystem();

		internal override ModelObject Copy(Func<Point, Point> map)
		{
			Part copy = (Part)base.Copy(map);
			copy.Profile = new Profile { ProfileString = Profile.ProfileString };
			copy.Material = new Material { MaterialString = Material.MaterialString };
			copy.Position = Position.Copy();
			copy.PartNumber = new NumberingSeries(PartNumber.Prefix, PartNumber.StartNumber);
			copy.AssemblyNumber = new NumberingSeries(AssemblyNumber.Prefix, AssemblyNumber.StartNumber);
			return copy;
		}

		/// <summary>Every inserted part is the main part of an assembly of its own.</summary>
		public override bool Insert()
		{
			base.Insert();
			return new Assembly { MainPart = Identifier.ID }.Insert();
		}

		public override bool Delete()
		{
			foreach (Assembly own in Model.Objects.Values.OfType<Assembly>().Where(a => a.MainPart == Identifier.ID).ToList())
				own.Delete();
			return base.Delete();
		}

		/// <summary>The assembly that holds this part as a secondary, else its own.</summary>
		public Assembly GetAssembly()
		{
			List<Assembly> assemblies = Model.Objects.Values.OfType<Assembly>().ToList();
			Assembly found = assemblies.FirstOrDefault(a => a.Secondaries.Contains(Identifier.ID)) ?? assemblies.FirstOrDefault(a => a.MainPart == Identifier.ID);
			return found == null ? null : (Assembly)new Model().SelectModelObject(found.Identifier);
		}
	}

	public class Beam : Part
	{
		public enum BeamTypeEnum { BEAM, COLUMN }

		public Point StartPoint { get; set; } = new Point();
		public Point EndPoint { get; set; } = new Point();
		public Offset StartPointOffset { get; set; } = new Offset();
		public Offset EndPointOffset { get; set; } = new Offset();
		public BeamTypeEnum Type { get; private set; }

		/// <summary>The x axis, in global coordinates, of the plane current when the beam was inserted.</summary>
		Vector planeAxisX;

		public Beam() { }

		public Beam(BeamTypeEnum type)
		{
			Type = type;
		}

		public Beam(Point startPoint, Point endPoint)
		{
			StartPoint = startPoint;
			EndPoint = endPoint;
		}

		internal override ModelObject Copy(Func<Point, Point> map)
		{
			Beam copy = (Beam)base.Copy(map);
			copy.StartPoint = map(StartPoint);
			copy.EndPoint = map(EndPoint);
			copy.StartPointOffset = new Offset { Dx = StartPointOffset.Dx, Dy = StartPointOffset.Dy, Dz = StartPointOffset.Dz };
			copy.EndPointOffset = new Offset { Dx = EndPointOffset.Dx, Dy = EndPointOffset.Dy, Dz = EndPointOffset.Dz };
			return copy;
		}

		public override bool Insert()
		{
			planeAxisX = Model.Plane.DirectionToGlobal(new Vector(1, 0, 0));
			return base.Insert();
		}

		/// <summary>The beam as the model holds it (or, not inserted, as it stands), in global coordinates.</summary>
		Beam Global()
		{
			return (Beam)(Model.Find(Identifier) ?? Copy(Model.Plane.ToGlobal));
		}

		/// <summary>Its system in global coordinates: x along the beam, y the part of global +Z square to x
		/// (where the beam is vertical, the part of the x axis of the plane it was inserted in, or of the
		/// current plane's before it is inserted).</summary>
		static CoordinateSystem System(Beam global)
		{
			Vector x = TransformationPlane.Unit(TransformationPlane.Add(global.EndPoint, -1, global.StartPoint));
			Vector up = new Vector(0, 0, 1);
			if (Math.Abs(Math.Abs(x.Z) - 1) < 1e-9)
				up = global.planeAxisX ?? Model.Plane.DirectionToGlobal(new Vector(1, 0, 0));
			return new CoordinateSystem { Origin = new Point(global.StartPoint), AxisX = x, AxisY = TransformationPlane.Add(up, -TransformationPlane.Dot(up, x), x) };
		}

		public override CoordinateSystem GetCoordinateSystem()
		{
			return Model.Plane.ToLocal(System(Global()));
		}

		/// <summary>The box of the section along the beam.</summary>
		public override Solid GetSolid()
		{
			Beam global = Global();
			TransformationPlane own = new TransformationPlane(System(global));
			// Only the profile string from its first digit on is read, split at '*', with the
			// first and last numbers taken as the section's sides (for example, "HEA300" gives 300
			// by 300). Tekla Structures takes the section from its profile catalog instead, so
			// profiles that are not rectangles have other solids there.
			double[] section = new string(global.Profile.ProfileString.SkipWhile(c => !char.IsDigit(c)).ToArray())
				.Split('*').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			double a = section[0], b = section[section.Length - 1];
			bool upright = global.Position.Rotation == Position.RotationEnum.FRONT || global.Position.Rotation == Position.RotationEnum.BACK;
			double[] ys = Extent(upright ? a : b, global.Position.Plane == Position.PlaneEnum.LEFT, global.Position.Plane == Position.PlaneEnum.RIGHT, global.Position.PlaneOffset);
			double[] zs = Extent(upright ? b : a, global.Position.Depth == Position.DepthEnum.FRONT, global.Position.Depth == Position.DepthEnum.BEHIND, global.Position.DepthOffset);
			Vector along = TransformationPlane.Add(global.EndPoint, -1, global.StartPoint);
			double length = Math.Sqrt(TransformationPlane.Dot(along, along));
			// StartPointOffset, EndPointOffset and RotationOffset are not applied to this box,
			// whereas in Tekla Structures they change the part's solid.
			return new Solid((from x in new[] { 0, length } from y in ys from z in zs select own.ToGlobal(new Point(x, y, z))).ToList());
		}

		/// <summary>Where a section of <paramref name="size"/> lies along one axis: wholly on the plus side,
		/// wholly on the minus side, or centred; then moved by <paramref name="offset"/>.</summary>
		static double[] Extent(double size, bool plus, bool minus, double offset)
		{
			double low = (plus ? 0 : minus ? -size : -size / 2) + offset;
			return new[] { low, low + size };
		}
	}

	/// <summary>
	/// Nothing overrides Insert, so an inserted boolean is only stored and listed and cuts nothing
	/// from Father; in Tekla Structures, inserting it cuts the father part.
	/// </summary>
	public class BooleanPart : ModelObject
	{
		public ModelObject Father { get; set; }
		public Part OperativePart { get; private set; }

		/// <summary>Keeps a copy of its own: the caller may delete the cutting part afterwards.</summary>
		public bool SetOperativePart(Part part)
		{
			OperativePart = (Part)part.Copy(p => new Point(p));
			OperativePart.Identifier = new Identifier();
			return true;
		}

		internal override ModelObject Copy(Func<Point, Point> map)
		{
			BooleanPart copy = (BooleanPart)base.Copy(map);
			copy.OperativePart = OperativePart == null ? null : (Part)OperativePart.Copy(map);
			return copy;
		}
	}

	public class Assembly : ModelObject
	{
		internal int MainPart;
		internal List<int> Secondaries = new List<int>();
		internal List<int> SubAssemblies = new List<int>();

		public bool Add(Part part)
		{
			Secondaries.Add(part.Identifier.ID);
			return true;
		}

		public bool Add(Assembly assembly)
		{
			SubAssemblies.Add(assembly.Identifier.ID);
			return true;
		}

		public ModelObject GetMainPart()
		{
			return new Model().SelectModelObject(new Identifier(MainPart));
		}

		public ArrayList GetSecondaries()
		{
			return Read(Secondaries);
		}

		public ArrayList GetSubAssemblies()
		{
			return Read(SubAssemblies);
		}

		static ArrayList Read(List<int> ids)
		{
			return new ArrayList(ids.Select(id => new Model().SelectModelObject(new Identifier(id))).ToList());
		}

		internal override ModelObject Copy(Func<Point, Point> map)
		{
			Assembly copy = (Assembly)base.Copy(map);
			copy.Secondaries = new List<int>(Secondaries);
			copy.SubAssemblies = new List<int>(SubAssemblies);
			return copy;
		}
	}

	public class BaseWeld : ModelObject
	{
		public enum WeldTypeEnum
		{
			WELD_TYPE_NONE, WELD_TYPE_FILLET, WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT, WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
			WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT, WELD_TYPE_SINGLE_V_BUTT_WITH_BROAD_ROOT_FACE, WELD_TYPE_SINGLE_BEVEL_BUTT_WITH_BROAD_ROOT_FACE,
			WELD_TYPE_U_GROOVE_SINGLE_U_BUTT, WELD_TYPE_J_GROOVE_J_BUTT, WELD_TYPE_FLARE_V_GROOVE, WELD_TYPE_FLARE_BEVEL_GROOVE,
			WELD_TYPE_EDGE_FLANGE, WELD_TYPE_CORNER_FLANGE, WELD_TYPE_PLUG, WELD_TYPE_BEVEL_BACKING, WELD_TYPE_SPOT, WELD_TYPE_SEAM,
			WELD_TYPE_SLOT, WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET, WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET,
			WELD_TYPE_MELT_THROUGH, WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT, WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT,
			WELD_TYPE_EDGE, WELD_TYPE_ISO_SURFACING, WELD_TYPE_FOLD, WELD_TYPE_INCLINED
		}

		/// <summary>The plug-in casts its int attributes to these.</summary>
		public enum WeldContourEnum { }
		/// <summary>
		/// This enum and WeldContourEnum declare no members in this stub, while Tekla Structures
		/// names its contours and finishes in them; a cast from any int still compiles and runs
		/// here.
		/// </summary>
		public enum WeldFinishEnum { }

		public enum WeldIntermittentTypeEnum { CONTINUOUS, CHAIN_INTERMITTENT, STAGGERED_INTERMITTENT }
		/// <summary>
		/// Only WELD_POSITION_MINUS_X is declared here; Tekla Structures' enum also has the plus-X
		/// position and the Y and Z positions.
		/// </summary>
		public enum WeldPositionEnum { WELD_POSITION_MINUS_X }

		public ModelObject MainObject { get; set; }
		public ModelObject SecondaryObject { get; set; }
		public double SizeAbove { get; set; }
		public double SizeBelow { get; set; }
		public WeldTypeEnum TypeAbove { get; set; }
		public WeldTypeEnum TypeBelow { get; set; }
		public double AngleAbove { get; set; }
		public double AngleBelow { get; set; }
		public WeldContourEnum ContourAbove { get; set; }
		public WeldContourEnum ContourBelow { get; set; }
		public WeldFinishEnum FinishAbove { get; set; }
		public WeldFinishEnum FinishBelow { get; set; }
		public double LengthAbove { get; set; }
		public double LengthBelow { get; set; }
		public double PitchAbove { get; set; }
		public double PitchBelow { get; set; }
		public bool AroundWeld { get; set; }
		public bool ShopWeld { get; set; }
		public double RootFaceAbove { get; set; }
		public double RootFaceBelow { get; set; }
		public WeldIntermittentTypeEnum IntermittentType { get; set; }
		public string ReferenceText { get; set; }
		public double EffectiveThroatAbove { get; set; }
		public double EffectiveThroatBelow { get; set; }
		public double RootOpeningAbove { get; set; }
		public double RootOpeningBelow { get; set; }
		public bool ConnectAssemblies { get; set; }
		public WeldPositionEnum Position { get; set; }
	}

	public class Weld : BaseWeld
	{
	}
}
