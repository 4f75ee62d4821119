using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using LanleVo;
using LanleVoHost;
using Tekla.Structures.Dialog;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;

// The model, its plane and the console are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LanleVo.Tests
{
	/// <summary>Does the host's part, as the example does: a model holding the wall alone, the attributes,
	/// the plug-in and its picks; then, since the licence refuses, the steps that Run takes past it.</summary>
	static class Host
	{
		/// <summary>
		/// These are opposite corners of the opening: with nothing set, it spans x 1000 to 2000 and
		/// z 500 to 2600.
		/// </summary>
		public const string Picks = "1000 0 500\n2000 0 2600\n";
		public static int WallId;
		public static List<PluginBase.InputDefinition> Input;

		/// <summary>
		/// The global plane is set before anything is deleted, so the new wall's points are global.
		/// Clearing CurrentValues keeps one test's attributes out of the next.
		/// </summary>
		public static LanleVoPlugin Start(string picks, params string[] attributes)
		{
			ToGlobal();
			ModelObjectEnumerator all = new Model().GetModelObjectSelector().GetAllObjects();
			while (all.MoveNext())
				all.Current.Delete();
			Beam wall = new Beam(new Point(0, 0, 1500), new Point(6000, 0, 1500));
			wall.Profile.ProfileString = "200*3000";
			wall.Insert();
			WallId = wall.Identifier.ID;
			PluginFormBase.CurrentValues.Clear();
			Program.TakeAttributes(attributes);
			// DefineInput reads the wall's ID first, then one point per line.
			return Pick(WallId + "\n" + picks);
		}

		public static LanleVoPlugin Pick(string picks)
		{
			LanleVoPlugin plugin = new LanleVoPlugin(Program.Fill());
			Console.SetIn(new StringReader(picks));
			Input = plugin.DefineInput();
			return plugin;
		}

		public static OpeningParameters Data(LanleVoPlugin plugin)
		{
			// The field is fetched by name, so renaming it in the plug-in breaks every test that
			// uses this.
			return (OpeningParameters)typeof(LanleVoPlugin).GetField("m_Data", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin);
		}

		/// <summary>Run's steps past the licence check, in Run's order; they leave the model's plane as they found it.</summary>
		public static void RunPastLicence(LanleVoPlugin plugin)
		{
			OpeningParameters data = Data(plugin);
			Assert.True(data.IsValid);
			TransformationPlane plane = new Model().GetWorkPlaneHandler().GetCurrentTransformationPlane();
			// This array is passed to FlipPart as its argument array itself, so if FlipPart takes
			// its part by ref, joinPart gets what FlipPart leaves there.
			object[] part = { Call(plugin, "createOpening") };
			if (data.FlipCb == 1)
				Call(plugin, "FlipPart", part);
			Call(plugin, "joinPart", data.SelectedBeam, part[0], (AssemblyMode)data.CastUnitCmb);
			// This checks for the same instance, not an equal plane: every SetPlane.Begin in the
			// steps must be matched by an End.
			Assert.Same(plane, new Model().GetWorkPlaneHandler().GetCurrentTransformationPlane());
		}

		static object Call(LanleVoPlugin plugin, string step, params object[] arguments)
		{
			// An exception thrown inside a step arrives wrapped in TargetInvocationException.
			return typeof(LanleVoPlugin).GetMethod(step, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(plugin, arguments);
		}

		static void ToGlobal()
		{
			// A default CoordinateSystem is the global one.
			new Model().GetWorkPlaneHandler().SetCurrentTransformationPlane(new TransformationPlane(new CoordinateSystem()));
		}

		public static List<T> Objects<T>() where T : ModelObject
		{
			List<T> found = new List<T>();
			ModelObjectEnumerator all = new Model().GetModelObjectSelector().GetAllObjects();
			while (all.MoveNext())
				if (all.Current is T)
					found.Add((T)all.Current);
			return found;
		}

		public static Beam Wall()
		{
			return Objects<Beam>().Single(b => b.Identifier.ID == WallId);
		}

		/// <summary>
		/// Single throws unless exactly one beam besides the wall exists.
		/// </summary>
		public static Beam Made()
		{
			return Objects<Beam>().Single(b => b.Identifier.ID != WallId);
		}
	}
}
