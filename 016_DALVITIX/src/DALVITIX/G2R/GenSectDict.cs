/*
 * Converts one JSON section entry into a Gen.Section keyed by its iSEC number. Every entry gets
 * its id, type, name, flags and shape. Only the DBUSER and VALUE types also read database names
 * and the ten dimensions D1 to D10, each divided by MgtCompareBase.UnitFactor.LengthRatio to reach
 * the target length unit.
 */
using System;
using System.Collections.Generic;

using Gen;
using Newtonsoft.Json.Linq;

namespace DALVITIX.G2R
{
    /// <summary>
    /// Class for gen SECT data
    /// </summary>
    class GenSectDict : JsonDictBase<Gen.Section>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GenSectDict()
        {
            this.m_cmdName = "SECTION";
        }
        
        /// <summary>
        /// Add data to SECT Dictionary
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public override bool AddData(JToken token)
        {
            Gen.Section section = new Gen.Section();
            // iSEC and TYPE are required: int.Parse throws on a missing or non-integer id, and
            // Enum.Parse is case-sensitive here and throws when TYPE names no SectionType member,
            // so such entries are not added.
            section.iSEC = int.Parse(token.Value<string>("iSEC"),ExCmdNgen2Rvt.Culture);
            section.type = (SectionType)Enum.Parse(typeof(SectionType), token.Value<string>("TYPE"));
            section.sName = token.Value<string>("SNAME");
            // offset is always blanked rather than read from the JSON.
            section.offset = string.Empty;
            section.bSD = token.Value<bool>("bSD");
            section.bWE = token.Value<bool>("bWE");
            section.shape = token.Value<string>("SHAPE");

            // Type of section value 
            if(section.type== SectionType.DBUSER|| section.type==Gen.SectionType.VALUE)
            {
                int tmp = int.Parse(token.Value<string>("DATATYPE")??"0");
                section.DB = token.Value<string>("CODENAME") ?? string.Empty;
                section.name = token.Value<string>("SECTNAME") ?? string.Empty;
                // Missing dimensions default to "0" and so become 0; with a LengthRatio of 1000, a
                // D1 of "300" is stored as 0.3.
                section.D1 = double.Parse(token.Value<string>("D1") ?? "0", ExCmdNgen2Rvt.Culture)/MgtCompareBase.UnitFactor.LengthRatio;
                section.D2 = double.Parse(token.Value<string>("D2") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D3 = double.Parse(token.Value<string>("D3") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D4 = double.Parse(token.Value<string>("D4") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D5 = double.Parse(token.Value<string>("D5") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D6 = double.Parse(token.Value<string>("D6") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D7 = double.Parse(token.Value<string>("D7") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D8 = double.Parse(token.Value<string>("D8") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D9 = double.Parse(token.Value<string>("D9") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
                section.D10= double.Parse(token.Value<string>("D10") ?? "0", ExCmdNgen2Rvt.Culture) / MgtCompareBase.UnitFactor.LengthRatio;
            }
            // A repeated iSEC makes Dictionary.Add throw, so only the first section with that
            // number is kept.
            this.Add(section.iSEC, section);
            return true;
        }
    }
}
