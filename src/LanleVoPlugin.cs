/*
 * Cuts an opening into a picked wall-like beam between two picked points, and can add a lintel
 * part above the opening and vertical split parts beside it. Run checks a licence permission,
 * makes sure m_Data holds validated input, then calls createOpening. createOpening sizes the hole
 * with getRemovalAlongX and getRemovalAlongY, inserts a cutter beam as a boolean cut, and
 * optionally calls createLintel (which can add a second cutter through createCutPart or
 * createCutPartAbove) and createSplitPart for each corner flag. It then deletes the temporary
 * cutters and returns the lintel, which Run may flip with FlipPart and attach with joinPart. All
 * methods share m_Data, and several write back into it, so later steps see values changed by
 * earlier ones.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Tekla.Structures.Plugins;
using Tekla.Structures.Model;
using T3D = Tekla.Structures.Geometry3d;
using TSP = Tekla.Structures.Plugins;
using TSM = Tekla.Structures.Model;
using TSMUI = Tekla.Structures.Model.UI;

namespace LanleVo
{
    /// <summary>
    /// Registers the class as a Tekla plugin with its dialog class, and declares it DEPENDENT on
    /// its input objects.
    /// </summary>
    [Plugin("LanleVo")]
    [PluginUserInterface("LanleVo.LanleVoForm")]
    [InputObjectDependency(PluginBase.InputObjectDependency.DEPENDENT)]
    public class LanleVoPlugin : PluginBase
    {
        /// <summary>
        /// Holds the dialog parameters and the validated input (SelectedBeam, StartPoint, EndPoint
        /// and more) for every method. createOpening, createCutPart and createCutPartAbove also
        /// write into it, for example the picked points, the auxiliary points and the play values.
        /// </summary>
        private OpeningParameters m_Data;
        /// <summary>
        /// Filled by DefineInput when this instance picks interactively; stays null otherwise, and
        /// Run then adopts the list it is given.
        /// </summary>
        private List<InputDefinition> m_Input;

        #region Constructor...
        /// <summary>
        /// Only builds the parameter object from the plugin and its StructuresData; no model work
        /// happens here.
        /// </summary>
        public LanleVoPlugin(StructuresData data)
        {
            m_Data = new OpeningParameters(this, data);
        }
        #endregion

        #region Methods...
        #region DefineInput()

        /// <summary>
        /// Định nghĩa các input.
        /// </summary>
        public override List<InputDefinition> DefineInput()
        {
            // A new list is made on every call, so an interrupted pick leaves an empty list rather
            // than stale entries.
            m_Input = new List<InputDefinition>();
            // All three picks use an empty prompt string.
            TSM.UI.Picker picker = new TSM.UI.Picker();
            string prompt = "";

            try
            {
                // The `as` cast yields null when the picked object is not a Beam. Reading
                // beam.Identifier then throws, the empty catch swallows it, and an empty list is
                // returned.
                TSM.Beam beam = picker.PickObject(TSM.UI.Picker.PickObjectEnum.PICK_ONE_OBJECT, prompt) as TSM.Beam;
                T3D.Point pnt1 = picker.PickPoint(prompt);
                T3D.Point pnt2 = picker.PickPoint(prompt);
                // Entries are added only after all three picks succeed, in the order beam, first
                // point, second point. That is the order in which Validate receives them.
                InputDefinition inpBeam = new InputDefinition(beam.Identifier);
                InputDefinition inpPnt1 = new InputDefinition(pnt1);
                InputDefinition inpPnt2 = new InputDefinition(pnt2);
                m_Input.Add(inpBeam);
                m_Input.Add(inpPnt1);
                m_Input.Add(inpPnt2);

                // Validating here leaves m_Data ready, so a Run on the same instance skips its own
                // Validate because m_Input is no longer null.
                m_Data.Validate(m_Input);
            }
            catch
            {
            }
            // Returns the three inputs, or an empty list when any pick or the validation failed.
            return m_Input;
        }
        #endregion

        #region Run (cube)

        /// <param name="input">Dữ liệu đầu vào được cung cấp bởi danh sách đầu vào được xác định phương thức.</param>
        public override bool Run(List<InputDefinition> input)
        {
            try {
            // Nothing is built unless the licence library grants permission; a refusal still ends
            // with a return value of true.
            cs_net_lib.Security sec = cs_net_lib.Security.GetInstance();
            sec.SecretProgramNameString = "LanleVo Plugin";
            sec.SecretVersionNumberString = "1.0.0.0";
            bool hasAccess = sec.ObtainPermission(true);
            if (hasAccess){
            // A null m_Input means this instance did not run DefineInput, so the inputs handed to
            // Run are validated into m_Data here.
            if (m_Input == null)
            {
                m_Input = input;
                m_Data.Validate(m_Input);
            }

            // IsValid is read after Validate has seen the input list; when it is false, Run
            // creates nothing.
            if (m_Data.IsValid)
            {
                // createOpening returns null when no lintel was made or a step failed. In that
                // case FlipPart throws on the null beam, the outer catch ends the run, and
                // joinPart is not reached.
                TSM.Beam lintel = createOpening();
                if (m_Data.FlipCb == 1)
                    FlipPart(ref lintel);
                // CastUnitCmb selects how the lintel joins the wall: added to its assembly,
                // welded, or added as a subassembly.
                joinPart(m_Data.SelectedBeam, lintel, (AssemblyMode)m_Data.CastUnitCmb);
            }
            }
            } catch (Exception ex)
            {
                // The exception text is built and dropped; the run is simply cut short.
                ex.ToString();
            }
            // Returns true on every path, including a refused licence and swallowed exceptions.
            return true;
        }

        /// <summary>
        /// Returns the bounding box of a beam's solid, measured while a temporary plane set to that
        /// beam's own coordinate system is active. End restores the plane that was active before.
        /// The result holds new Point copies, so callers can shift the corners without touching the
        /// solid.
        /// </summary>
        private Tuple<T3D.Point, T3D.Point> getMinMax(Beam beam)
        {
            cs_net_lib.SetPlane setPlane = new cs_net_lib.SetPlane(m_Data.TeklaModel);
            setPlane.Begin(beam.GetCoordinateSystem());

            Solid solid = beam.GetSolid();

            setPlane.End();

            return new Tuple<T3D.Point, T3D.Point>(new T3D.Point(solid.MinimumPoint), new T3D.Point(solid.MaximumPoint));
        }

        /// Trả lại kiểu mối hàn trogn TSM.BaseWeld.
        /// 
        private TSM.BaseWeld.WeldTypeEnum GetWeldType(int k)
        {
            // Maps the dialog's weld index 0 to 26 onto the Tekla weld enum in list order; for
            // example, 1 gives a fillet weld. Any other index, such as 27 or -1, stays
            // WELD_TYPE_NONE because no case matches.
            TSM.BaseWeld.WeldTypeEnum weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;
            switch (k)
            {
                case 0:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_NONE;
                        break;
                    }

                case 1:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_FILLET;
                        break;
                    }

                case 2:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_V_BUTT;
                        break;
                    }

                case 3:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_GROOVE_SINGLE_BEVEL_BUTT;
                        break;
                    }

                case 4:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_SQUARE_GROOVE_SQUARE_BUTT;
                        break;
                    }

                case 5:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_SINGLE_V_BUTT_WITH_BROAD_ROOT_FACE;
                        break;
                    }

                case 6:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_SINGLE_BEVEL_BUTT_WITH_BROAD_ROOT_FACE;
                        break;
                    }

                case 7:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_U_GROOVE_SINGLE_U_BUTT;
                        break;
                    }

                case 8:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_J_GROOVE_J_BUTT;
                        break;
                    }

                case 9:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_FLARE_V_GROOVE;
                        break;
                    }

                case 10:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_FLARE_BEVEL_GROOVE;
                        break;
                    }

                case 11:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_EDGE_FLANGE;
                        break;
                    }

                case 12:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_CORNER_FLANGE;
                        break;
                    }

                case 13:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_PLUG;
                        break;
                    }

                case 14:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_BEVEL_BACKING;
                        break;
                    }

                case 15:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_SPOT;
                        break;
                    }

                case 16:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_SEAM;
                        break;
                    }

                case 17:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_SLOT;
                        break;
                    }

                case 18:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SINGLE_BEVEL_BUTT_PLUS_FILLET;
                        break;
                    }

                case 19:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_PARTIAL_PENETRATION_SQUARE_GROOVE_PLUS_FILLET;
                        break;
                    }

                case 20:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_MELT_THROUGH;
                        break;
                    }

                case 21:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_V_BUTT;
                        break;
                    }

                case 22:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_STEEP_FLANKED_BEVEL_GROOVE_SINGLE_BEVEL_BUTT;
                        break;
                    }

                case 23:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_EDGE;
                        break;
                    }

                case 24:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_ISO_SURFACING;
                        break;
                    }

                case 25:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_FOLD;
                        break;
                    }

                case 26:
                    {
                        weldType = TSM.BaseWeld.WeldTypeEnum.WELD_TYPE_INCLINED;
                        break;
                    }
            }
            return weldType;
        }

        /// <summary>
        /// Welds the new part (secondary) to the wall (main), with every weld property taken from
        /// m_Data. It is reached only from joinPart in the Custome assembly mode.
        /// </summary>
        private void createWeld(Beam mainPart, Beam secondaryPart)
        {
            Weld weld = new Weld();
            weld.MainObject = mainPart;
            weld.SecondaryObject = secondaryPart;

            weld.SizeAbove = m_Data.WeldingSizeAbove;
            weld.SizeBelow = m_Data.WeldingSizeBelow;
            // The type indices go through GetWeldType, while contour and finish are cast straight
            // to their enums, so those indices must already match the enum values.
            weld.TypeAbove = GetWeldType(m_Data.WeldingTypeAbove);
            weld.TypeBelow = GetWeldType(m_Data.WeldingTypeBelow);
            weld.AngleAbove = m_Data.WeldingAngleAbove;
            weld.AngleBelow = m_Data.WeldingAngleBelow;
            weld.ContourAbove = (TSM.BaseWeld.WeldContourEnum)m_Data.WeldingContourAbove;
            weld.ContourBelow = (TSM.BaseWeld.WeldContourEnum)m_Data.WeldingContourBelow;
            weld.FinishAbove = (TSM.BaseWeld.WeldFinishEnum)m_Data.WeldingFinishAbove;
            weld.FinishBelow = (TSM.BaseWeld.WeldFinishEnum)m_Data.WeldingFinishBelow;
            weld.LengthAbove = m_Data.WeldingLengthAbove;
            weld.LengthBelow = m_Data.WeldingLengthBelow;
            weld.PitchAbove = m_Data.WeldingPitchAbove;
            weld.PitchBelow = m_Data.WeldingPitchBelow;
            // AroundWeld is true only when WeldingEdge is 0; ShopWeld is true only when
            // WeldingShop is 1.
            weld.AroundWeld = m_Data.WeldingEdge == 0;
            weld.ShopWeld = m_Data.WeldingShop == 1;
            // One root face, one effective throat and one root opening value are applied to both
            // the above and below sides.
            weld.RootFaceAbove = m_Data.WeldingRFT;
            weld.RootFaceBelow = m_Data.WeldingRFT;

            // With stitching on, two nonzero pitches give a staggered weld, one gives a chain
            // weld, and none gives a continuous weld. For example, pitches 100 and 100 give
            // staggered, while 100 and 0 give chain. With stitching off, any nonzero pitch gives
            // chain, so 100 and 100 also become chain.
            if (m_Data.WeldingStitch == 1)
            {
                if (cs_net_lib.Compare.NE(weld.PitchAbove, 0.0) && cs_net_lib.Compare.NE(weld.PitchBelow, 0.0))
                    weld.IntermittentType = TSM.BaseWeld.WeldIntermittentTypeEnum.STAGGERED_INTERMITTENT;
                else if (cs_net_lib.Compare.NE(weld.PitchAbove, 0.0) || cs_net_lib.Compare.NE(weld.PitchBelow, 0.0))
                    weld.IntermittentType = TSM.BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT;
                else
                    weld.IntermittentType = TSM.BaseWeld.WeldIntermittentTypeEnum.CONTINUOUS;
            }
            else
            {
                if (cs_net_lib.Compare.NE(weld.PitchAbove, 0.0) || cs_net_lib.Compare.NE(weld.PitchBelow, 0.0))
                    weld.IntermittentType = TSM.BaseWeld.WeldIntermittentTypeEnum.CHAIN_INTERMITTENT;
                else
                    weld.IntermittentType = TSM.BaseWeld.WeldIntermittentTypeEnum.CONTINUOUS;
            }

            weld.ReferenceText = m_Data.WeldingText;
            weld.EffectiveThroatAbove = m_Data.WeldingEfThroat;
            weld.EffectiveThroatBelow = m_Data.WeldingEfThroat;
            weld.RootOpeningAbove = m_Data.WeldingRootOpening;
            weld.RootOpeningBelow = m_Data.WeldingRootOpening;
            weld.ConnectAssemblies = m_Data.WeldingConnect == 1;
            // The weld position is always minus X, whatever the parts' orientation.
            weld.Position = TSM.Weld.WeldPositionEnum.WELD_POSITION_MINUS_X;
            // Modify follows Insert straight away on the same weld object.
            weld.Insert();
            weld.Modify();
        }

        /// <summary>
        /// Attaches a new part to the wall's assembly according to the mode. A null part returns at
        /// once, so callers may pass the result of a failed creation.
        /// </summary>
        private void joinPart(Beam mainPart, Beam secondaryPart, AssemblyMode assemblyMode)
        {
            if (secondaryPart == null)
                return;
            var assembly = mainPart.GetAssembly();
            switch (assemblyMode)
            {
                // First adds the single part as a secondary part of the wall's assembly.
                case AssemblyMode.First:
                    {
                        assembly.Add(secondaryPart);
                        break;
                    }

                // Custome adds nothing to the assembly and welds the two parts instead; the Modify
                // after the switch still runs.
                case AssemblyMode.Custome:
                    {
                        createWeld(mainPart, secondaryPart);
                        break;
                    }
                // Second adds the part's whole assembly as a subassembly of the wall's assembly.
                case AssemblyMode.Second:
                    {
                        assembly.Add(secondaryPart.GetAssembly());
                        break;
                    }
            }
            // Runs for every mode, including values that match no case, where the assembly is
            // modified unchanged.
            assembly.Modify();
        }

        /// <summary>
        /// Builds a second cutter that follows the lintel along X, starts PlayBottom below it and
        /// rises at least through the lintel's width. createOpening turns it into a boolean cut in
        /// the wall. Returns null when any step throws.
        /// </summary>
        private Beam createCutPart(Beam lintel, double height, double width, Solid solidWall)
        {
            Beam result = new Beam();
            try
            {
                // Default plays are normalised into m_Data itself, so the values persist for later
                // calls. A default bottom play becomes 0, and two default end plays both become 0.
                // A single set end play is copied to the other end, so PlayStart 10 with PlayEnd
                // left at default gives 10 at both ends.
                if (IsDefaultValue(m_Data.PlayBottom))
                    m_Data.PlayBottom = 0;
                if (IsDefaultValue(m_Data.PlayStart) && IsDefaultValue(m_Data.PlayEnd))
                    m_Data.PlayStart = m_Data.PlayEnd = 0;
                if (!IsDefaultValue(m_Data.PlayStart) && IsDefaultValue(m_Data.PlayEnd))
                    m_Data.PlayEnd = m_Data.PlayStart;
                if (IsDefaultValue(m_Data.PlayStart) && !IsDefaultValue(m_Data.PlayEnd))
                    m_Data.PlayStart = m_Data.PlayEnd;
                // New points copy the lintel's ends, so the shifts below do not move the lintel.
                result.StartPoint = new T3D.Point(lintel.StartPoint.X, lintel.StartPoint.Y, lintel.StartPoint.Z);
                result.EndPoint = new T3D.Point(lintel.EndPoint.X, lintel.EndPoint.Y, lintel.EndPoint.Z);
                result.StartPoint.X -= m_Data.PlayStart;
                result.EndPoint.X += m_Data.PlayEnd;
                // Lowering the start by PlayBottom and then adding the same amount to width keeps
                // the top edge unchanged. With start Y 2000, width 200 and PlayBottom 10, the
                // start becomes 1990, the width 210, and the top stays at 2200.
                result.StartPoint.Y -= m_Data.PlayBottom;
                // Setting EndPoint.Y to the shifted StartPoint.Y keeps the cutter axis level in Y.
                result.EndPoint.Y = result.StartPoint.Y;
                width += m_Data.PlayBottom;
                result.Position.Depth = lintel.Position.Depth;
                result.Position.Plane = lintel.Position.Plane;
                result.Position.Rotation = (TSM.Position.RotationEnum)m_Data.BeamRotation;
                result.Position.RotationOffset = 0;
                // New Offset objects are filled field by field, so the cutter's offsets are copies
                // rather than the lintel's own offset objects.
                result.StartPointOffset = new TSM.Offset();
                result.StartPointOffset.Dx = lintel.StartPointOffset.Dx;
                result.StartPointOffset.Dy = lintel.StartPointOffset.Dy;
                result.StartPointOffset.Dz = lintel.StartPointOffset.Dz;
                result.EndPointOffset = new TSM.Offset();
                result.EndPointOffset.Dx = lintel.EndPointOffset.Dx;
                result.EndPointOffset.Dy = lintel.EndPointOffset.Dy;
                result.EndPointOffset.Dz = lintel.EndPointOffset.Dz;
                result.Material.MaterialString = lintel.Material.MaterialString;
                result.PartNumber = new TSM.NumberingSeries(m_Data.BeamPrefix, m_Data.BeamStartNumber);
                result.AssemblyNumber = new TSM.NumberingSeries(m_Data.AsmPrefix, m_Data.AsmStartNumber);
                result.Name = lintel.Name;
                result.Class = "7";
                // For lintel placements 3 and 4, the cutter axis sits NegativeOverlap beyond the
                // wall's min or max Z face, matching the face the lintel is placed on.
                if (m_Data.BeamThickCb == 3)
                    result.StartPoint.Z = result.EndPoint.Z = solidWall.MinimumPoint.Z - m_Data.NegativeOverlap;
                if (m_Data.BeamThickCb == 4)
                    result.StartPoint.Z = result.EndPoint.Z = solidWall.MaximumPoint.Z + m_Data.NegativeOverlap;

                // When the lintel stays below the wall top, a gap above the cutter no larger than
                // DistanceNoMaterial is absorbed into the width. With wall top 3000, start 1990
                // and width 510, the gap is 500; if DistanceNoMaterial is 600, the width becomes
                // 1010 and reaches 3000.
                if (cs_net_lib.Compare.LT(lintel.GetSolid().MaximumPoint.Y, solidWall.MaximumPoint.Y))
                {
                    double dt1 = solidWall.MaximumPoint.Y - (result.StartPoint.Y + width);
                    if (cs_net_lib.Compare.LE(dt1, m_Data.DistanceNoMaterial))
                        width += dt1;
                }
                // A cutter ending exactly at the wall top, or at either wall end in X, is pushed
                // NegativeOverlap past that face.
                if (cs_net_lib.Compare.EQ(solidWall.MaximumPoint.Y, result.StartPoint.Y + width))
                    width += m_Data.NegativeOverlap;
                if (cs_net_lib.Compare.EQ(solidWall.MaximumPoint.X, result.EndPoint.X))
                    result.EndPoint.X += m_Data.NegativeOverlap;
                if (cs_net_lib.Compare.EQ(solidWall.MinimumPoint.X, result.StartPoint.X))
                    result.StartPoint.X -= m_Data.NegativeOverlap;
                // The height is raised to at least the wall thickness in Z. NegativeOverlap is
                // then added on both sides in the profile.
                if (height < (solidWall.MaximumPoint.Z - solidWall.MinimumPoint.Z))
                    height = solidWall.MaximumPoint.Z - solidWall.MinimumPoint.Z;
                // For BACK and FRONT rotation, the two dimensions are passed to the resource
                // format string in swapped order; both values are rounded to whole units.
                if (result.Position.Rotation == TSM.Position.RotationEnum.BACK || result.Position.Rotation == TSM.Position.RotationEnum.FRONT)
                    result.Profile.ProfileString = string.Format(ResourceStrings.GetString(28938), Math.Round(width), Math.Round(height + 2 * m_Data.NegativeOverlap));
                else
                    result.Profile.ProfileString = string.Format(ResourceStrings.GetString(28938), Math.Round(height + 2 * m_Data.NegativeOverlap), Math.Round(width));
                result.Insert();
                // The user properties are written after Insert and copy the lintel's comment and
                // type values.
                result.SetUserProperty("HOLE", m_Data.BeamComment);
                result.SetUserProperty("DISTANCE", m_Data.BeamType);
            }
            catch (Exception ex)
            {
                ex.ToString();
                // On failure the method returns null, and createOpening then skips the boolean cut
                // for it.
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Variant of createCutPart that starts at the lintel's top edge (start Y plus width)
        /// rather than its bottom. It returns null at once when the lintel already reaches or
        /// passes the wall top, since there is no wall above to cut.
        /// </summary>
        private Beam createCutPartAbove(Beam lintel, double height, double width, Solid solidWall)
        {
            Beam result = new Beam();
            if (cs_net_lib.Compare.GE(lintel.GetSolid().MaximumPoint.Y, solidWall.MaximumPoint.Y))
                return null;
            try
            {
                if (IsDefaultValue(m_Data.PlayBottom))
                    m_Data.PlayBottom = 0;
                if (IsDefaultValue(m_Data.PlayStart) && IsDefaultValue(m_Data.PlayEnd))
                    m_Data.PlayStart = m_Data.PlayEnd = 0;
                if (!IsDefaultValue(m_Data.PlayStart) && IsDefaultValue(m_Data.PlayEnd))
                    m_Data.PlayEnd = m_Data.PlayStart;
                if (IsDefaultValue(m_Data.PlayStart) && !IsDefaultValue(m_Data.PlayEnd))
                    m_Data.PlayStart = m_Data.PlayEnd;
                // Both ends move up by the lintel width. For a lintel from Y 2000 with width 200,
                // the cutter starts at 2200 before PlayBottom is subtracted.
                result.StartPoint = new T3D.Point(lintel.StartPoint.X, lintel.StartPoint.Y + width, lintel.StartPoint.Z);
                result.EndPoint = new T3D.Point(lintel.EndPoint.X, lintel.EndPoint.Y + width, lintel.EndPoint.Z);
                result.StartPoint.X -= m_Data.PlayStart;
                result.EndPoint.X += m_Data.PlayEnd;
                result.StartPoint.Y -= m_Data.PlayBottom;
                result.EndPoint.Y = result.StartPoint.Y;
                width += m_Data.PlayBottom;
                result.Position.Depth = lintel.Position.Depth;
                result.Position.Plane = lintel.Position.Plane;
                result.Position.Rotation = (TSM.Position.RotationEnum)m_Data.BeamRotation;
                result.Position.RotationOffset = 0;
                result.StartPointOffset = new TSM.Offset();
                result.StartPointOffset.Dx = lintel.StartPointOffset.Dx;
                result.StartPointOffset.Dy = lintel.StartPointOffset.Dy;
                result.StartPointOffset.Dz = lintel.StartPointOffset.Dz;
                result.EndPointOffset = new TSM.Offset();
                result.EndPointOffset.Dx = lintel.EndPointOffset.Dx;
                result.EndPointOffset.Dy = lintel.EndPointOffset.Dy;
                result.EndPointOffset.Dz = lintel.EndPointOffset.Dz;
                result.Material.MaterialString = lintel.Material.MaterialString;
                result.PartNumber = new TSM.NumberingSeries(m_Data.BeamPrefix, m_Data.BeamStartNumber);
                result.AssemblyNumber = new TSM.NumberingSeries(m_Data.AsmPrefix, m_Data.AsmStartNumber);
                result.Name = lintel.Name;
                result.Class = "7";
                if (m_Data.BeamThickCb == 3)
                    result.StartPoint.Z = result.EndPoint.Z = solidWall.MinimumPoint.Z - m_Data.NegativeOverlap;
                if (m_Data.BeamThickCb == 4)
                    result.StartPoint.Z = result.EndPoint.Z = solidWall.MaximumPoint.Z + m_Data.NegativeOverlap;

                // Unlike createCutPart, the gap check is not guarded by a lintel-top test, since
                // the early return already ensures the lintel is below the wall top. Continuing
                // the example with wall top 2500, PlayBottom 0 and width 200, the gap is 2500 -
                // 2400 = 100. If DistanceNoMaterial is at least 100, the width becomes 300, meets
                // the wall top, and then gains NegativeOverlap.
                double dt1 = solidWall.MaximumPoint.Y - (result.StartPoint.Y + width);
                if (cs_net_lib.Compare.LE(dt1, m_Data.DistanceNoMaterial))
                    width += dt1;
                if (cs_net_lib.Compare.EQ(solidWall.MaximumPoint.Y, result.StartPoint.Y + width))
                    width += m_Data.NegativeOverlap;
                if (cs_net_lib.Compare.EQ(solidWall.MaximumPoint.X, result.EndPoint.X))
                    result.EndPoint.X += m_Data.NegativeOverlap;
                if (cs_net_lib.Compare.EQ(solidWall.MinimumPoint.X, result.StartPoint.X))
                    result.StartPoint.X -= m_Data.NegativeOverlap;
                if (height < (solidWall.MaximumPoint.Z - solidWall.MinimumPoint.Z))
                    height = solidWall.MaximumPoint.Z - solidWall.MinimumPoint.Z;
                if (result.Position.Rotation == TSM.Position.RotationEnum.BACK || result.Position.Rotation == TSM.Position.RotationEnum.FRONT)
                {
                    result.Profile.ProfileString = string.Format(ResourceStrings.GetString(28938), Math.Round(width), Math.Round(height + 2 * m_Data.NegativeOverlap));
                }
                else
                {
                    result.Profile.ProfileString = string.Format(ResourceStrings.GetString(28938), Math.Round(height + 2 * m_Data.NegativeOverlap), Math.Round(width));
                }
                result.Insert();
                result.SetUserProperty("HOLE", m_Data.BeamComment);

                result.SetUserProperty("DISTANCE", m_Data.BeamType);
            }
            catch (Exception ex)
            {
                ex.ToString();
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Creates the lintel above the opening cutter and, depending on BeamCutOut and the gap to
        /// the wall top, a cutter for it. Returns (lintel, cutter), where either may be null. A
        /// computed width of zero or less with no named section returns (null, null).
        /// </summary>
        private Tuple<Beam, Beam> createLintel(cs_net_lib.SetPlane setPlane, Solid solidWall, Beam beam)
        {
            Beam crossBeam = null;
            Beam cutPart = null;
            try
            {
                // Bounds of the opening cutter come from its own solid, so they include the
                // NegativeOverlap margins that createOpening added.
                var allPoints = getMinMax(beam);
                T3D.Point minPointOpening = allPoints.Item1;
                T3D.Point maxPointOpening = allPoints.Item2;
                // Each side that reaches or passes the wall bounds is pulled back by
                // NegativeOverlap, the same margin createOpening adds there, so the bounds sit on
                // the opening edges. Z is always pulled in because the cutter always passes both
                // wall faces.
                minPointOpening.Z += m_Data.NegativeOverlap;
                maxPointOpening.Z -= m_Data.NegativeOverlap;

                if (cs_net_lib.Compare.LE(minPointOpening.Y, solidWall.MinimumPoint.Y))
                    minPointOpening.Y += m_Data.NegativeOverlap;
                if (cs_net_lib.Compare.GE(maxPointOpening.Y, solidWall.MaximumPoint.Y))
                    maxPointOpening.Y -= m_Data.NegativeOverlap;
                if (cs_net_lib.Compare.LE(minPointOpening.X, solidWall.MinimumPoint.X))
                    minPointOpening.X += m_Data.NegativeOverlap;
                if (cs_net_lib.Compare.GE(maxPointOpening.X, solidWall.MaximumPoint.X))
                    maxPointOpening.X -= m_Data.NegativeOverlap;
                double height = 0;
                double width = 0;

                // Wall bounds, opening bounds and the lintel axis points are registered with the
                // shared SetPlane before they are used, alongside the other points createOpening
                // registers.
                setPlane.AddPoints(new T3D.Point[] {
                    solidWall.MinimumPoint,
                    solidWall.MaximumPoint});

                setPlane.AddPoints(new T3D.Point[] {
                    minPointOpening,
                    maxPointOpening});
                T3D.Point pointMinTopSolid = null;
                T3D.Point pointMaxTopSolid = null;
                // The lintel axis runs along the opening's top edge at Z 0, but never above the
                // wall. If the opening top passes the wall top, the axis is placed on the wall top
                // instead.
                if (maxPointOpening.Y > solidWall.MaximumPoint.Y)
                {
                    pointMinTopSolid = new T3D.Point(minPointOpening.X, solidWall.MaximumPoint.Y, 0);
                    pointMaxTopSolid = new T3D.Point(maxPointOpening.X, solidWall.MaximumPoint.Y, 0);
                }
                else
                {
                    pointMinTopSolid = new T3D.Point(minPointOpening.X, maxPointOpening.Y, 0);
                    pointMaxTopSolid = new T3D.Point(maxPointOpening.X, maxPointOpening.Y, 0);
                }
                setPlane.AddPoints(new T3D.Point[] {
                    pointMinTopSolid,
                    pointMaxTopSolid});
                setPlane.AddPoints(new T3D.Point[] {
                    beam.StartPoint,
                    beam.EndPoint});

                // BeamThickCb picks the lintel placement in the wall thickness. 1 is centred with
                // the opening's Z depth as height. 2 is centred, 3 sits on the min Z face and 4 on
                // the max Z face; these take BeamThickness, or the wall thickness when that is
                // left at default. Any other value leaves crossBeam null, and the next access
                // throws into the catch.
                switch (m_Data.BeamThickCb)
                {
                    case 1:
                        {
                            crossBeam = new Beam(pointMinTopSolid, pointMaxTopSolid);
                            // After the pull-back above, the opening's Z depth equals the wall's Z
                            // thickness.
                            height = maxPointOpening.Z - minPointOpening.Z;
                            crossBeam.Position.Depth = TSM.Position.DepthEnum.MIDDLE;
                            crossBeam.Position.Plane = TSM.Position.PlaneEnum.LEFT;
                            break;
                        }

                    case 2:
                        {
                            crossBeam = new Beam(pointMinTopSolid, pointMaxTopSolid);
                            // Without a named section, height comes from BeamThickness, or from
                            // the wall thickness when it is left at default. With a section,
                            // height stays 0 until it is measured after Insert.
                            if (IsDefaultValue(m_Data.BeamSection))
                            {
                                if (IsDefaultValue(m_Data.BeamThickness))
                                    height = solidWall.MaximumPoint.Z - solidWall.MinimumPoint.Z;
                                else
                                    height = m_Data.BeamThickness;
                            }
                            crossBeam.Position.Depth = TSM.Position.DepthEnum.MIDDLE;
                            crossBeam.Position.Plane = TSM.Position.PlaneEnum.LEFT;
                            break;
                        }

                    case 3:
                        {
                            pointMinTopSolid.Z = pointMaxTopSolid.Z = minPointOpening.Z;
                            crossBeam = new Beam(pointMinTopSolid, pointMaxTopSolid);
                            if (IsDefaultValue(m_Data.BeamSection))
                            {
                                if (IsDefaultValue(m_Data.BeamThickness))
                                    height = solidWall.MaximumPoint.Z - solidWall.MinimumPoint.Z;
                                else
                                    height = m_Data.BeamThickness;
                            }
                            crossBeam.Position.Depth = TSM.Position.DepthEnum.FRONT;
                            crossBeam.Position.Plane = TSM.Position.PlaneEnum.LEFT;
                            break;
                        }

                    case 4:
                        {
                            pointMinTopSolid.Z = pointMaxTopSolid.Z = maxPointOpening.Z;
                            crossBeam = new Beam(pointMinTopSolid, pointMaxTopSolid);
                            if (IsDefaultValue(m_Data.BeamSection))
                            {
                                if (IsDefaultValue(m_Data.BeamThickness))
                                    height = solidWall.MaximumPoint.Z - solidWall.MinimumPoint.Z;
                                else
                                    height = m_Data.BeamThickness;
                            }
                            crossBeam.Position.Depth = TSM.Position.DepthEnum.BEHIND;
                            crossBeam.Position.Plane = TSM.Position.PlaneEnum.LEFT;
                            break;
                        }
                }

                // Left and right overlaps extend the lintel past the opening edges when they are
                // set.
                if (!IsDefaultValue(m_Data.BeamOverlapLeft))
                    crossBeam.StartPoint.X -= m_Data.BeamOverlapLeft;
                if (!IsDefaultValue(m_Data.BeamOverlapRight))
                    crossBeam.EndPoint.X += m_Data.BeamOverlapRight;
                // BeamDistWall keeps the lintel ends away from the wall ends. With wall max X
                // 6000, opening right edge 5950 and BeamDistWall 100, the end moves to 5900. The
                // start moves to wall min X plus BeamDistWall when the opening's left X is under
                // BeamDistWall.
                if (!IsDefaultValue(m_Data.BeamDistWall))
                {
                    if (pointMinTopSolid.X < m_Data.BeamDistWall)
                        crossBeam.StartPoint.X = solidWall.MinimumPoint.X + m_Data.BeamDistWall;
                    if (solidWall.MaximumPoint.X - pointMaxTopSolid.X < m_Data.BeamDistWall)
                        crossBeam.EndPoint.X = solidWall.MaximumPoint.X - m_Data.BeamDistWall;
                }
                crossBeam.Position.Rotation = (TSM.Position.RotationEnum)m_Data.BeamRotation;
                crossBeam.Position.RotationOffset = 0;
                if (IsDefaultValue(m_Data.BeamSection))
                {
                    // The two joined conditions together only require BeamHeight to be set. The
                    // room above the opening, minus BeamHeight, must leave at least
                    // BeamHeightPrefix; otherwise the width shrinks. With wall top 3000, opening
                    // top 2400, BeamHeight 200 and prefix 500, the result is 400 < 500, so the
                    // width is 600 - 500 = 100.
                    if (!IsDefaultValue(m_Data.BeamHeight) && IsDefaultValue(m_Data.BeamHeightPrefix)
                     || !IsDefaultValue(m_Data.BeamHeight) && !IsDefaultValue(m_Data.BeamHeightPrefix))
                    {
                        if (solidWall.MaximumPoint.Y - maxPointOpening.Y - m_Data.BeamHeight < m_Data.BeamHeightPrefix)
                            width = (solidWall.MaximumPoint.Y - maxPointOpening.Y - m_Data.BeamHeightPrefix);
                        else
                            width = m_Data.BeamHeight;
                    }
                    // With only BeamHeightPrefix set, the lintel fills the room above the opening
                    // less that prefix. For example, 3000 - 500 - 2400 gives 100.
                    if (IsDefaultValue(m_Data.BeamHeight) && !IsDefaultValue(m_Data.BeamHeightPrefix))
                    {
                        width = solidWall.MaximumPoint.Y - m_Data.BeamHeightPrefix - maxPointOpening.Y;
                    }
                    if (IsDefaultValue(m_Data.BeamHeight) && IsDefaultValue(m_Data.BeamHeightPrefix))
                        width = 200;//mac dinh rong 200
                }

                // No lintel is made when the width comes out at zero or less, for example when the
                // prefix exceeds the room above the opening.
                if (IsDefaultValue(m_Data.BeamSection) && cs_net_lib.Compare.LE(width, 0))
                    return new Tuple<Beam, Beam>(null, cutPart);

                if (IsDefaultValue(m_Data.BeamSection))
                {
                    // As for the cutters, BACK and FRONT rotation pass width and height to the
                    // resource format string in swapped order.
                    if (crossBeam.Position.Rotation == TSM.Position.RotationEnum.BACK || crossBeam.Position.Rotation == TSM.Position.RotationEnum.FRONT)
                        crossBeam.Profile.ProfileString = string.Format(ResourceStrings.GetString(28938), Math.Round(width), Math.Round(height));
                    else
                        crossBeam.Profile.ProfileString = string.Format(ResourceStrings.GetString(28938), Math.Round(height), Math.Round(width));
                }
                else
                {
                    crossBeam.Profile.ProfileString = m_Data.BeamSection;
                }
                // A set BeamPlaneOffset becomes the depth offset, shifting the lintel within the
                // wall thickness.
                if (!IsDefaultValue(m_Data.BeamPlaneOffset))
                    crossBeam.Position.DepthOffset = m_Data.BeamPlaneOffset;

                crossBeam.Material.MaterialString = m_Data.BeamMaterial;
                crossBeam.PartNumber = new TSM.NumberingSeries(m_Data.BeamPrefix, m_Data.BeamStartNumber);
                crossBeam.AssemblyNumber = new TSM.NumberingSeries(m_Data.AsmPrefix, m_Data.AsmStartNumber);
                crossBeam.Name = m_Data.BeamName;
                crossBeam.Class = m_Data.BeamClass;
                crossBeam.Insert();
                // With a named section, height and width are not known in advance, so they are
                // read from the inserted lintel's solid before either cutter is sized from them.
                if (!IsDefaultValue(m_Data.BeamSection))
                {
                    var allPoints2 = getMinMax(crossBeam);
                    setPlane.AddPoints(new T3D.Point[] {
                        allPoints2.Item1,
                        allPoints2.Item2});
                    height = allPoints2.Item2.Z - allPoints2.Item1.Z;
                    width = allPoints2.Item2.Y - allPoints2.Item1.Y;
                }

                crossBeam.SetUserProperty("HOLE", m_Data.BeamComment);
                crossBeam.SetUserProperty("DISTANCE", m_Data.BeamType);

                // BeamCutOut 1 always makes a cutter around the lintel. Otherwise a cutter above
                // the lintel is made only when the gap from the lintel top to the wall top is at
                // most DistanceNoMaterial.
                if (m_Data.BeamCutOut == 1)
                    cutPart = createCutPart(crossBeam, height, width, solidWall);
                else
                {
                    if (cs_net_lib.Compare.LE((solidWall.MaximumPoint.Y - (crossBeam.StartPoint.Y + width)), m_Data.DistanceNoMaterial))
                        cutPart = createCutPartAbove(crossBeam, height, width, solidWall);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            // After a caught exception, whatever was created so far is returned, so the lintel may
            // come back without its cutter.
            return new Tuple<Beam, Beam>(crossBeam, cutPart);
        }

        /// <summary>
        /// Adds one vertical split part at a corner of the opening. Side 0 and side 1 run from the
        /// top of the opening, or of the lintel cutter when there is one, up to the wall top, at
        /// its left and right edges. Side 2 and side 3 run from the wall bottom up to the opening
        /// bottom at its left and right edges. The part is created only when its span is positive
        /// and its X lies within the wall.
        /// </summary>
        private void createSplitPart(int side, TSM.Solid solidWall, TSM.Beam opening, TSM.Beam cutPart, cs_net_lib.SetPlane setPlane)
        {
            var allPoints = getMinMax(opening);
            T3D.Point min_pt_beam = allPoints.Item1;
            T3D.Point max_pt_beam = allPoints.Item2;
            setPlane.AddPoints(new T3D.Point[] { solidWall.MinimumPoint, solidWall.MaximumPoint });
            setPlane.AddPoints(new T3D.Point[] { min_pt_beam, max_pt_beam });
            T3D.Point pt1 = null;
            T3D.Point pt2 = null;
            // When a lintel cutter exists, the top sides use its bounds, so the split parts start
            // above the lintel rather than at the opening top.
            if (cutPart != null)
            {
                var points = getMinMax(cutPart);
                pt1 = points.Item1;
                pt2 = points.Item2;
                setPlane.AddPoints(new T3D.Point[] { pt1, pt2 });
            }
            // As in createLintel, NegativeOverlap is removed where the opening cutter passed a
            // wall face.
            if (cs_net_lib.Compare.LE(min_pt_beam.Y, solidWall.MinimumPoint.Y))
                min_pt_beam.Y += m_Data.NegativeOverlap;
            if (cs_net_lib.Compare.GE(max_pt_beam.Y, solidWall.MaximumPoint.Y))
                max_pt_beam.Y -= m_Data.NegativeOverlap;
            if (cs_net_lib.Compare.LE(min_pt_beam.X, solidWall.MinimumPoint.X))
                min_pt_beam.X += m_Data.NegativeOverlap;
            if (cs_net_lib.Compare.GE(max_pt_beam.X, solidWall.MaximumPoint.X))
                max_pt_beam.X -= m_Data.NegativeOverlap;

            Beam beam = new Beam();
            T3D.Point startPoint = new T3D.Point();
            T3D.Point endPoint = new T3D.Point();
            setPlane.AddPoints(new T3D.Point[] { startPoint, endPoint });
            try
            {
                // The axis is built at Z 0 and centred in Z after insertion.
                endPoint.Z = startPoint.Z = 0;

                switch (side)
                {
                    // mat ben trai
                    case 0:
                        {
                            if (cutPart == null)
                            {
                                startPoint.X = min_pt_beam.X;
                                startPoint.Y = max_pt_beam.Y;
                            }
                            else
                            {
                                // For side 0 with a cutter, X comes from the cutter's min corner
                                // and Y from its max corner, which is the cutter's top-left.
                                startPoint.X = pt1.X;
                                startPoint.Y = pt2.Y;
                            }
                            endPoint.Y = solidWall.MaximumPoint.Y;
                            endPoint.X = startPoint.X;
                            beam.Position.Depth = TSM.Position.DepthEnum.FRONT;
                            break;
                        }

                    // mat ben phai
                    case 1:
                        {
                            if (cutPart == null)
                            {
                                startPoint.X = max_pt_beam.X;
                                startPoint.Y = max_pt_beam.Y;
                            }
                            else
                            {
                                startPoint.X = pt2.X;
                                startPoint.Y = pt2.Y;
                            }
                            endPoint.X = startPoint.X;
                            endPoint.Y = solidWall.MaximumPoint.Y;
                            beam.Position.Depth = TSM.Position.DepthEnum.BEHIND;
                            break;
                        }

                    case 2:
                        {
                            startPoint.Y = solidWall.MinimumPoint.Y;
                            endPoint.Y = min_pt_beam.Y;
                            startPoint.X = min_pt_beam.X;
                            endPoint.X = min_pt_beam.X;
                            endPoint.X = startPoint.X;
                            beam.Position.Depth = TSM.Position.DepthEnum.FRONT;
                            break;
                        }

                    case 3:
                        {
                            startPoint.Y = solidWall.MinimumPoint.Y;
                            endPoint.Y = min_pt_beam.Y;
                            startPoint.X = max_pt_beam.X;
                            endPoint.X = max_pt_beam.X;
                            beam.Position.Depth = TSM.Position.DepthEnum.BEHIND;
                            break;
                        }
                }
                // A zero or negative span skips the part. For example, an opening that starts at
                // the wall bottom gives side 2 a span of 0, so no bottom split is made. An X
                // outside the wall bounds is skipped as well.
                if (!cs_net_lib.Compare.LE(endPoint.Y - startPoint.Y, 0)
                    && cs_net_lib.Compare.GE(startPoint.X, solidWall.MinimumPoint.X)
                    && cs_net_lib.Compare.LE(startPoint.X, solidWall.MaximumPoint.X))
                {
                    beam.StartPoint = startPoint;
                    beam.EndPoint = endPoint;
                    beam.Profile.ProfileString = m_Data.SplitSection;
                    beam.Material.MaterialString = m_Data.SplitMaterial;
                    beam.PartNumber.Prefix = m_Data.SplitPrefix;
                    beam.PartNumber.StartNumber = m_Data.SplitStartNum;
                    beam.AssemblyNumber.Prefix = m_Data.SplitAsmPrefix;
                    beam.AssemblyNumber.StartNumber = m_Data.SplitAsmStartNum;
                    beam.Name = m_Data.SplitName;
                    beam.Class = m_Data.SplitClass;
                    beam.Position.Plane = TSM.Position.PlaneEnum.MIDDLE;
                    beam.Position.Rotation = (TSM.Position.RotationEnum)m_Data.SplitRotation;
                    // The part is inserted first so its solid can be measured; its end points are
                    // then shifted and applied with Modify.
                    beam.Insert();
                    var allpoints2 = getMinMax(beam);
                    T3D.Point beamMin = allpoints2.Item1;
                    T3D.Point beamMax = allpoints2.Item2;
                    // Shifting by the midpoint of the measured Z range centres the solid on the
                    // axis plane. A range of -50 to 150 moves the axis by -50.
                    beam.StartPoint.Z -= (beamMax.Z + beamMin.Z) / 2;
                    beam.EndPoint.Z = beam.StartPoint.Z;
                    // Left sides move by half the part's measured X extent in +X and right sides
                    // in -X. This moves the part off the opening edge line by half its own width.
                    if (side == 0 || side == 2)
                    {
                        beam.StartPoint.X += (beamMax.X - beamMin.X) / 2;
                        beam.EndPoint.X = startPoint.X;
                    }
                    if (side == 1 || side == 3)
                    {
                        beam.StartPoint.X -= (beamMax.X - beamMin.X) / 2;
                        beam.EndPoint.X = beam.StartPoint.X;
                    }
                    beam.Modify();
                    beam.SetUserProperty("HOLE", m_Data.SplitComment);
                    beam.SetUserProperty("DISTANCE", m_Data.SplitType);
                    // Each split part joins the wall by its own cast unit mode, SplitCastUnitCmb,
                    // rather than the lintel's.
                    joinPart(m_Data.SelectedBeam, beam, (AssemblyMode)m_Data.SplitCastUnitCmb);
                }
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
        }

        /// <summary>
        /// Sets pt1.X to the opening centre and LengthHole to its width according to OpnWidthCb,
        /// then copies the X into pt2. Any unmatched mode leaves the width at 0 and pt1.X
        /// unchanged.
        /// </summary>
        private void getRemovalAlongX(T3D.Point pt1, T3D.Point pt2, ref double LengthHole)
        {
            LengthHole = 0;
            switch (m_Data.OpnWidthCb)
            {
                case 0:
                    {
                        // Mode 0 spans the picked points. Start 1000 and end 2200 give width 1200,
                        // centred at 1600.
                        LengthHole = Math.Abs(m_Data.EndPoint.X - m_Data.StartPoint.X);
                        pt1.X = (m_Data.StartPoint.X + m_Data.EndPoint.X) / 2;
                        break;
                    }

                case 1:
                    // Mode 1 gives OpnWidth measured from the start point, extending toward
                    // AuxStartPoint. createOpening sets AuxStartPoint to the wall end opposite the
                    // X origin.
                    if (m_Data.StartPoint.X < m_Data.AuxStartPoint.X)
                        pt1.X = m_Data.StartPoint.X + m_Data.OpnWidth / 2;
                    else
                        pt1.X = m_Data.StartPoint.X - m_Data.OpnWidth / 2;
                    LengthHole = m_Data.OpnWidth;
                    break;
                case 2:
                    {
                        // Mode 2 gives OpnWidth from the end point toward AuxEndPoint. The first
                        // assignment is always replaced by one of the two branches.
                        pt1.X = m_Data.EndPoint.X;
                        if (m_Data.EndPoint.X < m_Data.AuxEndPoint.X)
                            pt1.X = m_Data.EndPoint.X + m_Data.OpnWidth / 2;
                        else
                            pt1.X = m_Data.EndPoint.X - m_Data.OpnWidth / 2;
                        LengthHole = m_Data.OpnWidth;
                        break;
                    }

                case 3:
                    {
                        // Mode 3 gives OpnWidth measured from X 0, so the opening spans 0 to
                        // OpnWidth.
                        pt1.X = m_Data.OpnWidth / 2;
                        LengthHole = m_Data.OpnWidth;
                        break;
                    }

                case 4:
                    {
                        // Mode 4 runs from X 0 to the chosen picked point. A start X of 1500 gives
                        // width 1500, centred at 750.
                        if (m_Data.OpnWidthPointCb == 0)
                        {
                            LengthHole = m_Data.StartPoint.X;
                            pt1.X = LengthHole / 2;
                        }
                        else
                        {
                            LengthHole = m_Data.EndPoint.X;
                            pt1.X = m_Data.EndPoint.X / 2;
                        }
                        break;
                    }

                case 5:
                    {
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        // Mode 5 places OpnWidth so it ends at the wall's max X.
                        pt1.X = solid_wall2.MaximumPoint.X - m_Data.OpnWidth / 2;
                        LengthHole = m_Data.OpnWidth;
                        break;
                    }

                case 6:
                    {
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        pt1.X = solid_wall2.MaximumPoint.X;
                        // Mode 6 runs from the chosen picked point to the wall's max X. With max X
                        // 6000 and start 4500, the width is 1500, centred at 5250.
                        if (m_Data.OpnWidthPointCb == 0)
                        {
                            LengthHole = solid_wall2.MaximumPoint.X - m_Data.StartPoint.X;
                            pt1.X = solid_wall2.MaximumPoint.X - LengthHole / 2;
                        }
                        else
                        {
                            LengthHole = solid_wall2.MaximumPoint.X - m_Data.EndPoint.X;
                            pt1.X = solid_wall2.MaximumPoint.X - LengthHole / 2;
                        }
                        break;
                    }
            }
            // pt1 and pt2 share X and, after getRemovalAlongY, Y as well, so the cutter built from
            // them runs only along Z through the wall thickness.
            pt2.X = pt1.X;
        }

        /// <summary>
        /// Sets pt1.Y to the opening's vertical centre and LengthHole to its height according to
        /// OpnHeightCb, then copies the Y into pt2. Any unmatched mode leaves the height at 0.
        /// </summary>
        private void getRemovalAlongY(T3D.Point pt1, T3D.Point pt2, ref double LengthHole)
        {
            LengthHole = 0;
            switch (m_Data.OpnHeightCb)
            {
                case 0:
                    // Mode 0 spans the picked points. Mode 1 gives OpnHeight from the start point
                    // toward the end point, and mode 2 gives OpnHeight from the end point back
                    // toward the start point.
                    LengthHole = Math.Abs(m_Data.EndPoint.Y - m_Data.StartPoint.Y);
                    pt1.Y = (m_Data.StartPoint.Y + m_Data.EndPoint.Y) / 2;
                    break;
                case 1:
                    LengthHole = m_Data.OpnHeight;
                    if (cs_net_lib.Compare.LT(m_Data.StartPoint.Y, m_Data.EndPoint.Y))
                        pt1.Y = m_Data.StartPoint.Y + m_Data.OpnHeight / 2;
                    else
                        pt1.Y = m_Data.StartPoint.Y - m_Data.OpnHeight / 2;
                    break;
                case 2:
                    LengthHole = m_Data.OpnHeight;
                    if (cs_net_lib.Compare.LT(m_Data.StartPoint.Y, m_Data.EndPoint.Y))
                        pt1.Y = m_Data.EndPoint.Y - m_Data.OpnHeight / 2;
                    else
                        pt1.Y = m_Data.EndPoint.Y + m_Data.OpnHeight / 2;
                    break;
                case 3:
                    {
                        // Mode 3 puts the bottom edge OpnPosAboveBottomWall above the wall bottom.
                        // With wall min Y 0, a position of 900 and a height of 1200, the centre is
                        // 1500 and the span is 900 to 2100.
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        LengthHole = m_Data.OpnHeight;
                        pt1.Y = solid_wall2.MinimumPoint.Y + m_Data.OpnPosAboveBottomWall + m_Data.OpnHeight / 2;
                        break;
                    }

                case 4:
                    {
                        // Mode 4 puts the top edge OpnPosUnderTopWall below the wall top.
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        LengthHole = m_Data.OpnHeight;
                        pt1.Y = solid_wall2.MaximumPoint.Y - m_Data.OpnPosUnderTopWall - LengthHole / 2;
                        break;
                    }

                case 5:
                    {
                        // Mode 5 puts the bottom edge on the wall bottom, and mode 7 puts the top
                        // edge on the wall top.
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        LengthHole = m_Data.OpnHeight;
                        pt1.Y = solid_wall2.MinimumPoint.Y + m_Data.OpnHeight / 2;
                        break;
                    }

                case 6:
                    {
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        // Mode 6 runs from the wall bottom up to the chosen picked point. A start
                        // Y of 2100 over a bottom of 0 gives height 2100, centred at 1050.
                        if (m_Data.OpnHeightPointCb == 0)
                        {
                            LengthHole = m_Data.StartPoint.Y - solid_wall2.MinimumPoint.Y;
                            pt1.Y = solid_wall2.MinimumPoint.Y + (m_Data.StartPoint.Y - solid_wall2.MinimumPoint.Y) / 2;
                        }
                        else
                        {
                            LengthHole = m_Data.EndPoint.Y - solid_wall2.MinimumPoint.Y;
                            pt1.Y = solid_wall2.MinimumPoint.Y + (m_Data.EndPoint.Y - solid_wall2.MinimumPoint.Y) / 2;
                        }
                        break;
                    }

                case 7:
                    {
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        LengthHole = m_Data.OpnHeight;
                        pt1.Y = solid_wall2.MaximumPoint.Y - m_Data.OpnHeight / 2;
                        break;
                    }

                case 8:
                    {
                        TSM.Solid solid_wall2 = m_Data.SelectedBeam.GetSolid();
                        // Mode 8 runs from the chosen picked point up to the wall top.
                        if (m_Data.OpnHeightPointCb == 0)
                        {
                            LengthHole = solid_wall2.MaximumPoint.Y - m_Data.StartPoint.Y;
                            pt1.Y = solid_wall2.MaximumPoint.Y - LengthHole / 2;
                        }
                        else
                        {
                            LengthHole = solid_wall2.MaximumPoint.Y - m_Data.EndPoint.Y;
                            pt1.Y = solid_wall2.MaximumPoint.Y - LengthHole / 2;
                        }
                        break;
                    }
            }
            pt2.Y = pt1.Y;
        }

        /// <summary>
        /// Builds the opening and everything around it, and returns the lintel or null. The whole
        /// body runs between SetPlane Begin and End, with a second nested Begin when the picked
        /// points run against the wall's X direction. Exceptions are swallowed and the lintel made
        /// so far is returned.
        /// </summary>
        private Beam createOpening()
        {
            Beam lintel = null;
            Beam cutPart = null;
            try
            {
                cs_net_lib.SetPlane setPlane = new cs_net_lib.SetPlane(m_Data.TeklaModel);
                // The wall and the picked points are registered before Begin; every later point is
                // added with AddPoints before it is filled or read.
                setPlane.AddModelObjects(new TSM.ModelObject[] { m_Data.SelectedBeam });
                setPlane.AddPoints(new T3D.Point[] { m_Data.StartPoint, m_Data.EndPoint });
                T3D.CoordinateSystem csys = m_Data.SelectedBeam.GetCoordinateSystem();
                setPlane.Begin(csys);

                TSM.Solid wallSolid = m_Data.SelectedBeam.GetSolid();
                // Picked points with end X before start X start a nested system. Its origin is at
                // the wall's max X and its X axis points along -X, so distances are measured from
                // the other wall end. This is why End is called a second time at the close.
                bool reversed = cs_net_lib.Compare.LT(m_Data.EndPoint.X, m_Data.StartPoint.X);
                if (reversed)
                {
                    T3D.CoordinateSystem newSystem = new T3D.CoordinateSystem();
                    T3D.Point point = new T3D.Point(wallSolid.MaximumPoint.X, 0, 0);
                    newSystem.AxisY = new T3D.Vector(0, 1000, 0);
                    newSystem.AxisX = new T3D.Vector(-1000, 0, 0);
                    newSystem.Origin = point;
                    setPlane.Begin(newSystem);

                    // The auxiliary points mark the wall end that opening modes 1 and 2 extend
                    // toward. They swap ends with the reversal.
                    m_Data.AuxStartPoint = new T3D.Point(0, 0, 0);
                    m_Data.AuxEndPoint = new T3D.Point(wallSolid.MaximumPoint.X, 0, 0);
                }
                else
                {
                    m_Data.AuxStartPoint = new T3D.Point(wallSolid.MaximumPoint.X, 0, 0);
                    m_Data.AuxEndPoint = new T3D.Point(0, 0, 0);
                }

                // Point offsets push the two picked points apart in X and Y. Start 1000 and end
                // 2000 with offsets of 50 each become 950 and 2050.
                if (cs_net_lib.Compare.LT(m_Data.StartPoint.X, m_Data.EndPoint.X))
                {
                    m_Data.StartPoint.X -= m_Data.Point1OffsetX;
                    m_Data.EndPoint.X += m_Data.Point2OffsetX;
                }
                else
                {
                    m_Data.StartPoint.X += m_Data.Point1OffsetX;
                    m_Data.EndPoint.X -= m_Data.Point2OffsetX;
                }
                if (cs_net_lib.Compare.LT(m_Data.StartPoint.Y, m_Data.EndPoint.Y))
                {
                    m_Data.StartPoint.Y -= m_Data.Point1OffsetY;
                    m_Data.EndPoint.Y += m_Data.Point2OffsetY;
                }
                else
                {
                    m_Data.StartPoint.Y += m_Data.Point1OffsetY;
                    m_Data.EndPoint.Y -= m_Data.Point2OffsetY;
                }
                // Both points begin at the origin and are registered before the X and Y routines
                // fill them.
                T3D.Point pt1 = new T3D.Point(0, 0, 0);
                T3D.Point pt2 = new T3D.Point(0, 0, 0);
                setPlane.AddPoints(new T3D.Point[] { pt1, pt2 });
                double width = 0;
                getRemovalAlongX(pt1, pt2, ref width);

                double height = 0;

                getRemovalAlongY(pt1, pt2, ref height);

                // The cutter spans the full wall thickness plus NegativeOverlap at both faces.
                pt1.Z = wallSolid.MinimumPoint.Z - m_Data.NegativeOverlap;
                pt2.Z = wallSolid.MaximumPoint.Z + m_Data.NegativeOverlap;

                // An opening that sits on the wall bottom grows NegativeOverlap downward, and its
                // centre drops by half that. With centre 600, height 1200 and overlap 50, the
                // opening spans -50 to 1200.
                if (cs_net_lib.Compare.EQ(pt1.Y - height / 2, wallSolid.MinimumPoint.Y))
                {
                    pt1.Y -= m_Data.NegativeOverlap / 2;
                    pt2.Y -= m_Data.NegativeOverlap / 2;
                    height += m_Data.NegativeOverlap;
                }
                // With no lintel placement, a strip above the opening no taller than
                // DistanceNoMaterial is cut away too. With top edge 2800 and wall top 3000, a
                // DistanceNoMaterial of 300 grows the height by 200 and raises the centre by 100.
                // The next check then sees the top meeting the wall top.
                if (m_Data.BeamThickCb == 0)
                {
                    double dt1 = wallSolid.MaximumPoint.Y - (pt1.Y + height / 2);
                    if (cs_net_lib.Compare.LE(dt1, m_Data.DistanceNoMaterial))
                    {
                        height += dt1;
                        pt1.Y += dt1 / 2;
                        pt2.Y += dt1 / 2;
                    }
                }
                // Edges that coincide with the wall top or either wall end get the same
                // NegativeOverlap extension, with the centre shifted by half.
                if (cs_net_lib.Compare.EQ(pt1.Y + height / 2, wallSolid.MaximumPoint.Y))
                {
                    pt1.Y += m_Data.NegativeOverlap / 2;
                    pt2.Y += m_Data.NegativeOverlap / 2;
                    height += m_Data.NegativeOverlap;
                }
                if (cs_net_lib.Compare.EQ(pt1.X - width / 2, wallSolid.MinimumPoint.X))
                {
                    pt1.X -= m_Data.NegativeOverlap / 2;
                    pt2.X -= m_Data.NegativeOverlap / 2;
                    width += m_Data.NegativeOverlap;
                }
                if (cs_net_lib.Compare.EQ(pt2.X + width / 2, wallSolid.MaximumPoint.X))
                {
                    pt1.X += m_Data.NegativeOverlap / 2;
                    pt2.X += m_Data.NegativeOverlap / 2;
                    width += m_Data.NegativeOverlap;
                }

                Beam beam = new Beam(pt1, pt2);
                // The profile is built from a resource format string filled with the rounded width
                // and height.
                beam.Profile.ProfileString = string.Format(ResourceStrings.GetString(28938), Math.Round(width), Math.Round(height));
                beam.Class = "7";
                beam.Position.Depth = TSM.Position.DepthEnum.MIDDLE;
                beam.Material.MaterialString = m_Data.BeamMaterial;
                beam.Insert();
                // The cutter becomes a boolean cut of the wall, so the wall is cut where the
                // cutter sits.
                BooleanPart booleanBeam = new BooleanPart();
                booleanBeam.Father = m_Data.SelectedBeam;
                booleanBeam.SetOperativePart(beam);
                booleanBeam.Insert();

                // A lintel is attempted only with a lintel placement selected and BeamHeight not
                // equal to 0. Its cutter, when returned, becomes a second boolean cut in the wall.
                if (m_Data.BeamThickCb != 0 && !cs_net_lib.Compare.EQ(m_Data.BeamHeight, 0))
                {
                    var parts = createLintel(setPlane, wallSolid, beam);
                    lintel = parts.Item1;
                    cutPart = parts.Item2;
                    if (cutPart != null)
                    {
                        BooleanPart booleanBeam2 = new BooleanPart();
                        booleanBeam2.Father = m_Data.SelectedBeam;
                        booleanBeam2.SetOperativePart(cutPart);
                        booleanBeam2.Insert();
                    }
                }
                // Each corner flag above 0 adds a split part. These run before the cutters are
                // deleted because createSplitPart measures both of them.
                if (m_Data.LeftTopSplit > 0)
                {
                    createSplitPart(0, wallSolid, beam, cutPart, setPlane);
                }
                if (m_Data.RightTopSplit > 0)
                {
                    createSplitPart(1, wallSolid, beam, cutPart, setPlane);
                }
                if (m_Data.LeftBottomSplit > 0)
                {
                    createSplitPart(2, wallSolid, beam, cutPart, setPlane);
                }
                if (m_Data.RightBottomSplit > 0)
                {
                    createSplitPart(3, wallSolid, beam, cutPart, setPlane);
                }

                // Both temporary cutters are deleted only after their boolean parts and every
                // split part that measured them have been created.
                if (cutPart != null)
                {
                    cutPart.Delete();
                    cutPart = null;
                }
                if (beam != null)
                {
                    beam.Delete();
                    beam = null;
                }
                setPlane.AddModelObjects(new TSM.ModelObject[] { lintel });
                // One End matches the first Begin; a reversed layout needs a second End for the
                // nested system.
                setPlane.End();
                if (reversed)
                    setPlane.End();
            }
            catch (Exception ex)
            {
                ex.ToString();
            }
            // Null here means no lintel was requested, none fit, or an exception stopped the work.
            return lintel;
        }

        /// <summary>
        /// Mirrors a part end to end in place. It swaps the start and end points and inverts the
        /// positioning so the part keeps its place in the model. A column, or a beam whose ends
        /// differ by at most 0.01 in plan, is treated as vertical.
        /// </summary>
        private void FlipPart(ref Beam beam)
        {
            int vertical = 0;
            if (beam.Type == Beam.BeamTypeEnum.COLUMN)
                vertical = 1;
            if (beam.Type == Beam.BeamTypeEnum.BEAM)
            {
                double dx = beam.EndPoint.X - beam.StartPoint.X;
                double dy = beam.EndPoint.Y - beam.StartPoint.Y;
                // Only the X and Y difference counts, so a beam running straight up in Z counts as
                // vertical.
                if (Math.Abs(Math.Sqrt((dx * dx) + (dy * dy))) <= 0.01)
                {
                    vertical = 1;
                }
            }
            if (vertical == 0)
            {
                // For non-vertical parts, TOP and BELOW rotation swap, LEFT and RIGHT planes swap,
                // and the rotation offset changes sign; a MIDDLE plane instead negates its offset.
                if (beam.Position.Rotation == TSM.Position.RotationEnum.TOP)
                    beam.Position.Rotation = TSM.Position.RotationEnum.BELOW;
                else if (beam.Position.Rotation == TSM.Position.RotationEnum.BELOW)
                    beam.Position.Rotation = TSM.Position.RotationEnum.TOP;
                beam.Position.RotationOffset = -beam.Position.RotationOffset;
                if (beam.Position.Plane == TSM.Position.PlaneEnum.LEFT)
                    beam.Position.Plane = TSM.Position.PlaneEnum.RIGHT;
                else if (beam.Position.Plane == TSM.Position.PlaneEnum.RIGHT)
                    beam.Position.Plane = TSM.Position.PlaneEnum.LEFT;
                if (beam.Position.Plane == TSM.Position.PlaneEnum.MIDDLE)
                    beam.Position.PlaneOffset = -beam.Position.PlaneOffset;
                // End offsets trade places. Dx and Dy change sign because the local axis reverses,
                // while Dz keeps its sign.
                double swap = beam.StartPointOffset.Dx;
                beam.StartPointOffset.Dx = -beam.EndPointOffset.Dx;
                beam.EndPointOffset.Dx = -swap;
                swap = beam.StartPointOffset.Dy;
                beam.StartPointOffset.Dy = -beam.EndPointOffset.Dy;
                beam.EndPointOffset.Dy = -swap;
                swap = beam.StartPointOffset.Dz;
                beam.StartPointOffset.Dz = beam.EndPointOffset.Dz;
                beam.EndPointOffset.Dz = swap;
            }
            if (vertical == 1)
            {
                // Vertical parts swap FRONT and BACK rotation and FRONT and BEHIND depth, or
                // negate the depth offset when the depth is MIDDLE.
                if (beam.Position.Rotation == TSM.Position.RotationEnum.FRONT)
                    beam.Position.Rotation = TSM.Position.RotationEnum.BACK;
                else if (beam.Position.Rotation == TSM.Position.RotationEnum.BACK)
                    beam.Position.Rotation = TSM.Position.RotationEnum.FRONT;
                beam.Position.RotationOffset = -beam.Position.RotationOffset;
                if (beam.Position.Depth == TSM.Position.DepthEnum.FRONT)
                    beam.Position.Depth = TSM.Position.DepthEnum.BEHIND;
                else if (beam.Position.Depth == TSM.Position.DepthEnum.BEHIND)
                    beam.Position.Depth = TSM.Position.DepthEnum.FRONT;
                if (beam.Position.Depth == TSM.Position.DepthEnum.MIDDLE)
                    beam.Position.DepthOffset = -beam.Position.DepthOffset;
            }
            // The points are exchanged for every part, and the changes are written back with
            // Modify.
            T3D.Point startPoint = beam.StartPoint;
            beam.StartPoint = beam.EndPoint;
            beam.EndPoint = startPoint;
            beam.Modify();
        }
        #endregion
        #endregion
    }
}
