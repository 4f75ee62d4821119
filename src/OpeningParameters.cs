/*
 * Gathers the plugin's input values into one object that the rest of the plugin reads. The
 * constructor copies the fields of a StructuresData instance into matching properties, clamps
 * DistanceNoMaterial at zero, and then fills unset values with fixed fallbacks through
 * SetDefaults. Validate is called separately with the user's picked inputs. It resolves the first
 * input to a beam through the instance's own model handle, reads the next two as points, and
 * records the outcome in IsValid. Callers construct the object, call Validate, and check IsValid
 * before relying on SelectedBeam, StartPoint or EndPoint.
 */
using System;
using System.Collections.Generic;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;
using T3D = Tekla.Structures.Geometry3d;
using TSM = Tekla.Structures.Model;
using TSMUI = Tekla.Structures.Model.UI;

/// <summary>
/// TeklaModel, IsValid and SelectedObject have protected setters, so only this class or a derived
/// one can replace the model handle or the validity flag; every other value has a public setter.
/// </summary>
class OpeningParameters
{
	/// <summary>
	/// Precondition: both arguments must be non-null. Data is read for each copy below, and plugin
	/// is called for every check in SetDefaults.
	/// </summary>
	public OpeningParameters( LanleVo.LanleVoPlugin plugin, LanleVo.StructuresData data)
	{
		// Starts true, so a fresh instance reads as valid until Validate runs and rules otherwise.
		this.IsValid = true; //Validity check
		this.plugin = plugin; /*Copy of the plugin class handle*/
		// Each instance opens its own Model handle, and Validate uses it to turn the picked
		// object's identifier into a model object.
		this.TeklaModel = new TSM.Model();

		/*Copy the structural parameters*/
		this.BeamSection = data.beamSection;
		this.BeamPrefix = data.beamPrefix;
		this.BeamStartNumber = data.beamStartNumber;
		this.BeamMaterial = data.beamMaterial;
		this.BeamName = data.beamName;
		this.BeamClass = data.beamClass;
		this.BeamComment = data.beamComment;
		this.BeamType = data.beamType;
		this.BeamOverlapLeft = data.beamOverlapLeft;
		this.BeamOverlapRight = data.beamOverlapRight;
		this.BeamPlaneOffset = data.beamPlaneOffset;
		this.BeamHeightPrefix = data.beamHeightPrefix;
		this.BeamHeight = data.beamHeight;
		this.CastUnitCmb = data.castUnitCmb;
		this.AsmPrefix = data.asmPrefix;
		this.AsmStartNumber = data.asmStartNumber;
		this.OpnHeight = data.opnHeight;
		this.OpnHeightCb = data.opnHeightCb;
		this.OpnHeightPointCb = data.opnHeightPointCb;
		this.OpnWidth = data.opnWidth;
		this.OpnWidthCb = data.opnWidthCb;
		this.FlipCb = data.flipCb;
		this.OpnWidthPointCb = data.opnWidthPointCb;
		this.OpnPosUnderTopWall = data.opnPosUnderTopWall;
		this.OpnPosAboveBottomWall = data.opnPosAboveBottomWall;
		this.BeamThickCb = data.beamThickCb;
		this.BeamThickness = data.beamThickness;
		this.BeamDistWall = data.beamDistWall;
		this.BeamCutOut = data.beamCutOut;
		this.BeamRotation = data.beamRotation;
		this.Point1OffsetX = data.point1OffsetX;
		this.Point1OffsetY = data.point1OffsetY;
		this.Point2OffsetX = data.point2OffsetX;
		this.Point2OffsetY = data.point2OffsetY;
		// The auxiliary points have no counterpart in StructuresData and start null; nothing in
		// this class sets them afterwards.
		this.AuxStartPoint = null;
		this.AuxEndPoint = null;
		this.NegativeOverlap = data.negativeOverlap;
		this.PlayStart = data.playStart;
		this.PlayEnd = data.playEnd;
		this.PlayBottom = data.playBottom;
		this.LeftBottomSplit = data.leftBottomSplit;
		this.RightBottomSplit = data.rightBottomSplit;
		this.LeftTopSplit = data.leftTopSplit;
		this.RightTopSplit = data.rightTopSplit;
		// Negative input is clamped here, before SetDefaults runs. For example, -25 is stored as 0
		// and 40 stays 40. Only the constructor clamps; the public DistanceNoMaterial setter takes
		// any value.
		this.DistanceNoMaterial = ( data.distanceNoMaterial < 0 ? 0 : data.distanceNoMaterial);
		this.SplitSection = data.splitSection;
		this.SplitPrefix = data.splitPrefix;
		this.SplitStartNum = data.splitStartNum;
		this.SplitAsmPrefix = data.splitAsmPrefix;
		this.SplitAsmStartNum = data.splitAsmStartNum;
		this.SplitMaterial = data.splitMaterial;
		this.SplitName = data.splitName;
		this.SplitClass = data.splitClass;
		this.SplitComment = data.splitComment;
		this.SplitType = data.splitType;
		this.SplitRotation = data.splitRotation;
		this.SplitCastUnitCmb = data.splitCastUnitCmb;
		this.WeldingSizeAbove = data.weldingSizeAbove; //weldingSizeAbove
		this.WeldingSizeBelow = data.weldingSizeBelow; //weldingSizeBelow
		this.WeldingTypeAbove = data.weldingTypeAbove; //weldingTypeAbove
		this.WeldingTypeBelow = data.weldingTypeBelow; //weldingTypeBelow
		this.WeldingAngleAbove = data.weldingAngleAbove; //weldingAngleAbove
		this.WeldingAngleBelow = data.weldingAngleBelow; //weldingAngleBelow
		this.WeldingContourAbove = data.weldingContourAbove; //weldingContourAbove
		this.WeldingContourBelow = data.weldingContourBelow; //weldingContourBelow
		this.WeldingFinishAbove = data.weldingFinishAbove; //weldingFinishAbove
		this.WeldingFinishBelow = data.weldingFinishBelow; //weldingFinishBelow
		this.WeldingLengthAbove = data.weldingLengthAbove; //weldingLengthAbove
		this.WeldingLengthBelow = data.weldingLengthBelow; //weldingLengthBelow
		this.WeldingPitchAbove = data.weldingPitchAbove; //weldingPitchAbove
		this.WeldingPitchBelow = data.weldingPitchBelow; //weldingPitchBelow
		this.WeldingEdge = data.weldingEdge; //weldingEdge
		this.WeldingShop = data.weldingShop; //weldingShop
		this.WeldingRFT = data.weldingRFT; //weldingRFT
		this.WeldingStitch = data.weldingStitch; //weldingStitch
		this.WeldingText = data.weldingText; //weldingText
		this.WeldingEfThroat = data.weldingEfThroat; //weldingEfThroat
		this.WeldingRootOpening = data.weldingRootOpening; //weldingRootOpening
		this.WeldingConnect = data.weldingConnect; //weldingConnect
		// This call must stay after the copies above, because SetDefaults tests and overwrites the
		// backing fields those copies just filled. Values it does not list, such as beamSection,
		// beamThickness or playStart, keep the copied input unchanged.
		this.SetDefaults(); /*Fill empty parameters with defaults*/
	}

	/// <summary>
	/// Reads the picked inputs in a fixed order: index 0 holds the identifier of the object to work
	/// on, 1 the start point and 2 the end point. Each failure path leaves IsValid false. Beam and
	/// point fields assigned before a failing check keep whatever this call put there, so they are
	/// only meaningful after a successful run.
	/// </summary>
	public void Validate( List<Tekla.Structures.Plugins.PluginBase.InputDefinition> inputList )
	{
		try
		{
			this.inputs = inputList;
			// A null or empty list ends validation here, before any index is read, and the stored
			// inputs stay null or empty.
			if( ( this.inputs == null ) || ( this.inputs.Count == 0 ) )
			{
				this.IsValid = false;
				return;
			}
			// With only one or two entries in the list, the reads of index 1 or 2 below throw, and
			// the catch turns that into IsValid false.
			var identifier = inputList[ 0 ].GetInput() as Tekla.Structures.Identifier;
			// The as casts yield null when the input or the selected model object is of another
			// type, and the null checks below then reject it.
			this.selectedBeam = TeklaModel.SelectModelObject( identifier ) as TSM.Beam;
			this.startPoint = inputList[ 1 ].GetInput() as T3D.Point;
			this.endPoint = inputList[ 2 ].GetInput() as T3D.Point;
			// Only a Beam whose Type is BEAM is accepted; a Beam with another BeamTypeEnum value,
			// such as a column, is refused even though the cast succeeded.
			if( ( this.selectedBeam == null ) || ( this.selectedBeam.Type != TSM.Beam.BeamTypeEnum.BEAM ) )
			{
				this.IsValid = false;
				return;
			}
			if( this.startPoint == null ) {
				IsValid = false;
				return;
			}
			if( this.endPoint == null ) {
				IsValid = false;
				return;
			}
			// Set explicitly because an earlier call on the same instance may have left the flag
			// false.
			IsValid = true;
		}
		catch
		{
			// Any exception is swallowed here and reported only through IsValid. This includes an
			// out-of-range index from a short list or a failure while selecting the model object.
			this.IsValid = false;
		}
	}

	/// <summary>
	/// Replaces each listed value that plugin.IsDefaultValue reports as unset with a fixed
	/// fallback. For example, an unset opnWidth becomes 1000, beamOverlapRight 200,
	/// opnPosAboveBottomWall 300 and negativeOverlap 5. Text fallbacks come from ResourceStrings by
	/// numeric key. The same key serves both beamPrefix and splitPrefix, both materials, and both
	/// assembly prefixes. Values the user did set are left untouched.
	/// </summary>
	private void SetDefaults() {
		if( plugin.IsDefaultValue( opnHeight ) ) { opnHeight = 1000; }
		if( plugin.IsDefaultValue( opnWidth ) ) { opnWidth = 1000; }
		if( plugin.IsDefaultValue( point1OffsetX ) ) { point1OffsetX = 0; }
		if( plugin.IsDefaultValue( point1OffsetY ) ) { point1OffsetY = 0; }
		if( plugin.IsDefaultValue( point2OffsetX ) ) { point2OffsetX = 0; }
		if( plugin.IsDefaultValue( point2OffsetY ) ) { point2OffsetY = 0; }
		if( plugin.IsDefaultValue( opnHeight ) ) { opnHeight = 0; }
		if( plugin.IsDefaultValue( opnWidth ) ) { opnWidth = 0; }
		if( plugin.IsDefaultValue( beamName ) ) { beamName = ResourceStrings.GetString( 28959 ); }
		if( plugin.IsDefaultValue( beamPrefix ) ) { beamPrefix = ResourceStrings.GetString( 28964 ); }
		// Start numbers for part and assembly numbering fall back to 1 for both the main beam and
		// the split parts.
		if( plugin.IsDefaultValue( beamStartNumber ) ) { beamStartNumber = 1; }
		if( plugin.IsDefaultValue( beamClass ) ) { beamClass = ResourceStrings.GetString( 28966 ); }
		if( plugin.IsDefaultValue( beamComment ) ) { beamComment = ""; }
		if( plugin.IsDefaultValue( beamType ) ) { beamType = ""; }
		if( plugin.IsDefaultValue( beamMaterial ) ) { beamMaterial = ResourceStrings.GetString( 28969 ); }
		if( plugin.IsDefaultValue( asmPrefix ) ) { asmPrefix = ResourceStrings.GetString( 28976 ); }
		if( plugin.IsDefaultValue( asmStartNumber ) ) { asmStartNumber = 1; }
		if( plugin.IsDefaultValue( beamOverlapLeft ) ) { beamOverlapLeft = 200; }
		if( plugin.IsDefaultValue( beamOverlapRight ) ) { beamOverlapRight = 200; }
		if( plugin.IsDefaultValue( beamRotation ) ) { beamRotation = 1; }
		// Integer option fields fall back to 0, while beamRotation and splitRotation fall back to
		// 1.
		if( plugin.IsDefaultValue( castUnitCmb ) ) { castUnitCmb = 0; }
		if( plugin.IsDefaultValue( beamThickCb ) ) { beamThickCb = 0; }
		if( plugin.IsDefaultValue( opnHeightCb ) ) { opnHeightCb = 0; }
		if( plugin.IsDefaultValue( opnWidthCb ) ) { opnWidthCb = 0; }
		if( plugin.IsDefaultValue( flipCb ) ) { flipCb = 0; }
		if( plugin.IsDefaultValue( opnHeightPointCb ) ) { opnHeightPointCb = 0; }
		if( plugin.IsDefaultValue( opnWidthPointCb ) ) { opnWidthPointCb = 0; }
		if( plugin.IsDefaultValue( negativeOverlap ) ) { negativeOverlap = 5; }
		// Because the constructor has already clamped negatives to 0, this check sees the clamped
		// value rather than the raw input.
		if( plugin.IsDefaultValue( distanceNoMaterial ) ) { distanceNoMaterial = 0; }
		if( plugin.IsDefaultValue( splitSection ) ) { splitSection = ResourceStrings.GetString( 28978 ); }
		if( plugin.IsDefaultValue( splitName ) ) { splitName = ResourceStrings.GetString( 28984 ); }
		if( plugin.IsDefaultValue( splitPrefix ) ) { splitPrefix = ResourceStrings.GetString( 28964 ); }
		if( plugin.IsDefaultValue( splitStartNum ) ) { splitStartNum = 1; }
		if( plugin.IsDefaultValue( splitClass ) ) { splitClass = ResourceStrings.GetString( 28990 ); }
		if( plugin.IsDefaultValue( splitComment ) ) { splitComment = ""; }
		if( plugin.IsDefaultValue( splitType ) ) { splitType = ""; }
		if( plugin.IsDefaultValue( splitMaterial ) ) { splitMaterial = ResourceStrings.GetString( 28969 ); }
		if( plugin.IsDefaultValue( splitAsmPrefix ) ) { splitAsmPrefix = ResourceStrings.GetString( 28976 ); }
		if( plugin.IsDefaultValue( splitAsmStartNum ) ) { splitAsmStartNum = 1; }
		if( plugin.IsDefaultValue( splitRotation ) ) { splitRotation = 1; }
		if( plugin.IsDefaultValue( splitCastUnitCmb ) ) { splitCastUnitCmb = 0; }
		if( plugin.IsDefaultValue( leftTopSplit ) ) { leftTopSplit = 0; }
		if( plugin.IsDefaultValue( rightTopSplit ) ) { rightTopSplit = 0; }
		if( plugin.IsDefaultValue( leftBottomSplit ) ) { leftBottomSplit = 0; }
		if( plugin.IsDefaultValue( rightBottomSplit ) ) { rightBottomSplit = 0; }
		// Welding values are public fields and are tested by their capitalised names.
		// WeldingTypeAbove and WeldingTypeBelow, the contour, finish, edge and shop values, and
		// WeldingConnect get no fallback and keep the copied input.
		if( plugin.IsDefaultValue( WeldingSizeAbove ) ) { WeldingSizeAbove = 0; }
		if( plugin.IsDefaultValue( WeldingSizeBelow ) ) { WeldingSizeBelow = 0; }
		if( plugin.IsDefaultValue( WeldingAngleAbove ) ) { WeldingAngleAbove = 0; }
		if( plugin.IsDefaultValue( WeldingAngleBelow ) ) { WeldingAngleBelow = 0; }
		if( plugin.IsDefaultValue( WeldingLengthAbove ) ) { WeldingLengthAbove = 0; }
		if( plugin.IsDefaultValue( WeldingLengthBelow ) ) { WeldingLengthBelow = 0; }
		if( plugin.IsDefaultValue( WeldingPitchAbove ) ) { WeldingPitchAbove = 0; }
		if( plugin.IsDefaultValue( WeldingPitchBelow ) ) { WeldingPitchBelow = 0; }
		if( plugin.IsDefaultValue( WeldingRFT ) ) { WeldingRFT = 0; }
		if( plugin.IsDefaultValue( WeldingStitch ) ) { WeldingStitch = 0; }
		if( plugin.IsDefaultValue( WeldingText ) ) { WeldingText = ""; }
		if( plugin.IsDefaultValue( WeldingEfThroat ) ) { WeldingEfThroat = 0; }
		if( plugin.IsDefaultValue( WeldingRootOpening ) ) { WeldingRootOpening = 0; }
		// Both opening position distances fall back to 300 when unset.
		if( plugin.IsDefaultValue( opnPosUnderTopWall ) ) { opnPosUnderTopWall = 300; }
		if( plugin.IsDefaultValue( opnPosAboveBottomWall ) ) { opnPosAboveBottomWall = 300; }
	}
	/// <summary>
	/// List handed to the last Validate call; null until Validate runs.
	/// </summary>
	private List<Tekla.Structures.Plugins.PluginBase.InputDefinition> inputs;
	/// <summary>
	/// Plugin handle kept for the IsDefaultValue checks in SetDefaults.
	/// </summary>
	private LanleVo.LanleVoPlugin plugin;
	private TSM.Model model;
	public TSM.Model TeklaModel { get { return model; } protected set { model = value; } }
	private bool isValid;
	public bool IsValid { get { return isValid; } protected set { isValid = value; } }

	private TSM.ModelObject selectedObject;
	public TSM.ModelObject SelectedObject { get { return selectedObject; } protected set { selectedObject = value; } }
	//Structural Fields
	private TSM.Beam selectedBeam;
	/// <summary>
	/// Filled by Validate from input 0. Read it only when IsValid is true, since a failed Validate
	/// can leave a rejected beam or null here.
	/// </summary>
	public TSM.Beam SelectedBeam { get { return selectedBeam; } set { selectedBeam = value; } }
	private T3D.Point startPoint;
	/// <summary>
	/// Filled by Validate from input 1; null before Validate runs or when that input is not a
	/// point.
	/// </summary>
	public T3D.Point StartPoint { get { return startPoint; } set { startPoint = value; } }
	private T3D.Point endPoint;
	/// <summary>
	/// Filled by Validate from input 2; the same null rules as StartPoint apply.
	/// </summary>
	public T3D.Point EndPoint { get { return endPoint; } set { endPoint = value; } }
	private string beamSection;
	public string BeamSection { get { return beamSection; } set { beamSection = value; } }
	private string beamPrefix;
	public string BeamPrefix { get { return beamPrefix; } set { beamPrefix = value; } }
	private int beamStartNumber;
	public int BeamStartNumber { get { return beamStartNumber; } set { beamStartNumber = value; } }
	private string beamMaterial;
	public string BeamMaterial { get { return beamMaterial; } set { beamMaterial = value; } }
	private string beamName;
	public string BeamName { get { return beamName; } set { beamName = value; } }
	private string beamClass;
	public string BeamClass { get { return beamClass; } set { beamClass = value; } }
	private string beamComment;
	public string BeamComment { get { return beamComment; } set { beamComment = value; } }
	private string beamType;
	public string BeamType { get { return beamType; } set { beamType = value; } }
	private double beamOverlapLeft;
	/// <summary>
	/// Falls back to 200, as does BeamOverlapRight, when left unset.
	/// </summary>
	public double BeamOverlapLeft { get { return beamOverlapLeft; } set { beamOverlapLeft = value; } }
	private double beamOverlapRight;
	public double BeamOverlapRight { get { return beamOverlapRight; } set { beamOverlapRight = value; } }
	private double beamPlaneOffset;
	public double BeamPlaneOffset { get { return beamPlaneOffset; } set { beamPlaneOffset = value; } }
	private double beamHeightPrefix;
	public double BeamHeightPrefix { get { return beamHeightPrefix; } set { beamHeightPrefix = value; } }
	private double beamHeight;
	public double BeamHeight { get { return beamHeight; } set { beamHeight = value; } }
	private int castUnitCmb;
	public int CastUnitCmb { get { return castUnitCmb; } set { castUnitCmb = value; } }
	private string asmPrefix;
	public string AsmPrefix { get { return asmPrefix; } set { asmPrefix = value; } }
	private int asmStartNumber;
	public int AsmStartNumber { get { return asmStartNumber; } set { asmStartNumber = value; } }
	private double point1OffsetX;
	/// <summary>
	/// The four point offsets fall back to 0 when left unset.
	/// </summary>
	public double Point1OffsetX { get { return point1OffsetX; } set { point1OffsetX = value; } }
	private double point1OffsetY;
	public double Point1OffsetY { get { return point1OffsetY; } set { point1OffsetY = value; } }
	private double point2OffsetX;
	public double Point2OffsetX { get { return point2OffsetX; } set { point2OffsetX = value; } }
	private double point2OffsetY;
	public double Point2OffsetY { get { return point2OffsetY; } set { point2OffsetY = value; } }
	private double opnHeight;
	/// <summary>
	/// Falls back to 1000 when left unset; OpnWidth is handled the same way.
	/// </summary>
	public double OpnHeight { get { return opnHeight; } set { opnHeight = value; } }
	private int opnHeightCb;
	public int OpnHeightCb { get { return opnHeightCb; } set { opnHeightCb = value; } }
	private int opnHeightPointCb;
	public int OpnHeightPointCb { get { return opnHeightPointCb; } set { opnHeightPointCb = value; } }
	private double opnWidth;
	public double OpnWidth { get { return opnWidth; } set { opnWidth = value; } }
	private int opnWidthCb;
	public int OpnWidthCb { get { return opnWidthCb; } set { opnWidthCb = value; } }
	private int flipCb;
	public int FlipCb { get { return flipCb; } set { flipCb = value; } }
	private int opnWidthPointCb;
	public int OpnWidthPointCb { get { return opnWidthPointCb; } set { opnWidthPointCb = value; } }
	private double opnPosUnderTopWall;
	/// <summary>
	/// Falls back to 300 when left unset, as does OpnPosAboveBottomWall.
	/// </summary>
	public double OpnPosUnderTopWall { get { return opnPosUnderTopWall; } set { opnPosUnderTopWall = value; } }
	private double opnPosAboveBottomWall;
	public double OpnPosAboveBottomWall { get { return opnPosAboveBottomWall; } set { opnPosAboveBottomWall = value; } }
	private int beamThickCb;
	public int BeamThickCb { get { return beamThickCb; } set { beamThickCb = value; } }
	private double beamThickness;
	public double BeamThickness { get { return beamThickness; } set { beamThickness = value; } }
	private double beamDistWall;
	public double BeamDistWall { get { return beamDistWall; } set { beamDistWall = value; } }
	private int beamCutOut;
	public int BeamCutOut { get { return beamCutOut; } set { beamCutOut = value; } }
	private int beamRotation;
	public int BeamRotation { get { return beamRotation; } set { beamRotation = value; } }
	private Tekla.Structures.Geometry3d.Point auxStartPoint;
	/// <summary>
	/// Not filled from the plugin data; stays null unless a caller assigns it.
	/// </summary>
	public Tekla.Structures.Geometry3d.Point AuxStartPoint { get { return auxStartPoint; } set { auxStartPoint = value; } }
	private Tekla.Structures.Geometry3d.Point auxEndPoint;
	public Tekla.Structures.Geometry3d.Point AuxEndPoint { get { return auxEndPoint; } set { auxEndPoint = value; } }
	private double negativeOverlap;
	/// <summary>
	/// Falls back to 5 when left unset.
	/// </summary>
	public double NegativeOverlap { get { return negativeOverlap; } set { negativeOverlap = value; } }
	private double playStart;
	public double PlayStart { get { return playStart; } set { playStart = value; } }
	private double playEnd;
	public double PlayEnd { get { return playEnd; } set { playEnd = value; } }
	private double playBottom;
	public double PlayBottom { get { return playBottom; } set { playBottom = value; } }
	private int leftTopSplit;
	public int LeftTopSplit { get { return leftTopSplit; } set { leftTopSplit = value; } }
	private int rightTopSplit;
	public int RightTopSplit { get { return rightTopSplit; } set { rightTopSplit = value; } }
	private int leftBottomSplit;
	public int LeftBottomSplit { get { return leftBottomSplit; } set { leftBottomSplit = value; } }
	private int rightBottomSplit;
	public int RightBottomSplit { get { return rightBottomSplit; } set { rightBottomSplit = value; } }
	private double distanceNoMaterial;
	/// <summary>
	/// Holds 0 or more after construction, because the constructor clamps negative input.
	/// </summary>
	public double DistanceNoMaterial { get { return distanceNoMaterial; } set { distanceNoMaterial = value; } }
	private string splitSection;
	public string SplitSection { get { return splitSection; } set { splitSection = value; } }
	private string splitPrefix;
	public string SplitPrefix { get { return splitPrefix; } set { splitPrefix = value; } }
	private string splitAsmPrefix;
	public string SplitAsmPrefix { get { return splitAsmPrefix; } set { splitAsmPrefix = value; } }
	private int splitAsmStartNum;
	public int SplitAsmStartNum { get { return splitAsmStartNum; } set { splitAsmStartNum = value; } }
	private int splitStartNum;
	public int SplitStartNum { get { return splitStartNum; } set { splitStartNum = value; } }
	private string splitMaterial;
	public string SplitMaterial { get { return splitMaterial; } set { splitMaterial = value; } }
	private string splitName;
	public string SplitName { get { return splitName; } set { splitName = value; } }
	private string splitClass;
	public string SplitClass { get { return splitClass; } set { splitClass = value; } }
	private string splitComment;
	public string SplitComment { get { return splitComment; } set { splitComment = value; } }
	private string splitType;
	public string SplitType { get { return splitType; } set { splitType = value; } }
	private int splitRotation;
	public int SplitRotation { get { return splitRotation; } set { splitRotation = value; } }
	private int splitCastUnitCmb;
	public int SplitCastUnitCmb { get { return splitCastUnitCmb; } set { splitCastUnitCmb = value; } }
	/// <summary>
	/// Welding values are plain public fields rather than property-backed ones, so callers read and
	/// write them directly with no accessor in between.
	/// </summary>
	public double WeldingSizeAbove;
	public double WeldingSizeBelow;
	public int WeldingTypeAbove;
	public int WeldingTypeBelow;
	public double WeldingAngleAbove;
	public double WeldingAngleBelow;
	public int WeldingContourAbove;
	public int WeldingContourBelow;
	public int WeldingFinishAbove;
	public int WeldingFinishBelow;
	public double WeldingLengthAbove;
	public double WeldingLengthBelow;
	public double WeldingPitchAbove;
	public double WeldingPitchBelow;
	public int WeldingEdge;
	public int WeldingShop;
	public double WeldingRFT;
	public int WeldingStitch;
	public string WeldingText;
	public double WeldingEfThroat;
	public double WeldingRootOpening;
	public int WeldingConnect;

}
