/*
 * Holds the plugin's raw input values as public fields, each tagged with a StructuresField
 * attribute whose string names the attribute the Tekla plugin framework binds it to. The
 * OpeningParameters constructor copies these fields into its own properties, clamps
 * distanceNoMaterial and applies fallbacks for unset values. This class does no checking or
 * defaulting of its own.
 */
namespace LanleVo
{
	using Tekla.Structures.Plugins;

	public class StructuresData
	{
		/// <summary>
		/// Parameterless constructor with no body, so the fields start at C# defaults, null for
		/// strings and zero for numbers, until they are assigned.
		/// </summary>
		public StructuresData()
		{
		}

		/// <summary>
		/// The attribute string, not the field name, is the binding key. Renaming a field leaves
		/// the binding intact, while changing a string links the field to a different attribute.
		/// </summary>
		[StructuresField("BeamSection")]
		public string beamSection;

		[StructuresField("BeamPrefix")]
		public string beamPrefix;

		[StructuresField("BeamStartNumber")]
		public int beamStartNumber;

		[StructuresField("BeamMaterial")]
		public string beamMaterial;

		[StructuresField("BeamName")]
		public string beamName;

		[StructuresField("BeamClass")]
		public string beamClass;

		[StructuresField("BeamComment")]
		public string beamComment;

		[StructuresField("BeamType")]
		public string beamType;

		[StructuresField("BeamOverlapLeft")]
		public double beamOverlapLeft;

		[StructuresField("BeamOverlapRight")]
		public double beamOverlapRight;

		[StructuresField("BeamDistWall")]
		public double beamDistWall;

		[StructuresField("BeamHeightPrefix")]
		public double beamHeightPrefix;

		[StructuresField("BeamHeight")]
		public double beamHeight;

		[StructuresField("CastUnitCmb")]
		public int castUnitCmb;

		[StructuresField("AsmPrefix")]
		public string asmPrefix;

		[StructuresField("AsmStartNumber")]
		public int asmStartNumber;

		[StructuresField("Point1OffsetX")]
		public double point1OffsetX;

		[StructuresField("Point1OffsetY")]
		public double point1OffsetY;

		[StructuresField("Point2OffsetX")]
		public double point2OffsetX;

		[StructuresField("Point2OffsetY")]
		public double point2OffsetY;

		[StructuresField("OpnHeight")]
		public double opnHeight;

		[StructuresField("OpnHeightCb")]
		public int opnHeightCb;

		[StructuresField("OpnHeightPointCb")]
		public int opnHeightPointCb;

		[StructuresField("OpnWidth")]
		public double opnWidth;

		[StructuresField("OpnWidthCb")]
		public int opnWidthCb;

		[StructuresField("FlipCb")]
		public int flipCb;

		[StructuresField("OpnWidthPointCb")]
		public int opnWidthPointCb;

		[StructuresField("OpnPosUnderTopWall")]
		public double opnPosUnderTopWall;

		/// <summary>
		/// The binding follows this shortened string, OpnPosAboveBtmWall, not the field name, which
		/// spells out Bottom; OpeningParameters reads the field as opnPosAboveBottomWall.
		/// </summary>
		[StructuresField("OpnPosAboveBtmWall")]
		public double opnPosAboveBottomWall;

		[StructuresField("BeamThickCb")]
		public int beamThickCb;

		[StructuresField("BeamThickness")]
		public double beamThickness;

		/// <summary>
		/// Field order here does not matter for binding or copying, since each field is matched by
		/// its attribute string and copied by name.
		/// </summary>
		[StructuresField("BeamPlaneOffset")]
		public double beamPlaneOffset;

		[StructuresField("BeamCutOut")]
		public int beamCutOut;

		[StructuresField("BeamRotation")]
		public int beamRotation;

		/// <summary>
		/// OpeningParameters replaces an unset value with 5.
		/// </summary>
		[StructuresField("NegativeOverlap")]
		public double negativeOverlap;

		[StructuresField("PlayStart")]
		public double playStart;

		[StructuresField("PlayEnd")]
		public double playEnd;

		[StructuresField("PlayBottom")]
		public double playBottom;

		[StructuresField("LeftTopSplit")]
		public int leftTopSplit;

		[StructuresField("RightTopSplit")]
		public int rightTopSplit;

		[StructuresField("LeftBottomSplit")]
		public int leftBottomSplit;

		[StructuresField("RightBottomSplit")]
		public int rightBottomSplit;

		/// <summary>
		/// OpeningParameters stores a negative value as 0 before its own fallback check runs.
		/// </summary>
		[StructuresField("DistanceNoMaterial")]
		public double distanceNoMaterial;

		[StructuresField("SplitSection")]
		public string splitSection;

		[StructuresField("SplitPrefix")]
		public string splitPrefix;

		[StructuresField("SplitAsmPrefix")]
		public string splitAsmPrefix;

		[StructuresField("SplitAsmStartNum")]
		public int splitAsmStartNum;

		[StructuresField("SplitStartNum")]
		public int splitStartNum;

		[StructuresField("SplitMaterial")]
		public string splitMaterial;

		[StructuresField("SplitName")]
		public string splitName;

		[StructuresField("SplitClass")]
		public string splitClass;

		[StructuresField("SplitComment")]
		public string splitComment;

		[StructuresField("SplitType")]
		public string splitType;

		[StructuresField("SplitRotation")]
		public int splitRotation;

		[StructuresField("SplitCastUnitCmb")]
		public int splitCastUnitCmb;

		/// <summary>
		/// Welding values are copied into public fields of OpeningParameters with capitalised
		/// names. Only some of them get fallbacks there, mostly 0 for the numbers and an empty
		/// string for the text.
		/// </summary>
		[StructuresField("WeldingSizeAbove")]
		public double weldingSizeAbove;

		[StructuresField("WeldingSizeBelow")]
		public double weldingSizeBelow;

		[StructuresField("WeldingTypeAbove")]
		public int weldingTypeAbove;

		[StructuresField("WeldingTypeBelow")]
		public int weldingTypeBelow;

		[StructuresField("WeldingAngleAbove")]
		public double weldingAngleAbove;

		[StructuresField("WeldingAngleBelow")]
		public double weldingAngleBelow;

		[StructuresField("WeldingContourAbove")]
		public int weldingContourAbove;

		[StructuresField("WeldingContourBelow")]
		public int weldingContourBelow;

		[StructuresField("WeldingFinishAbove")]
		public int weldingFinishAbove;

		[StructuresField("WeldingFinishBelow")]
		public int weldingFinishBelow;

		[StructuresField("WeldingLengthAbove")]
		public double weldingLengthAbove;

		[StructuresField("WeldingLengthBelow")]
		public double weldingLengthBelow;

		[StructuresField("WeldingPitchAbove")]
		public double weldingPitchAbove;

		[StructuresField("WeldingPitchBelow")]
		public double weldingPitchBelow;

		[StructuresField("WeldingEdge")]
		public int weldingEdge;

		[StructuresField("WeldingShop")]
		public int weldingShop;

		[StructuresField("WeldingRFT")]
		public double weldingRFT;

		[StructuresField("WeldingStitch")]
		public int weldingStitch;

		[StructuresField("WeldingText")]
		public string weldingText;

		[StructuresField("WeldingEfThroat")]
		public double weldingEfThroat;

		[StructuresField("WeldingRootOpening")]
		public double weldingRootOpening;

		/// <summary>
		/// Copied as is into OpeningParameters; no fallback applies to it.
		/// </summary>
		[StructuresField("WeldingConnect")]
		public int weldingConnect;
	}
}
