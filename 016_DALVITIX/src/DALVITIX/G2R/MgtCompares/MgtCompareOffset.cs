/*
 * Reads the OFFSET section of a JSON model file into Originals, one MOffset per geometric member,
 * keyed by the member key. Beams, columns and braces have Type "SECTOFFSET" with a cardinal point,
 * a centre location, a cross offset {X, Y} and an angle in degrees; plates have Type "PLATEOFFSET"
 * with a cardinal point (T, C or B) and AddOffYZ. Lengths stay in the file's length unit.
 */
using System;
using System.Collections;
using Newtonsoft.Json.Linq;
using DALVITIX.DB;

namespace DALVITIX.G2R.MgtCompares
{
    internal class MgtCompareOffset : MgtCompareBase
    {
        public MgtCompareOffset()
        {
            m_cmdName = "*OFFSET";
        }

        protected override bool AddToOriginalsJson(JToken token, ref Hashtable origiHashtable)
        {
            MOffset offset = new MOffset();
            offset.Key = token.Value<int>("Key");
            offset.MemberKey = token.Value<int>("MemberKey");
            offset.Type = token.Value<string>("Type") ?? offset.Type;

            string cardinalPt = token.Value<string>("CardinalPt");
            if (!string.IsNullOrEmpty(cardinalPt))
            {
                offset.CardinalPt = (SECTOFFSET_CARDINALPOINT)Enum.Parse(typeof(SECTOFFSET_CARDINALPOINT), cardinalPt, true);
            }

            if (offset.Type == "SECTOFFSET")
            {
                string locateCenter = token.Value<string>("LocateCenter");
                if (!string.IsNullOrEmpty(locateCenter))
                {
                    offset.LocateCenter = (SECTOFFSET_LOCATECENTER)Enum.Parse(typeof(SECTOFFSET_LOCATECENTER), locateCenter, true);
                }

                JToken crossOff = token["CrossOff"];
                if (crossOff != null && crossOff.Type == JTokenType.Object)
                {
                    offset.CrossOffX = crossOff.Value<double>("X");
                    offset.CrossOffY = crossOff.Value<double>("Y");
                }
                offset.Angle = token.Value<double>("Angle");
            }
            else
            {
                offset.AddOffYZ = token.Value<double>("AddOffYZ");
            }

            // One offset per member; a later entry for the same member replaces the earlier one.
            origiHashtable[offset.MemberKey] = offset;
            return true;
        }
    }
}
