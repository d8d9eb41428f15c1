/*
 * Builds Gen.Thickness records from JSON entries keyed by iTHK and accepts only the VALUE type.
 * The inner and outer thicknesses are divided by MgtCompareBase.UnitFactor.LengthRatio before they
 * are stored.
 */
using System;
using Newtonsoft.Json.Linq;

namespace DALVITIX.G2R
{
    /// <summary>
    /// Read *THICKNESS in JSON file 
    /// </summary>
    class GenThickDict : JsonDictBase<Gen.Thickness>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GenThickDict()
        {
            this.m_cmdName = "THICKNESS";
        }
        
        /// <summary>
        /// Add data to *THICK dict
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool AddThickness(string row)
        {
            // Parses a comma-separated row laid out as id, type, same-flag, inner and outer
            // thickness. A row with fewer than five fields throws IndexOutOfRangeException, and
            // unlike AddData the thicknesses are not rescaled by LengthRatio.
            string separators = ",";
            string[] values = row.Split(separators.ToCharArray());

            // Type = only for value type
            string strTemp = values[1].ToString().Trim();
            if (strTemp != "VALUE")
            {
                throw new Exception("Wall is not VALUE type");
            }

            // ID Number 
            int iTHK = int.Parse(values[0].ToString().Trim(), ExCmdNgen2Rvt.Culture);
            // Only the exact text YES sets bSame; anything else, including lowercase yes, gives
            // false.
            bool bSame = (values[2].ToString().Trim()== "YES") ? true : false;
            double thk_in = double.Parse(values[3].ToString(), ExCmdNgen2Rvt.Culture);
            double thk_out = double.Parse(values[4].ToString(), ExCmdNgen2Rvt.Culture);
            Gen.Thickness thickness = new Gen.Thickness(iTHK, strTemp, bSame, thk_in, thk_out);
            this.Add(iTHK, thickness);
            return true;
        }

        /// <summary>
        /// Add new value to dictionary
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public override bool AddData(JToken token)
        {
            string strTemp = token.Value<string>("TYPE");

             // Non-VALUE entries throw, and ReadRevisedJsonCmd logs the exception before
             // continuing.
             if (strTemp != "VALUE")
            {
                throw new Exception("Wall is not VALUE type");
            }

            // ID Number 
            int iTHK = int.Parse(token.Value<string>("iTHK"), ExCmdNgen2Rvt.Culture);
            bool bSame = token.Value<string>("bSAME")== "YES";
            // For example, a THIK-IN of "200" with a LengthRatio of 1000 is stored as 0.2; a
            // missing THIK-IN or THIK-OUT makes double.Parse throw.
            double thk_in = double.Parse(token.Value<string>("THIK-IN"), ExCmdNgen2Rvt.Culture)/MgtCompareBase.UnitFactor.LengthRatio;
            double thk_out = double.Parse(token.Value<string>("THIK-OUT"), ExCmdNgen2Rvt.Culture)/MgtCompareBase.UnitFactor.LengthRatio;

            Gen.Thickness thickness = new Gen.Thickness(iTHK, strTemp, bSame, thk_in, thk_out);

            this.Add(iTHK, thickness);
            return true;
        }
    }
}
