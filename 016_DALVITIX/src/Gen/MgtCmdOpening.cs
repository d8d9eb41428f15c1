/*
 * Collects openings for the geometry members: Convert reads ExCmdRvt2DALVITIX.memberOpening, which
 * pairs a Revit element id with its loops of curves, turns each loop into an MOpening whose edges
 * are scaled to the export length unit, and files the list under the member key found through
 * ExptDatabase.cmdGeomMember.GetMemberKey. That lookup means the geometry member command must be
 * converted first; otherwise every key is 0 and all openings are dropped. writeCmd flattens the
 * stored lists into one JSON array with one node per opening.
 */
using DALVITIX;
using DALVITIX.DB;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Gen
{
    public class MgtCmdOpening : MgtCmdBase
    {
        /// <summary>
        /// Maps a member key to the List&lt;MOpening&gt; of that member's openings; SortedList
        /// orders the output by member key.
        /// </summary>
        protected SortedList m_cmdData = null;

        public MgtCmdOpening(string cmdName) : base(cmdName)
        {
            m_cmdData = new SortedList();
        }

        /// <summary>
        /// A key of 0 means the Revit element has no converted member, so the openings are
        /// discarded and 0 is returned.
        /// </summary>
        public int AddOpening(int MemberKey, List<MOpening> opening)
        {
            if (MemberKey == 0)
                return 0;

            m_cmdData.Add(MemberKey, opening);
            return MemberKey;
        }

        /// <summary>
        /// Stores a single MOpening under the Revit key and returns that same key.
        /// </summary>
        public int AddOpening(int rvtKey, int MemberKey, int EdgeCnt, List<OpeningEdgeInfo> EdgeList)
        {

            m_cmdData.Add(rvtKey, new MOpening(MemberKey, EdgeCnt, EdgeList));
            return rvtKey;
        }

        public override void Convert(bool bMakeData)
        {
            // Clearing first means a disabled openings option leaves nothing for writeCmd to emit.
            m_cmdData.Clear();

            if (ExCmdRvt2DALVITIX.Instance.modelInfo.bOpening == false)
                return;

            double dFactorToMeter = ExCmdRvt2DALVITIX.UnitFactor.LengthRatio;

            foreach (var pair in ExCmdRvt2DALVITIX.memberOpening)
            {
                int nRvtRefKey = pair.Key;
                Autodesk.Revit.DB.CurveArrArray curveArrs = pair.Value;

                int key = ExptDatabase.cmdGeomMember.GetMemberKey(nRvtRefKey);

                List<MOpening> listOpenings = new List<MOpening>();

                foreach (Autodesk.Revit.DB.CurveArray curves in curveArrs)
                {
                    // Counted per loop before the member key is checked, so loops of elements
                    // without a member key are counted too, even though AddOpening then drops
                    // them.
                    ExCmdRvt2DALVITIX.Instance.modelInfo.nCountOpening++;

                    List<OpeningEdgeInfo> openingEdgeInfos = new List<OpeningEdgeInfo>();
                    foreach (Autodesk.Revit.DB.Curve curve in curves)
                    {

                        OpeningEdgeInfo edgeInfo = new OpeningEdgeInfo();

                        Autodesk.Revit.DB.XYZ pos1 = curve.GetEndPoint(0);
                        Autodesk.Revit.DB.XYZ pos2 = curve.GetEndPoint(1);

                        edgeInfo.Pos1 = new double[] { pos1.X * dFactorToMeter, pos1.Y * dFactorToMeter, pos1.Z * dFactorToMeter };
                        edgeInfo.Pos2 = new double[] { pos2.X * dFactorToMeter, pos2.Y * dFactorToMeter, pos2.Z * dFactorToMeter };

                        // Zero arrays by default, so line edges, and any curve type not matched
                        // below, still serialise three-element Center, Normal and AxisX arrays.
                        edgeInfo.Center = new double[3];
                        edgeInfo.Normal = new double[3];
                        edgeInfo.AxisX = new double[3];

                        if (curve is Autodesk.Revit.DB.Line)
                        {
                            edgeInfo.ShapeType = EdgeShapetype.LINE;
                        }
                        else if (curve is Autodesk.Revit.DB.Arc)
                        {
                            edgeInfo.ShapeType = EdgeShapetype.ARC;
                            Autodesk.Revit.DB.Arc arc = curve as Autodesk.Revit.DB.Arc;

                            // The arc radius goes into RadiusMajor, scaled; RadiusMinor is not set
                            // for arcs.
                            edgeInfo.RadiusMajor = arc.Radius * dFactorToMeter;
                            edgeInfo.Center = new double[] { arc.Center.X * dFactorToMeter, arc.Center.Y * dFactorToMeter, arc.Center.Z * dFactorToMeter };
                            edgeInfo.Normal = new double[] { arc.Normal.X, arc.Normal.Y, arc.Normal.Z };

                        }
                        else if (curve is Autodesk.Revit.DB.Ellipse)
                        {
                            edgeInfo.ShapeType = EdgeShapetype.ELLIPSE;
                            Autodesk.Revit.DB.Ellipse ellipse = curve as Autodesk.Revit.DB.Ellipse;

                            edgeInfo.RadiusMajor = ellipse.RadiusX * dFactorToMeter;
                            edgeInfo.RadiusMinor = ellipse.RadiusY * dFactorToMeter;
                            edgeInfo.Center = new double[] { ellipse.Center.X * dFactorToMeter, ellipse.Center.Y * dFactorToMeter, ellipse.Center.Z * dFactorToMeter };
                            edgeInfo.Normal = new double[] { ellipse.Normal.X, ellipse.Normal.Y, ellipse.Normal.Z };
                            // AxisX is the ellipse XDirection, along which RadiusMajor lies; as a
                            // direction it is not scaled.
                            edgeInfo.AxisX = new double[] { ellipse.XDirection.X, ellipse.XDirection.Y, ellipse.XDirection.Z };

                        }

                        // Unlike member edges, curves of other types are kept here, with only
                        // their endpoints and the zero defaults filled in.
                        openingEdgeInfos.Add(edgeInfo);
                    }

                    MOpening opening = new MOpening(key, openingEdgeInfos.Count, openingEdgeInfos);
                    listOpenings.Add(opening);
                }

                AddOpening(key, listOpenings);

            }
        }

        /// <summary>
        /// Skips writing when empty; otherwise emits one node per opening, grouped by member key in
        /// ascending order, each holding its member key and curve list.
        /// </summary>
        public override void writeCmd(ref JObject root)
        {
            if (m_cmdData.Count == 0)
                return;

            JArray array = new JArray();
            foreach(List<MOpening> opens in m_cmdData.GetValueList())
            {
                foreach(MOpening open in opens)
                {
                    JObject node = new JObject();

                    node.Add("MemberKey", open.MemberKey);
                    node.Add("CurveList", WriteCurveList(open.EdgeList));

                    array.Add(node);
                }
            }

            root.Add(m_cmdName, array);
        }

        /// <summary>
        /// Every edge gets the same fields whatever its shape, so lines carry the zero-filled
        /// Center, Normal and AxisX arrays set in Convert.
        /// </summary>
        public JArray WriteCurveList(List<OpeningEdgeInfo> edgeInfos)
        {
            JArray array = new JArray();

            for (int i = 0; i < edgeInfos.Count; i++)
            {
                JObject node = new JObject();

                OpeningEdgeInfo edgeInfo = edgeInfos[i];
                node.Add("Type", edgeInfo.ShapeType.ToString());

                JArray pos = new JArray();
                pos.Add(new JArray(edgeInfo.Pos1));
                pos.Add(new JArray(edgeInfo.Pos2));
                node.Add("Pos", pos);

                node.Add("RadiusMajor", edgeInfo.RadiusMajor);
                node.Add("RadiusMinor", edgeInfo.RadiusMinor);
                node.Add("Center", new JArray(edgeInfo.Center));
                node.Add("Normal", new JArray(edgeInfo.Normal));

                node.Add("AxisX", new JArray(edgeInfo.AxisX));

                array.Add(node);
            }


            return array;
        }
    }
}
