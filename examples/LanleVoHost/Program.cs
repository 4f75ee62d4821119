// The example: does Tekla Structures' part to start LanleVo on the stand-in model.
//   LanleVoHost.exe X1,Y1,Z1 X2,Y2,Z2 PROFILE [Attribute=value ...] [--dialog]
// inserts the wall, takes the attribute values (through the plug-in's dialog with --dialog), constructs
// the plug-in, lets it pick (the picks come on standard input: the wall's ID, then two points "x y z"),
// runs it and lists the model's objects.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LanleVo;
using Tekla.Structures.Dialog;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

namespace LanleVoHost
{
	public static class Program
	{
		[STAThread]
		public static int Main(string[] args)
		{
			bool dialog = args.Contains("--dialog");
			args = args.Where(a => a != "--dialog").ToArray();
			if (args.Length < 3)
			{
				Console.Error.WriteLine("usage: LanleVoHost.exe X1,Y1,Z1 X2,Y2,Z2 PROFILE [Attribute=value ...] [--dialog]");
				return 2;
			}
			Beam wall = new Beam(ParsePoint(args[0]), ParsePoint(args[1]));
			wall.Profile.ProfileString = args[2];
			wall.Insert();
			Console.WriteLine("wall: " + wall.Identifier.ID);

			TakeAttributes(args.Skip(3));
			if (dialog)
				OpenDialog().ShowDialog();

			LanleVoPlugin plugin = new LanleVoPlugin(Fill());
			List<PluginBase.InputDefinition> input = plugin.DefineInput();
			Console.WriteLine();
			Console.WriteLine("Run: " + plugin.Run(input));
			ModelObjectEnumerator objects = new Model().GetModelObjectSelector().GetAllObjects();
			while (objects.MoveNext())
				Console.WriteLine(Describe(objects.Current));
			return 0;
		}

		/// <summary>Takes "Attribute=value" arguments as the host's current values.</summary>
		public static void TakeAttributes(IEnumerable<string> attributes)
		{
			foreach (string attribute in attributes)
			{
				string[] nameValue = attribute.Split(new[] { '=' }, 2);
				PluginFormBase.CurrentValues[nameValue[0]] = nameValue[1];
			}
		}

		/// <summary>The dialog that the plug-in's [PluginUserInterface] names, found in the plug-in's assembly.</summary>
		public static Form OpenDialog()
		{
			PluginUserInterfaceAttribute ui = (PluginUserInterfaceAttribute)Attribute.GetCustomAttribute(typeof(LanleVoPlugin), typeof(PluginUserInterfaceAttribute));
			return (Form)Activator.CreateInstance(typeof(LanleVoPlugin).Assembly.GetType(ui.Description, true));
		}

		/// <summary>Fills StructuresData from the host's current values by each field's attribute name, as
		/// Tekla does: a field with no value gets the "not set" value.</summary>
		public static StructuresData Fill()
		{
			StructuresData data = new StructuresData();
			foreach (FieldInfo field in typeof(StructuresData).GetFields())
			{
				string name = ((StructuresFieldAttribute)Attribute.GetCustomAttribute(field, typeof(StructuresFieldAttribute))).AttributeName;
				string value;
				if (PluginFormBase.CurrentValues.TryGetValue(name, out value) && value.Length > 0)
					field.SetValue(data, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
				else
					field.SetValue(data, field.FieldType == typeof(string) ? "" : field.FieldType == typeof(int) ? (object)int.MinValue : (double)int.MinValue);
			}
			return data;
		}

		static Point ParsePoint(string xyz)
		{
			double[] c = xyz.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			return new Point(c[0], c[1], c[2]);
		}

		static string Describe(ModelObject modelObject)
		{
			string line = modelObject.GetType().Name + " " + modelObject.Identifier.ID;
			Beam beam = modelObject as Beam;
			if (beam != null)
				line += string.Format(CultureInfo.InvariantCulture, " ({0}, {1}, {2}) ({3}, {4}, {5}) {6}",
					beam.StartPoint.X, beam.StartPoint.Y, beam.StartPoint.Z, beam.EndPoint.X, beam.EndPoint.Y, beam.EndPoint.Z, beam.Profile.ProfileString);
			return line;
		}
	}
}
