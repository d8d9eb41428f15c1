/*
 * Builds the geometry-member command: Convert walks ExCmdRvt2DALVITIX.ListMember, classifies each
 * element by its analytical structural role through CountAndGetMemberType, names it, picks its
 * property and material keys, turns its boundary curves into EdgeInfo records scaled by the unit
 * length ratio, and stores the result through AddMember. Entries sit in a SortedList keyed by the
 * Revit element id. Each entry also gets its own sequential key, which is written back onto the
 * Member and can later be looked up by GetMemberKey; MgtCmdOpening uses that lookup to attach
 * openings. writeCmd then serialises the stored members, with their edges via WriteEdgeList, as a
 * JSON array under the command name.
 */
using DALVITIX;
using DALVITIX.DB;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Gen
{
    public class CmdGeomMember : MgtCmdBase
    {
        /// <summary>
        /// Maps the Revit element id to its MGeometryMember; SortedList keeps entries ordered by
        /// that id, not by insertion, and its Add throws on a duplicate id.
        /// </summary>
        protected SortedList m_cmdData = null;

        public CmdGeomMember(string cmdName) : base(cmdName)
        {
            m_cmdData = new SortedList();
        }

        /// <summary>
        /// Assigns the next sequential key (count plus one, so the first member gets 1) onto the
        /// given member, then stores it under the Revit id; keys are never 0, which lets
        /// GetMemberKey use 0 for not found.
        /// </summary>
        public int AddMember(int rvtKey, MGeometryMember member)
        {
            int key = m_cmdData.Count + 1;
            member.Key = key;

            m_cmdData.Add(rvtKey, member);

            return key;
        }

        /// <summary>
        /// Same numbering as the other overload, but builds the MGeometryMember from the separate
        /// values; Convert uses this one.
        /// </summary>
        public int AddMember(int rvtKey, string Name, ElementType type, GeometryMemberType memberType, int PropKey, int MatlKey, double[] LocalVectorX, double[] LocalVectorY, double[] LocalVectorZ, int ShapeDim, int EdgeCnt, List<EdgeInfo> EdgeList)
        {
            int key = m_cmdData.Count + 1;

            m_cmdData.Add(rvtKey, new MGeometryMember(key, Name, type, memberType, PropKey, MatlKey, LocalVectorX, LocalVectorY, LocalVectorZ, ShapeDim, EdgeCnt, EdgeList));

            return key;
        }


        public override void Convert(bool bMakeData)
        {
            // Clearing first restarts key numbering at 1, so repeated Convert calls do not hit
            // duplicate Revit ids in the SortedList.
            m_cmdData.Clear();

            // Per-type running counter used to build names such as WALL-1, WALL-2.
            Dictionary<string, int> member_count = new Dictionary<string, int>();

            double dFactorToMeter = ExCmdRvt2DALVITIX.UnitFactor.LengthRatio;
            // Called before the loop, ahead of the role counters that CountAndGetMemberType
            // increments for each accepted member.
            ExCmdRvt2DALVITIX.Instance.modelInfo.InitResult();

            foreach (Member member in ExCmdRvt2DALVITIX.ListMember)
            {
                string membName;
                ElementType eltype = ElementType.BEAM;
                GeometryMemberType memberType = GeometryMemberType.NONE;
                int ePropKey;
                int MatlKey;
                // Local axes default to the global X, Y and Z axes; only Z may be replaced below,
                // by a planar face normal.
                double[] refX = new double[] { 1.0, 0.0, 0.0 }; ;
                double[] refY = new double[] { 0.0, 1.0, 0.0 }; ;
                double[] refZ = new double[] { 0.0, 0.0, 1.0 }; ;
                int ShapeDim;
                int EdgeCnt;
                List<EdgeInfo> edgeInfos = new List<EdgeInfo>();

                // Members whose role is switched off in the model settings are skipped entirely:
                // they get no key, no name number and no edges.
                if (!CountAndGetMemberType(member.ae.StructuralRole, ref eltype, ref memberType))
                    continue;

                // The name prefix comes from the member type, falling back to the element type
                // when that is NONE; e.g. the first slab gives SLAB-1 and its counter moves to 2,
                // so the next slab gives SLAB-2.
                string strType = memberType.ToString();
                if (strType == "NONE")
                    strType = eltype.ToString();

                if (!member_count.ContainsKey(strType))
                    member_count[strType] = 1;

                membName = string.Format("{0}-{1}", strType, member_count[strType]++);



                // 2D members use the thickness key as their property key, other members the
                // section key.
                if (CommonFunction.Is2DMember(memberType))
                {
                    ePropKey = member.iThik;
                    // Only a planar face has a single normal; for other faces refZ stays the
                    // global Z axis. The normal is a direction, so it is not scaled.
                    if (member.amFace is Autodesk.Revit.DB.PlanarFace)
                    {
                        Autodesk.Revit.DB.PlanarFace face = member.amFace as Autodesk.Revit.DB.PlanarFace;

                        Autodesk.Revit.DB.XYZ xyz = face.FaceNormal;
                        refZ = new double[] { xyz.X, xyz.Y, xyz.Z };
                    }
                }
                else
                {
                    ePropKey = member.iSect;
                }
                MatlKey = member.iMatl;

                // writeCmd does not read this stored value; it derives its own ShapeDim from the
                // member type.
                ShapeDim = member.IsCurve ? 1 : 2;
                EdgeCnt = member.amCurves.Count;

                foreach (Autodesk.Revit.DB.Curve curve in member.amCurves)
                {
                    EdgeInfo edgeInfo;
                    edgeInfo = new EdgeInfo();

                    Autodesk.Revit.DB.XYZ pos1 = curve.GetEndPoint(0);
                    Autodesk.Revit.DB.XYZ pos2 = curve.GetEndPoint(1);

                    // Vertices is 2 for every edge type; endpoints are lengths and are scaled by
                    // the length ratio into export units.
                    edgeInfo.Vertices = 2;
                    edgeInfo.Pos1 = new double[] { pos1.X * dFactorToMeter, pos1.Y * dFactorToMeter, pos1.Z * dFactorToMeter };
                    edgeInfo.Pos2 = new double[] { pos2.X * dFactorToMeter, pos2.Y * dFactorToMeter, pos2.Z * dFactorToMeter };

                    if (curve is Autodesk.Revit.DB.Line)
                    {
                        edgeInfo.ShapeType = EdgeShapetype.LINE;
                    }
                    else if (curve is Autodesk.Revit.DB.Arc)
                    {
                        edgeInfo.ShapeType = EdgeShapetype.ARC;
                        Autodesk.Revit.DB.Arc arc = curve as Autodesk.Revit.DB.Arc;

                        // The arc centre is scaled like the endpoints, while the normal, a
                        // direction, is copied as is.
                        edgeInfo.Center = new double[] { arc.Center.X * dFactorToMeter, arc.Center.Y * dFactorToMeter, arc.Center.Z * dFactorToMeter };
                        edgeInfo.Normal = new double[] { arc.Normal.X, arc.Normal.Y, arc.Normal.Z };

                    }
                    else if (curve is Autodesk.Revit.DB.Ellipse)
                    {
                        edgeInfo.ShapeType = EdgeShapetype.ELLIPSE;
                        Autodesk.Revit.DB.Ellipse ellipse = curve as Autodesk.Revit.DB.Ellipse;

                        // Ellipse radii and centre are lengths and are scaled; XDirection becomes
                        // RefDir, the axis along which RadiusMajor lies.
                        edgeInfo.RadiusMajor = ellipse.RadiusX * dFactorToMeter;
                        edgeInfo.RadiusMinor = ellipse.RadiusY * dFactorToMeter;
                        edgeInfo.RefDir = new double[] { ellipse.XDirection.X, ellipse.XDirection.Y, ellipse.XDirection.Z };

                        edgeInfo.Center = new double[] { ellipse.Center.X * dFactorToMeter, ellipse.Center.Y * dFactorToMeter, ellipse.Center.Z * dFactorToMeter };
                        edgeInfo.Normal = new double[] { ellipse.Normal.X, ellipse.Normal.Y, ellipse.Normal.Z };

                    }
                    else if (curve is Autodesk.Revit.DB.CylindricalHelix || curve is Autodesk.Revit.DB.NurbSpline || curve is Autodesk.Revit.DB.HermiteSpline)
                    {
                        // Helix, spline and any other unhandled curve types are left out: continue
                        // moves on before an EdgeInfo is added for them.
                        continue;
                    }
                    else
                    {
                        continue;
                    }

                    edgeInfos.Add(edgeInfo);
                }

                // The Revit element id is the SortedList key; the sequential key returned is
                // stored on the Member for later lookups.
                member.MembKey = AddMember(member.ae.Id.IntegerValue, membName, eltype, memberType, ePropKey, MatlKey, refX, refY, refZ, ShapeDim, EdgeCnt, edgeInfos);


            }


        }


        /// <summary>
        /// Looks up by Revit element id and returns the sequential member key, or 0 when the id was
        /// skipped or never converted; callers treat 0 as no member.
        /// </summary>
        public int GetMemberKey(int rvtKey)
        {
            if (m_cmdData.ContainsKey(rvtKey) == false)
                return 0;

            MGeometryMember mbr = m_cmdData[rvtKey] as MGeometryMember;
            return mbr.Key;

        }

        /// <summary>
        /// Sets eltype and memberType from the analytical role and bumps the matching per-role
        /// counter; it returns false, leaving BEAM and NONE, when that role is disabled in
        /// modelInfo. A role not listed in the switch returns true with BEAM and NONE, so Convert
        /// names it BEAM-n.
        /// </summary>
        public bool CountAndGetMemberType(Autodesk.Revit.DB.Structure.AnalyticalStructuralRole role, ref ElementType eltype, ref GeometryMemberType memberType)
        {
            eltype = ElementType.BEAM;
            memberType = GeometryMemberType.NONE;

            // The ref local aliases the shared modelInfo, so the increments below are made on it
            // directly even if it is a value type.
            ref var modelInfo = ref ExCmdRvt2DALVITIX.Instance.modelInfo;

            switch (role)
            {
                case Autodesk.Revit.DB.Structure.AnalyticalStructuralRole.StructuralRoleWall:
                    if (modelInfo.bAnalWall == false)
                        return false;

                    eltype = ElementType.PLATE;
                    memberType = GeometryMemberType.WALL;
                    modelInfo.nCountAnalWall++;
                    break;
                case Autodesk.Revit.DB.Structure.AnalyticalStructuralRole.StructuralRoleFoundation:
                    if (modelInfo.bAnalFoundation == false)
                        return false;

                    eltype = ElementType.PLATE;
                    memberType = GeometryMemberType.FOOTING_MAT;
                    modelInfo.nCountAnalFoundation++;
                    break;
                case Autodesk.Revit.DB.Structure.AnalyticalStructuralRole.StructuralRoleFloor:
                    if (modelInfo.bAnalFloor == false)
                        return false;

                    eltype = ElementType.PLATE;
                    memberType = GeometryMemberType.SLAB;
                    modelInfo.nCountAnalFloor++;
                    break;
                case Autodesk.Revit.DB.Structure.AnalyticalStructuralRole.StructuralRoleColumn:
                    if (modelInfo.bAnalColumn == false)
                        return false;

                    eltype = ElementType.COLUMN;
                    memberType = GeometryMemberType.COLUMN;
                    modelInfo.nCountAnalColumn++;
                    break;
                case Autodesk.Revit.DB.Structure.AnalyticalStructuralRole.StructuralRoleBrace:
                    if (modelInfo.bAnalBrace == false)
                        return false;

                    eltype = ElementType.BRACE;
                    memberType = GeometryMemberType.BRACE;
                    modelInfo.nCountAnalBrace++;
                    break;
                case Autodesk.Revit.DB.Structure.AnalyticalStructuralRole.StructuralRoleBeam:
                    if (modelInfo.bAnalBeam == false)
                        return false;

                    eltype = ElementType.BEAM;
                    memberType = GeometryMemberType.BEAM;
                    modelInfo.nCountAnalBeam++;
                    break;
            }

            return true;
        }
        /// <summary>
        /// Writes nothing, not even an empty array, when there are no members; otherwise members
        /// come out in Revit id order, because GetValueList follows the SortedList keys.
        /// </summary>
        public override void writeCmd(ref JObject root)
        {
            if (m_cmdData.Count == 0)
                return;

            JArray array = new JArray();
            foreach (MGeometryMember mbrs in m_cmdData.GetValueList())
            {

                JObject node = new JObject();

                node.Add("Key", mbrs.Key);
                node.Add("Name", mbrs.Name);
                // UKey carries the same sequential key as Key.
                node.Add("UKey", mbrs.Key);
                node.Add("MEMBTYPE", mbrs.memberType.ToString());
                node.Add("ELEMTYPE", mbrs.type.ToString());

                node.Add("PropKey", mbrs.PropKey);
                node.Add("MatlKey", mbrs.MatlKey);

                int iSUB = 0;
                int ShapeDim = 0;

                JObject dLocalVector = new JObject();
                dLocalVector.Add("X", new JArray(mbrs.LocalVectorX));
                dLocalVector.Add("Y", new JArray(mbrs.LocalVectorY));
                dLocalVector.Add("Z", new JArray(mbrs.LocalVectorZ));


                // Line members get iSUB 0 and ShapeDim 1, plate-like members get iSUB 1 and
                // ShapeDim 2; any other type, such as NONE, keeps 0 and 0.
                switch (mbrs.memberType)
                {
                    case GeometryMemberType.BEAM:
                    case GeometryMemberType.COLUMN:
                    case GeometryMemberType.BRACE:
                        iSUB = 0;
                        ShapeDim = 1;
                        break;

                    case GeometryMemberType.FOOTING_ISO:
                    case GeometryMemberType.FOOTING_MAT:
                    case GeometryMemberType.FOOTING_STRIP:
                    case GeometryMemberType.WALL:
                    case GeometryMemberType.SLAB:
                        iSUB = 1;
                        ShapeDim = 2;
                        break;
                }

                node.Add("iSUB", iSUB);
                node.Add("dLocalVector", dLocalVector);
                node.Add("ShapeDim", ShapeDim);

                node.Add("EdgeList", WriteEdgeList(mbrs.EdgeList));


                array.Add(node);
            }

            root.Add(m_cmdName, array);

        }


        /// <summary>
        /// Serialises each edge with its type, vertex count and both endpoints; arcs add centre and
        /// normal, ellipses and circles add radii, centre, normal and RefDir, and lines add nothing
        /// more.
        /// </summary>
        public JArray WriteEdgeList(List<EdgeInfo> edgeInfos)
        {
            JArray array = new JArray();

            for(int i = 0 ;i < edgeInfos.Count; i ++)
            {
                JObject node = new JObject();

                EdgeInfo edgeInfo = edgeInfos[i];
                node.Add("ShapeType", edgeInfo.ShapeType.ToString());
                node.Add("nVertices", edgeInfo.Vertices);


                JArray pos = new JArray();
                pos.Add(new JArray(edgeInfo.Pos1));
                pos.Add(new JArray(edgeInfo.Pos2));
                node.Add("Pos", pos);

                if (edgeInfo.ShapeType == EdgeShapetype.ARC)
                {
                    node.Add("Center", new JArray(edgeInfo.Center));
                    node.Add("Normal", new JArray(edgeInfo.Normal));
                }
                else if (edgeInfo.ShapeType == EdgeShapetype.ELLIPSE || edgeInfo.ShapeType == EdgeShapetype.CIRCLE)
                {
                    node.Add("RadiusMajor", edgeInfo.RadiusMajor);
                    node.Add("RadiusMinor", edgeInfo.RadiusMinor);
                    node.Add("Center", new JArray(edgeInfo.Center));
                    node.Add("Normal", new JArray(edgeInfo.Normal));
                    node.Add("RefDir", new JArray(edgeInfo.RefDir));
                }

                array.Add(node);
            }



            return array;
        }
    }
}
