using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LanleVoHost;
using Tekla.Structures;
using Tekla.Structures.Dialog;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;

namespace LanleVo.Tests
{
	public class PluginTests
	{
		/// <summary>
		/// Compares the solid's bounding box, minimum corner then maximum. Each coordinate is
		/// rounded to six decimals so tiny floating-point error does not fail the exact comparison.
		/// </summary>
		static void AssertBox(Part part, double x1, double y1, double z1, double x2, double y2, double z2)
		{
			Solid solid = part.GetSolid();
			Assert.Equal(new[] { x1, y1, z1, x2, y2, z2 }, new[] { solid.MinimumPoint.X, solid.MinimumPoint.Y, solid.MinimumPoint.Z, solid.MaximumPoint.X, solid.MaximumPoint.Y, solid.MaximumPoint.Z }.Select(v => System.Math.Round(v, 6)));
		}

		[Fact]
		public void TheWallAndTwoPointsPickedGiveThreeInputsAndAValidOpening()
		{
			LanleVoPlugin plugin = Host.Start(Host.Picks);
			// The wall's identifier and the two picked points.
			Assert.Equal(3, Host.Input.Count);
			Assert.True(Host.Data(plugin).IsValid);
		}

		[Fact]
		public void APickedColumnOrAMissingPointLeavesTheInputInvalid()
		{
			Host.Start(Host.Picks);
			Beam column = new Beam(Beam.BeamTypeEnum.COLUMN) { StartPoint = new Point(0, 0, 0), EndPoint = new Point(0, 0, 3000) };
			column.Profile.ProfileString = "300*300";
			column.Insert();
			// A column picked in the wall's place makes the data invalid, even though the same two
			// points follow.
			Assert.False(Host.Data(Host.Pick(column.Identifier.ID + "\n" + Host.Picks)).IsValid);

			// Input ends after one point, so the stub picker throws its interrupt on the second
			// pick and no input is kept. Validating the wall with that one point must still fail.
			LanleVoPlugin plugin = Host.Pick(Host.WallId + "\n1000 0 500\n");
			Assert.Empty(Host.Input);
			OpeningParameters data = Host.Data(plugin);
			data.Validate(new List<PluginBase.InputDefinition> { new PluginBase.InputDefinition(new Identifier(Host.WallId)), new PluginBase.InputDefinition(new Point(1000, 0, 500)) });
			Assert.False(data.IsValid);
		}

		[Fact]
		public void WithNothingSetTheOpeningIsCutThroughTheWallBetweenThePicksWithNoLintel()
		{
			Host.RunPastLicence(Host.Start(Host.Picks));
			BooleanPart cut = Host.Objects<BooleanPart>().Single();
			Assert.Equal(Host.WallId, cut.Father.Identifier.ID);
			// The cut spans the picks, 1000 to 2000 along the wall and 500 to 2600 high, and runs
			// from -105 to 105 across the wall.
			AssertBox(cut.OperativePart, 1000, -105, 500, 2000, 105, 2600);
			Assert.Equal("C25/30", cut.OperativePart.Material.MaterialString);
			// No lintel was asked for, so the wall stays the only beam.
			Assert.Single(Host.Objects<Beam>());
		}

		[Fact]
		public void OpnWidthAndOpnHeightSizeTheOpeningWhenTheirCombosAreSet()
		{
			Host.RunPastLicence(Host.Start(Host.Picks, "OpnWidthCb=1", "OpnWidth=900", "OpnHeightCb=1", "OpnHeight=1200"));
			// Sizes count from the picks' corner: 1000 + 900 = 1900 along the wall and 500 + 1200
			// = 1700 up.
			AssertBox(Host.Objects<BooleanPart>().Single().OperativePart, 1000, -105, 500, 1900, 105, 1700);
		}

		[Fact]
		public void PicksGivenEndFirstStillSizeTheOpeningFromTheFirstPickTowardsTheWallsEnd()
		{
			Host.Start(Host.Picks, "OpnWidthCb=1", "OpnWidth=900");
			// This wall runs along Y and its top point is picked first. The opening still starts
			// at the first pick's Y of 2000 and grows 900 towards the wall's end at 6000, giving
			// 2000 to 2900, while its height spans both picks, 500 to 2600.
			Beam wall = new Beam { StartPoint = new Point(0, 0, 1500), EndPoint = new Point(0, 6000, 1500) };
			wall.Profile.ProfileString = "200*3000";
			wall.Insert();
			Host.RunPastLicence(Host.Pick(wall.Identifier.ID + "\n0 2000 2600\n0 1000 500\n"));
			AssertBox(Host.Objects<BooleanPart>().Single().OperativePart, -105, 2000, 500, 105, 2900, 2600);
		}

		[Fact]
		public void RunIsRefusedByTheLicenceAndLeavesTheModelAsItWas()
		{
			LanleVoPlugin plugin = Host.Start(Host.Picks, "BeamThickCb=1", "LeftTopSplit=1");
			// The stub's ObtainPermission always refuses, yet Run reports true and leaves only the
			// wall, although a lintel and a split were asked for.
			Assert.True(plugin.Run(Host.Input));
			Assert.Equal(new[] { Host.WallId }, Host.Objects<ModelObject>().Select(o => o.Identifier.ID));
		}

		[Fact]
		public void ALintelIsMadeWithTheGivenAttributesAndBeamCutOutCutsItsPartToo()
		{
			Host.RunPastLicence(Host.Start(Host.Picks, "BeamThickCb=1", "BeamCutOut=1", "BeamMaterial=S235", "BeamName=LINTEL", "BeamClass=5",
				"BeamPrefix=L", "AsmPrefix=LA", "BeamComment=H1", "BeamType=D1"));
			Beam lintel = Host.Made();
			Assert.Equal(new[] { "LINTEL", "5", "S235", "L", "LA", "200*200" },
				new[] { lintel.Name, lintel.Class, lintel.Material.MaterialString, lintel.PartNumber.Prefix, lintel.AssemblyNumber.Prefix, lintel.Profile.ProfileString });
			// The lintel overhangs the 1000 to 2000 opening by 200 on each side and sits on the
			// opening's top at 2600, 200 deep.
			AssertBox(lintel, 800, -100, 2600, 2200, 100, 2800);
			string hole = null, distance = null;
			Assert.True(lintel.GetUserProperty("HOLE", ref hole) && lintel.GetUserProperty("DISTANCE", ref distance));
			Assert.Equal("H1 D1", hole + " " + distance);
			// One cut for the opening and, with BeamCutOut, one through the lintel.
			Assert.Equal(2, Host.Objects<BooleanPart>().Count);
		}

		[Fact]
		public void AGivenBeamSectionIsTheLintelsProfile()
		{
			Host.RunPastLicence(Host.Start(Host.Picks, "BeamThickCb=1", "BeamSection=HEA200"));
			Assert.Equal("HEA200", Host.Made().Profile.ProfileString);
			// Without BeamCutOut only the opening is cut.
			Assert.Single(Host.Objects<BooleanPart>());
		}

		[Fact]
		public void EachCornerSplitAddsASplitPartJoinedToTheWall()
		{
			Host.RunPastLicence(Host.Start(Host.Picks, "LeftTopSplit=1", "RightTopSplit=1", "LeftBottomSplit=1", "RightBottomSplit=1",
				"SplitMaterial=C30/37", "SplitName=JOINT", "SplitClass=6", "SplitComment=S1", "SplitType=T1", "BeamComment=H1", "BeamType=D1"));
			List<Beam> splits = Host.Objects<Beam>().Where(b => b.Identifier.ID != Host.WallId).ToList();
			Assert.Equal(4, splits.Count);
			Assert.All(splits, s => Assert.Equal("200*200 C30/37 JOINT 6", string.Join(" ", s.Profile.ProfileString, s.Material.MaterialString, s.Name, s.Class)));
			// The first split is 200 wide from the opening's left edge at 1000 and rises from the
			// opening's top at 2600 to 3000.
			AssertBox(splits[0], 1000, -100, 2600, 1200, 100, 3000);
			string hole = null, distance = null;
			Assert.True(splits[0].GetUserProperty("HOLE", ref hole) && splits[0].GetUserProperty("DISTANCE", ref distance));
			// Split parts take their own comment and type, S1 and T1, not the lintel's H1 and D1.
			Assert.Equal("S1 T1", hole + " " + distance);
			Assert.Equal(4, Host.Wall().GetAssembly().GetSecondaries().Count);
		}

		[Fact]
		public void CastUnitCmbPutsTheLintelInTheWallsAssemblyOrItsAssemblyUnderIt()
		{
			// With CastUnitCmb unset, the lintel becomes the only secondary of the wall's
			// assembly. With 2 it gets its own assembly, placed under the wall's as a
			// sub-assembly.
			Host.RunPastLicence(Host.Start(Host.Picks, "BeamThickCb=1"));
			Assembly assembly = Host.Wall().GetAssembly();
			Assert.Equal(Host.Made().Identifier.ID, ((ModelObject)assembly.GetSecondaries().Cast<Part>().Single()).Identifier.ID);
			Assert.Equal(assembly.Identifier.ID, Host.Made().GetAssembly().Identifier.ID);

			Host.RunPastLicence(Host.Start(Host.Picks, "BeamThickCb=1", "CastUnitCmb=2"));
			assembly = Host.Wall().GetAssembly();
			Assert.Empty(assembly.GetSecondaries());
			Assert.Equal(Host.Made().Identifier.ID, ((Assembly)assembly.GetSubAssemblies().Cast<Assembly>().Single()).GetMainPart().Identifier.ID);
		}

		/// <summary>
		/// The rows set how stitch and pitch choose the intermittent type. Stitch with a pitch
		/// above staggers the weld. Stitch with no pitch above, or pitches with no stitch, chain
		/// it. Neither leaves it continuous.
		/// </summary>
		[Theory]
		[InlineData(1, 100, 100, BaseWeld.WeldIntermittentTypeEnum.STAGGERED_INTERMITTENT)]
		[InlineData(1, 0, 100, BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT)]
		[InlineData(0, 100, 100, BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT)]
		[InlineData(0, 0, 0, BaseWeld.WeldIntermittentTypeEnum.CONTINUOUS)]
		public void CastUnitCmb1WeldsTheLintelToTheWallWithTheWeldAttributes(int stitch, int pitchAbove, int pitchBelow, BaseWeld.WeldIntermittentTypeEnum intermittent)
		{
			Host.RunPastLicence(Host.Start(Host.Picks, "BeamThickCb=1", "CastUnitCmb=1", "WeldingTypeAbove=1", "WeldingTypeBelow=26", "WeldingSizeAbove=6",
				"WeldingStitch=" + stitch, "WeldingPitchAbove=" + pitchAbove, "WeldingPitchBelow=" + pitchBelow, "WeldingShop=1", "WeldingText=W1"));
			Weld weld = Host.Objects<Weld>().Single();
			Assert.Equal(new[] { Host.WallId, Host.Made().Identifier.ID }, new[] { weld.MainObject.Identifier.ID, weld.SecondaryObject.Identifier.ID });
			Assert.Equal(BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET, weld.TypeAbove);
			Assert.Equal(BaseWeld.WeldTypeEnum.WELD_TYPE_INCLINED, weld.TypeBelow);
			Assert.Equal(intermittent, weld.IntermittentType);
			Assert.True(weld.ShopWeld && weld.SizeAbove == 6 && weld.ReferenceText == "W1");
			// A welded lintel stays out of the wall's assembly.
			Assert.Empty(Host.Wall().GetAssembly().GetSecondaries());
		}

		[Fact]
		public void FlipSwapsTheLintelsEndsAndTurnsTopIntoBelow()
		{
			Host.RunPastLicence(Host.Start(Host.Picks, "BeamThickCb=1"));
			Beam lintel = Host.Made();
			Host.RunPastLicence(Host.Start(Host.Picks, "BeamThickCb=1", "FlipCb=1"));
			Beam flipped = Host.Made();
			Assert.Equal(new[] { lintel.EndPoint.X, lintel.StartPoint.X }, new[] { flipped.StartPoint.X, flipped.EndPoint.X });
			Assert.Equal(Position.RotationEnum.TOP, lintel.Position.Rotation);
			Assert.Equal(Position.RotationEnum.BELOW, flipped.Position.Rotation);
		}

		[Fact]
		public void TheDialogShowsABoxForEachAttributeAndWhatItAppliesReachesThePlugin()
		{
			Host.Start(Host.Picks, "OpnWidth=800", "BeamName=LINTEL");
			using (Form form = Program.OpenDialog())
			{
				// Showing the form runs the stub's OnLoad, which fills each bound box from the
				// host's current values, so the width box reads 800.
				form.Show();
				foreach (var field in typeof(StructuresData).GetFields())
					Assert.Single(form.Controls.Find(((StructuresFieldAttribute)System.Attribute.GetCustomAttribute(field, typeof(StructuresFieldAttribute))).AttributeName, true));
				Control width = form.Controls.Find("OpnWidth", true)[0];
				Assert.Equal("800", width.Text);
				width.Text = "900";
				// Once OK applies, a cleared box drops its attribute, so Fill gives BeamName an
				// empty string and the plug-in falls back to BEAM, the string table's lintel name.
				form.Controls.Find("BeamName", true)[0].Text = "";
				((Button)form.Controls.Find("OK", true)[0]).PerformClick();
			}
			OpeningParameters data = Host.Data(new LanleVoPlugin(Program.Fill()));
			Assert.Equal(900, data.OpnWidth);
			Assert.Equal("BEAM", data.BeamName);
		}
	}
}
