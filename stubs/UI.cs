// Stand-in for Tekla Structures' Tekla.Structures.Model.UI: the user's picks, read from standard input,
// a line a pick: an object's ID, or a point "x y z" in the current plane.
using System;
using System.Globalization;
using System.Linq;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Model.UI
{
	public class Picker
	{
		public enum PickObjectEnum { PICK_ONE_OBJECT }

		public ModelObject PickObject(PickObjectEnum type, string prompt)
		{
			return new Model().SelectModelObject(new Identifier(int.Parse(Read(prompt), CultureInfo.InvariantCulture)));
		}

		public Point PickPoint(string prompt)
		{
			double[] xyz = Read(prompt).Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
			return new Point(xyz[0], xyz[1], xyz[2]);
		}

		/// <summary>At the end of the input the pick is interrupted, as when the user interrupts it.</summary>
		static string Read(string prompt)
		{
			Console.Write(prompt);
			string line = Console.In.ReadLine();
			if (line == null)
				throw new ApplicationException("User interrupt");
			return line;
		}
	}
}
