/*
 * Reads the OPENING section of a JSON model file. Each entry is one opening of a plate member:
 * {"MemberKey", "CurveList": [{"Type", "Pos": [[x,y,z],[x,y,z]], "RadiusMajor", "RadiusMinor",
 * "Center", "Normal", "AxisX"}]}. Originals maps the member key to the List<MOpening> of that
 * member, and openingCnt counts the openings read. Lengths stay in the file's length unit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using DALVITIX.DB;

namespace DALVITIX.G2R.MgtCompares
{
    internal class MgtCompareOpening : MgtCompareBase
    {
        internal int openingCnt = 0;

        public MgtCompareOpening()
        {
            m_cmdName = "*OPENING";
        }

        protected override bool AddToOriginalsJson(JToken token, ref Hashtable origiHashtable)
        {
            int memberKey = token.Value<int>("MemberKey");

            List<OpeningEdgeInfo> edgeList = new List<OpeningEdgeInfo>();
            JToken curveList = token["CurveList"];
            if (curveList != null && curveList.Type == JTokenType.Array)
            {
                foreach (JToken curve in curveList)
                {
                    OpeningEdgeInfo edge = new OpeningEdgeInfo();
                    edge.ShapeType = (EdgeShapetype)Enum.Parse(typeof(EdgeShapetype), curve.Value<string>("Type"), true);

                    JArray pos = curve.Value<JArray>("Pos");
                    edge.Pos1 = pos[0].Values<double>().ToArray();
                    edge.Pos2 = pos[1].Values<double>().ToArray();

                    edge.RadiusMajor = curve.Value<double>("RadiusMajor");
                    edge.RadiusMinor = curve.Value<double>("RadiusMinor");
                    edge.Center = ReadVector(curve, "Center");
                    edge.Normal = ReadVector(curve, "Normal");
                    edge.AxisX = ReadVector(curve, "AxisX");

                    edgeList.Add(edge);
                }
            }

            List<MOpening> openings = origiHashtable[memberKey] as List<MOpening>;
            if (openings == null)
            {
                openings = new List<MOpening>();
                origiHashtable.Add(memberKey, openings);
            }
            openings.Add(new MOpening(memberKey, edgeList.Count, edgeList));
            openingCnt++;

            return true;
        }

        // A missing vector reads as (0, 0, 0), as the export fills one it has no value for.
        private static double[] ReadVector(JToken token, string key)
        {
            JArray values = token.Value<JArray>(key);
            return values == null ? new double[3] : values.Values<double>().ToArray();
        }
    }
}
