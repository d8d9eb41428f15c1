/*
 * Reads geometric-member JSON entries into MGeometryMember objects stored in a Hashtable under
 * their Key. Each entry supplies property and material keys, a local axis vector triple, a shape
 * dimension and a list of edges whose extra fields depend on the edge shape. The element and
 * member types are set from the ELEMTYPE and MEMBTYPE strings only when those strings name defined
 * enum members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using System.Windows;
using DALVITIX.DB;

namespace DALVITIX.G2R
{
    /// <summary>
    /// For comparing *GEOMETRIC-MEMBER commands
    /// </summary>
    class MgtCompareGeomMember : MgtCompareBase
    {
        /// <summary>
        /// Wraps m_UsedSectionList, which starts as an empty Hashtable; the setter swaps in a
        /// different table rather than copying entries into it.
        /// </summary>
        public Hashtable UsedSectionList
        {
            get
            {
                return this.m_UsedSectionList;
            }
            set
            {
                this.m_UsedSectionList = value;
            }
        }
        private Hashtable m_UsedSectionList = new Hashtable();

        /// <summary>
        /// Constructor
        /// </summary>
        public MgtCompareGeomMember()
        {
            m_cmdName ="*GEOMETRIC-MEMBER";
        }
        protected override bool AddToOriginalsJson(JToken token, ref Hashtable origiHashtable)
        {
            MGeometryMember gm = new MGeometryMember();

            gm.Key = JsonUtil.ParseInt(token, "Key");

            // A missing MEMBTYPE becomes "NONE", which ends up as GeometryMemberType.NONE below.
            string section_type = (token.Value<string>("MEMBTYPE") ?? "NONE" );

            string section_category = token.Value<string>("ELEMTYPE");
            gm.PropKey = JsonUtil.ParseInt(token, "PropKey");
            gm.MatlKey = JsonUtil.ParseInt(token, "MatlKey");

            // dLocalVector must be present with X, Y and Z arrays; a missing one throws and the
            // member is not added.
            JToken dLocalVector = token["dLocalVector"];
            gm.LocalVectorX = dLocalVector.Value<JArray>("X").Values<double>().ToArray();
            gm.LocalVectorY = dLocalVector.Value<JArray>("Y").Values<double>().ToArray();
            gm.LocalVectorZ = dLocalVector.Value<JArray>("Z").Values<double>().ToArray();

            gm.ShapeDim = JsonUtil.ParseInt(token, "ShapeDim");
            gm.EdgeList = new List<EdgeInfo>();

            JToken edgeList = token["EdgeList"];
            // EdgeList is required; when it is not an array, the member is stored with an empty
            // edge list.
            if (edgeList.Type == JTokenType.Array)
            {
                foreach (JToken pt in edgeList)
                {
                    EdgeInfo tmpEdge;
                    tmpEdge = new EdgeInfo();

                    // Shape names match case-insensitively; Pos must hold at least two point
                    // arrays, which are taken as the edge's start and end.
                    tmpEdge.ShapeType = (EdgeShapetype)Enum.Parse(typeof(EdgeShapetype), pt.Value<string>("ShapeType"), true);
                    tmpEdge.Pos1 = pt.Value<JArray>("Pos")[0].Values<double>().ToArray();
                    tmpEdge.Pos2 = pt.Value<JArray>("Pos")[1].Values<double>().ToArray();
                    // LINE edges keep only their end points, ARC adds a centre and a normal,
                    // ELLIPSE and CIRCLE also add both radii and a reference direction, and any
                    // other shape stores end points only.
                    if (tmpEdge.ShapeType != EdgeShapetype.LINE)
                    {
                        if (tmpEdge.ShapeType == EdgeShapetype.ARC)
                        {
                            tmpEdge.Center = pt.Value<JArray>("Center").Values<double>().ToArray();
                            tmpEdge.Normal = pt.Value<JArray>("Normal").Values<double>().ToArray();
                        }
                        else if (tmpEdge.ShapeType == EdgeShapetype.ELLIPSE || tmpEdge.ShapeType == EdgeShapetype.CIRCLE)
                        {
                            tmpEdge.RadiusMajor = JsonUtil.ParseDouble(pt, "RadiusMajor");
                            tmpEdge.RadiusMinor = JsonUtil.ParseDouble(pt, "RadiusMinor");
                            tmpEdge.Center = pt.Value<JArray>("Center").Values<double>().ToArray();
                            tmpEdge.Normal = pt.Value<JArray>("Normal").Values<double>().ToArray();
                            tmpEdge.RefDir = pt.Value<JArray>("RefDir").Values<double>().ToArray();
                        }
                    }
                    gm.EdgeList.Add(tmpEdge);
                }
            }

            // Enum.IsDefined matches names case-sensitively; an unmatched ELEMTYPE leaves gm.type
            // at its default, while an unmatched MEMBTYPE falls back to NONE.
            if (!string.IsNullOrEmpty(section_category) &&  Enum.IsDefined(typeof(ElementType),section_category))
            {
                gm.type = (ElementType)Enum.Parse(typeof(ElementType), section_category);
            }
            if (!string.IsNullOrEmpty(section_type) &&Enum.IsDefined(typeof(GeometryMemberType), section_type))
            {
                gm.memberType = (GeometryMemberType)Enum.Parse(typeof(GeometryMemberType), section_type);
                 
            }
            else
            {
                gm.memberType = GeometryMemberType.NONE;
            }

            // Hashtable.Add throws on a repeated Key, so a duplicate member number is not stored a
            // second time.
            origiHashtable.Add(gm.Key, gm);
            return true;
        }


    }
}
