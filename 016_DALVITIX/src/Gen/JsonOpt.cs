/*
 * Builds two export sections from the open Revit model: per-member offsets and grid lines.
 * MgtCmdOffset.Convert walks the shared member list and turns each member's justification, offset
 * and bend-angle parameters into an MOffset record. Its writeCmd sorts these records and writes
 * them as an array under the command name, filling with zeros the fields it does not compute.
 * MgtCmdGridLine.Convert collects grids from the document, and its writeCmd writes them as GRID
 * entries followed by one GRIDLEVEL entry per level. Offsets are scaled by the shared length ratio
 * during Convert, grid coordinates during writeCmd, and both commands write nothing when their
 * list is empty.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using DALVITIX.DB;
using DALVITIX.대화상자;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Gen
{
    #region Offset Command
    class MgtCmdOffset : MgtCmdBase
    {
        /// <summary>
        /// Holds MOffset records and is rebuilt from scratch on each Convert.
        /// </summary>
        protected ArrayList m_cmdData;

        public MgtCmdOffset(string cmdName) : base(cmdName)
        {
            m_cmdData = new ArrayList();
        }
        public override void Convert(bool bMakeData)
        {
            m_cmdData.Clear();

            double dLenRatio = DALVITIX.ExCmdRvt2DALVITIX.UnitFactor.LengthRatio;
            // Keys count up from 1 per member whatever its type, so the third member in the list
            // gets key 3.
            int nKey = 1;
            foreach (DALVITIX.Member mem in DALVITIX.ExCmdRvt2DALVITIX.ListMember)
            {
                DALVITIX.DB.MOffset cd = new DALVITIX.DB.MOffset();
                // The category enum is recovered from the element's category id, which the plate
                // branch below uses to pick a cardinal point.
                BuiltInCategory enumCategory = (BuiltInCategory)mem.ae.Category.Id.IntegerValue;

                cd.Key = nKey++; // count need to 1-based index.
                cd.MemberKey = mem.MembKey;

                // Curve members get a section offset; all other members get a plate offset.
                if (mem.IsCurve)
                {
                    // StructuralType.Beam, StructuralType.Brace
                    cd.Type = "SECTOFFSET";
                    // Degrees per radian, e.g. 0.5 rad × 57.2958 ≈ 28.65°.
                    double RAD = 57.29577951308232; // 360.0/(Math.PI*2.0);
                    if (mem.eElemType != DALVITIX.DB.ElementType.COLUMN)
                    {
                        #region BEAM AND BRACE
                        int EndIndicator = mem.pe.get_Parameter(BuiltInParameter.YZ_JUSTIFICATION).AsInteger();
                        YJustification yJust = (YJustification)mem.pe.get_Parameter(BuiltInParameter.Y_JUSTIFICATION).AsInteger();
                        ZJustification zJust = (ZJustification)mem.pe.get_Parameter(BuiltInParameter.Z_JUSTIFICATION).AsInteger();

                        double offsetY = mem.pe.get_Parameter(BuiltInParameter.Y_OFFSET_VALUE).AsDouble();
                        double offsetZ = mem.pe.get_Parameter(BuiltInParameter.Z_OFFSET_VALUE).AsDouble();

                        // The Y offset goes to CrossOffX and the Z offset to CrossOffY, both
                        // converted with the length ratio.
                        cd.CrossOffX = offsetY * dLenRatio;
                        cd.CrossOffY = offsetZ * dLenRatio;

                        int nCenter = 0; string strCenter = "";
                        // Turns the Y/Z justification pair into a cardinal-point name and a centre
                        // flag.
                        Get1DCardinalPtStr(yJust, zJust, ref nCenter, ref strCenter);
                        // Any nonzero centre flag is stored as 1, so LocateCenter is always 0 or
                        // 1.
                        cd.LocateCenter = (SECTOFFSET_LOCATECENTER)(nCenter == 0 ? 0 : 1);
                        // If the justification pair matched no case, strCenter is empty and
                        // Enum.Parse throws an ArgumentException.
                        cd.CardinalPt = (SECTOFFSET_CARDINALPOINT)Enum.Parse(typeof(SECTOFFSET_CARDINALPOINT), strCenter);

                        double dAngle = mem.pe.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE).AsDouble() * RAD;
                        dAngle %= 360;
                        if (dAngle < 0) dAngle += 360;  // Angle : 0~359
                        double dReverseAngle = 360 - dAngle;
                        cd.Angle = dReverseAngle;

                        // The bend angle is negated, then folded into 0 to below 360, because C# %
                        // keeps the sign of the dividend. For example, 30° gives -30, stays -30
                        // after % 360, then becomes 330, while 0° stays 0. This is the value
                        // cd.Angle keeps.
                        double dBendAngle = mem.pe.get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE).AsDouble() * RAD * -1;
                        dBendAngle %= 360;
                        if (dBendAngle < 0) dBendAngle += 360;  // Angle : 0~359
                        cd.Angle = dBendAngle;
                        #endregion
                    }
                    else
                    {
                        #region COLUMN CASE
                        // For columns, the angle is read from mem.ae rather than mem.pe, and a
                        // missing parameter is allowed.
                        Parameter pa = ((Element)mem.ae).get_Parameter(BuiltInParameter.STRUCTURAL_BEND_DIR_ANGLE);
                        // The angle is measured from 90°, e.g. 120° gives 90 - 120 = -30, which is
                        // normalized to 330. A missing parameter gives 90.
                        double dAngle = ((pa == null) ? 0 : (90.0 - pa.AsDouble() * RAD));
                        dAngle %= 360;
                        if (dAngle < 0) dAngle += 360;  // Angle : 0~359
                        cd.Angle = dAngle;
                        #endregion
                    }
                }
                else
                {
                    // StructuralType.Floor
                    cd.Type = "PLATEOFFSET";
                    // Analytical floor and foundation slab categories take cardinal point T; every
                    // other non-curve member takes C.
                    if (enumCategory == BuiltInCategory.OST_FoundationSlabAnalytical
                     || enumCategory == BuiltInCategory.OST_FloorAnalytical)
                    {
                        cd.CardinalPt = SECTOFFSET_CARDINALPOINT.T;
                    }
                    else
                    {
                        cd.CardinalPt = SECTOFFSET_CARDINALPOINT.C;
                    }
                }
                m_cmdData.Add(cd);
            }
        }
        public override void writeCmd(ref JObject root)
        {
            // With no records, no key is added to root, so this section is absent from the output.
            if (m_cmdData.Count == 0) return;

            JArray jarr = new JArray();
            // ArrayList.Sort orders the records with each element's own IComparable
            // implementation.
            m_cmdData.Sort();
            IEnumerator ie = m_cmdData.GetEnumerator();
            while (ie.MoveNext())
            {
                JObject jobj = new JObject();
                DALVITIX.DB.MOffset cdata = (DALVITIX.DB.MOffset)ie.Current;
                if (cdata.Type == "SECTOFFSET")
                {
                    jobj.Add("Key", cdata.Key);
                    jobj.Add("MemberKey", cdata.MemberKey);
                    jobj.Add("Type", cdata.Type);
                    jobj.Add("CardinalPt", cdata.CardinalPt.ToString());
                    jobj.Add("LocateCenter", cdata.LocateCenter.ToString());

                    JObject jobjCrossOff = new JObject();
                    jobjCrossOff.Add("X", cdata.CrossOffX);
                    jobjCrossOff.Add("Y", cdata.CrossOffY);
                    jobj.Add("CrossOff", jobjCrossOff);

                    // The displacement, alignment and line-top fields are not taken from the model
                    // and are written as zeros.
                    JObject jobjDisp = new JObject();
                    jobjDisp.Add("X", 0);
                    jobjDisp.Add("Y", 0);
                    jobj.Add("Disp", jobjDisp);

                    jobj.Add("Angle", cdata.Angle);

                    jobj.Add("AnalApply", 0);
                    jobj.Add("LineTop", 0);

                    // Start, End Offset data
                    JObject jobjSeOff = new JObject();
                    jobjSeOff.Add("State", "NONE");
                    jobjSeOff.Add("Dist", 0);
                    JObject jobjAddOff = new JObject();
                    jobjAddOff.Add("X", 0);
                    jobjAddOff.Add("Y", 0);
                    jobjAddOff.Add("Z", 0);
                    jobjSeOff.Add("AddOff", jobjAddOff);

                    JObject jobjSeOffDosp = new JObject();
                    jobjSeOffDosp.Add("X", 0);
                    jobjSeOffDosp.Add("Y", 0);
                    jobjSeOffDosp.Add("Z", 0);
                    jobjSeOff.Add("Disp", jobjSeOffDosp);

                    // The same start/end offset object is added twice, so both ends get identical
                    // NONE/zero data.
                    JArray jArr = new JArray();
                    jArr.Add(jobjSeOff);
                    jArr.Add(jobjSeOff);
                    jobj.Add("SEOff", jArr);
                }
                else
                {
                    // Plate offsets only carry the key, the member, the type and the cardinal
                    // point; the isolated-offset fields are zeros.
                    jobj.Add("Key", cdata.Key);
                    jobj.Add("MemberKey", cdata.MemberKey);
                    jobj.Add("Type", cdata.Type);
                    jobj.Add("CardinalPt", cdata.CardinalPt.ToString());
                    jobj.Add("AddOffYZ", 0);
                    jobj.Add("ISO_RefColmKey", 0);
                    JObject jobjISOAddOff = new JObject();
                    jobjISOAddOff.Add("X", 0);
                    jobjISOAddOff.Add("Y", 0);
                    jobj.Add("ISO_AddOff", jobjISOAddOff);
                    JObject jobjISODisp = new JObject();
                    jobjISODisp.Add("X", 0);
                    jobjISODisp.Add("Y", 0);
                    jobj.Add("ISO_Disp", jobjISODisp);
                }
                jarr.Add(jobj);
            }

            root.Add(m_cmdName, jarr);
        }

        /*  @brief  Check YJust and ZJust for section position.
            */
        private bool Get1DCardinalPtStr(YJustification yJust,
                                        ZJustification zJust,
                                        ref int iCent,
                                        ref string strCalPt)
        {
            // Y Left maps to R-prefixed points and Right to L-prefixed points; Origin and Center
            // both give C. iCent is 1 when Y or Z is Center, otherwise 0, e.g. Left+Top gives RT
            // with 0 and Center+Bottom gives CB with 1. Origin+Origin and Origin+Center both give
            // CC, told apart only by iCent.
            iCent = 0;
            strCalPt = string.Empty;
            switch (yJust)
            {
                case YJustification.Origin:
                    switch (zJust)
                    {
                        case ZJustification.Origin:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CC.ToString();
                            iCent = 0;
                            break;
                        case ZJustification.Top:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CT.ToString();
                            iCent = 0;
                            break;
                        case ZJustification.Center:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CC.ToString();
                            iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CB.ToString();
                            iCent = 0;
                            break;
                    }
                    break;
                case YJustification.Left:
                    switch (zJust)
                    {
                        case ZJustification.Origin:
                            strCalPt = SECTOFFSET_CARDINALPOINT.RC.ToString();
                            iCent = 0;
                            break;
                        case ZJustification.Top:
                            strCalPt = SECTOFFSET_CARDINALPOINT.RT.ToString();
                            iCent = 0;
                            break;
                        case ZJustification.Center:
                            strCalPt = SECTOFFSET_CARDINALPOINT.RC.ToString();
                            iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            strCalPt = SECTOFFSET_CARDINALPOINT.RB.ToString();
                            iCent = 0;
                            break;
                    }
                    break;
                // With Y centred, every Z case sets iCent to 1.
                case YJustification.Center:
                    switch (zJust)
                    {
                        case ZJustification.Origin:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CC.ToString();
                            iCent = 1;
                            break;
                        case ZJustification.Top:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CT.ToString();
                            iCent = 1;
                            break;
                        case ZJustification.Center:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CC.ToString();
                            iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            strCalPt = SECTOFFSET_CARDINALPOINT.CB.ToString();
                            iCent = 1;
                            break;
                    }
                    break;
                case YJustification.Right:
                    switch (zJust)
                    {
                        case ZJustification.Origin:
                            strCalPt = SECTOFFSET_CARDINALPOINT.LC.ToString();
                            iCent = 0;
                            break;
                        case ZJustification.Top:
                            strCalPt = SECTOFFSET_CARDINALPOINT.LT.ToString();
                            iCent = 0;
                            break;
                        case ZJustification.Center:
                            strCalPt = SECTOFFSET_CARDINALPOINT.LC.ToString();
                            iCent = 1;
                            break;
                        case ZJustification.Bottom:
                            strCalPt = SECTOFFSET_CARDINALPOINT.LB.ToString();
                            iCent = 0;
                            break;
                    }
                    break;
            }
            // Returns true on every path, including an unmatched pair that leaves strCalPt empty.
            return true;
        }
    }
    #endregion

    #region GridLine Command
    // Class for gridline
    class MgtCmdGridLine : MgtCmdBase
    {
        protected ArrayList m_cmdData;
        /// <summary>
        /// m_arX receives X positions of vertical grids and m_arY receives Y positions of
        /// horizontal grids; writeCmd reads neither.
        /// </summary>
        protected ArrayList m_arX;
        protected ArrayList m_arY;
        protected string m_sName;
        public string GridName { get { return m_sName; } set { m_sName = value; } }

        public MgtCmdGridLine(string cmdName) : base(cmdName)
        {
            m_sName = "default";
            m_arX = new ArrayList();
            m_arY = new ArrayList();
            m_cmdData = new ArrayList();
        }

        public void AddGrid(string name, System.Windows.Point startPt, System.Windows.Point endPt)
        {
            m_cmdData.Add(new DALVITIX.DB.MGridLine(name, startPt, endPt));
        }

        /// <summary>
        /// Stores an X coordinate in m_arX; getGridLine calls it for vertical grids.
        /// </summary>
        public void addGridLineY(double dx)
        {
            m_arX.Add(dx);
        }

        /// <summary>
        /// Stores a Y coordinate in m_arY; getGridLine calls it for horizontal grids.
        /// </summary>
        public void addGridLineX(double  dy)
        {
            m_arY.Add(dy);
        }
        #region Grid Line Data

        public override void Convert(bool bMakeData)
        {
            // Only the grid list is cleared here, so the X and Y coordinate lists keep growing
            // across repeated calls.
            m_cmdData.Clear();

            // When grids are turned off in the model info, the list stays empty and writeCmd adds
            // nothing.
            if (!DALVITIX.ExCmdRvt2DALVITIX.Instance.modelInfo.bGrid) return;

            FilteredElementCollector coll = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc);
            foreach (Element elem in coll.OfClass(typeof(Autodesk.Revit.DB.Grid)).ToElements())
            {
                Autodesk.Revit.DB.Grid gl = elem as Autodesk.Revit.DB.Grid;
                if (null != gl)
                {
                    getGridLine(gl);
                    // The counter rises for every Grid element, including curved ones that
                    // getGridLine skips.
                    DALVITIX.ExCmdRvt2DALVITIX.Instance.modelInfo.nCountGrid++;
                }
            }
        }

        private void getGridLine(Autodesk.Revit.DB.Grid gl)
        {
            // 원호형 그리드라인은 지원하지 않음.
            if (gl.IsCurved)
            {
                // A curved grid is logged with its id and returns before AddGrid, so it never
                // reaches the output.
                System.Diagnostics.Trace.WriteLine(string.Format(DALVITIX.RevitMgtText.GridLineIsCurved, gl.Id.IntegerValue.ToString()));
                return;
            }

            // 수평 그리드라인 : MGT에서는 Y로 사용됨
            if (DALVITIX.Utils.doubleEqual(gl.Curve.GetEndPoint(0).Y, gl.Curve.GetEndPoint(1).Y))
            {
                addGridLineX(gl.Curve.GetEndPoint(0).Y);
            }
            // 수직 그리드라인
            else if (DALVITIX.Utils.doubleEqual(gl.Curve.GetEndPoint(0).X, gl.Curve.GetEndPoint(1).X))
            {
                addGridLineY(gl.Curve.GetEndPoint(0).X);
            }
            else
            {
                // A grid that is neither horizontal nor vertical is only logged; it still reaches
                // AddGrid below and is exported.
                System.Diagnostics.Trace.WriteLine(string.Format(DALVITIX.RevitMgtText.GridLineNotRegular, gl.Id.IntegerValue.ToString()));
            }

            // End points are stored in model units; scaling to the export unit happens in
            // writeCmd.
            AddGrid(gl.Name, new System.Windows.Point(gl.Curve.GetEndPoint(0).X, gl.Curve.GetEndPoint(0).Y), new System.Windows.Point(gl.Curve.GetEndPoint(1).X, gl.Curve.GetEndPoint(1).Y));
        }
        #endregion

        // 실제 명령어를 만들어 내는 부분
        public override void writeCmd(ref JObject root)
        {
            if (m_cmdData.Count == 0) return;

            JArray jarr = new JArray();
            double dLenRatio = DALVITIX.ExCmdRvt2DALVITIX.UnitFactor.LengthRatio;
            IEnumerator en1 = m_cmdData.GetEnumerator();

            // Every grid and level is placed in this one set.
            string sTmpString = "GridSet1";

            while (en1.MoveNext())
            {
                DALVITIX.DB.MGridLine ctemp = en1.Current as DALVITIX.DB.MGridLine;
                string sName_ = ctemp.Name;
                sName_ = DALVITIX.Utils.RemoveMgtReservedChars(sName_);
                // Names are stripped of reserved characters first and then cut to 20 characters,
                // e.g. a 25-character name keeps its first 20.
                if (sName_.Length > 20) sName_ = sName_.Substring(0, 20);

                JObject jobjTmp = new JObject();
                jobjTmp.Add("TYPE", "GRID");
                jobjTmp.Add("SET", sTmpString);
                jobjTmp.Add("NAME", sName_);
                // Only X and Y are exported, each multiplied by the length ratio.
                jobjTmp.Add("Start", new JArray(new double[] { ctemp.StartPt.X * dLenRatio, ctemp.StartPt.Y * dLenRatio }));
                jobjTmp.Add("End", new JArray(new double[] { ctemp.EndPt.X * dLenRatio, ctemp.EndPt.Y * dLenRatio }));
                jarr.Add(jobjTmp);
            }

            // add Level to grid line

            FilteredElementCollector coll1 = new FilteredElementCollector(DALVITIX.RvtManager.Instance.RvtDoc);
            // Level entries are added only when at least one grid was collected, because of the
            // early return above; level names are not sanitized or truncated.
            foreach (Element elem in coll1.OfClass(typeof(Autodesk.Revit.DB.Level)).ToElements())
            {
                Autodesk.Revit.DB.Level lvl = elem as Autodesk.Revit.DB.Level;
                if (null != lvl)
                {
                    JObject jobjTmp = new JObject();
                    jobjTmp.Add("TYPE", "GRIDLEVEL");
                    jobjTmp.Add("SET", sTmpString);
                    jobjTmp.Add("NAME", lvl.Name);
                    // The elevation is converted with the same length ratio as the grid
                    // coordinates.
                    jobjTmp.Add("Height", lvl.Elevation * dLenRatio);
                    jarr.Add(jobjTmp);
                }
            }

            root.Add(m_cmdName, jarr);
        }
    }


    #endregion
}
