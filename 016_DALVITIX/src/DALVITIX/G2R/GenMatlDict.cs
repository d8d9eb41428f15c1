/*
 * Turns one JSON material entry into a Gen.Material and stores it in this dictionary under its
 * iMAT number. The TYPE string picks the material category, and DATATYPE picks which property
 * group is read: database names, isotropic constants, or orthotropic constants. When
 * MgtCompareBase.UnitChanged is set, the stress, weight and orthotropic values are rescaled from
 * the RmgUnit length and force units to the MgtUnit ones before the entry is added.
 */
using System;
using System.Linq;
using Gen;

using Newtonsoft.Json.Linq;
namespace DALVITIX.G2R
{
    /// <summary>
    /// Material values from gen analysis file
    /// </summary>
    class GenMatlDict : JsonDictBase<Gen.Material>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public GenMatlDict()
        {
            // Key that ReadRevisedJsonCmd looks up in the JSON object to find the material
            // entries.
            m_cmdName = "MATERIAL";
        }
    
        /// <summary>
        /// Read Matl from json token
        /// </summary>
        /// <param name="token"></param>
        /// <returns></returns>
        public override bool AddData(JToken token)
        {
            // Fields that the chosen DATATYPE branch does not read keep whatever defaults
            // Gen.Material gives them, and the unit scaling below is applied to them as well.
            Gen.Material tmpMat = new Gen.Material();

            tmpMat.iMAT = JsonUtil.ParseInt(token, "iMAT", ExCmdNgen2Rvt.Culture);
            // CONC is preset, but the switch reassigns the type for every accepted TYPE and throws
            // on any other string, including a missing one. That rejects the whole entry, and
            // ReadRevisedJsonCmd logs the exception and continues.
            tmpMat.type = Gen.MaterialType.CONC;
            switch(token.Value<string>("TYPE"))
            {
                case "CONC":
                    tmpMat.type = Gen.MaterialType.CONC;
                break;
                  case "SRC":
                    tmpMat.type = Gen.MaterialType.SRC;
                break;
                  case "STEEL":
                    tmpMat.type = Gen.MaterialType.STEEL;
                break;
                  case "USER":
                    tmpMat.type = Gen.MaterialType.USER;
                break;
                default:
                throw new Exception("MatrialType "+token.Value<string>("TYPE")+ " does not exist" );
                
            }
            tmpMat.mName = token.Value<string>("MNAME");
            tmpMat.spHeat = JsonUtil.ParseDouble(token, "SPHEAT", ExCmdNgen2Rvt.Culture);
            tmpMat.heatCo = JsonUtil.ParseDouble(token, "HEATCO", ExCmdNgen2Rvt.Culture);
            tmpMat.Plast = token.Value<string>("PLAST");

            // char.Parse needs a string of exactly one character, so a missing or longer TUNIT
            // value throws and the entry is skipped.
            tmpMat.tUnit = char.Parse(token.Value<string>("TUNIT")); //C or F
            tmpMat.bMass = token.Value<bool>("bMASS");              // Consider for weight calculation?

            tmpMat.dataOption = JsonUtil.ParseInt(token, "DATATYPE", ExCmdNgen2Rvt.Culture);   // Type of material

            // DATATYPE 1 reads database names, 2 reads isotropic constants, and any other value
            // falls to the orthotropic branch.
            if (tmpMat.dataOption == 1)     // if in database
            {
                tmpMat.DB = token.Value<string>("STANDARD");
                tmpMat.name = token.Value<string>("CODE/PRODUCT");
                tmpMat.mName = token.Value<string>("DB");
            }
            else if (tmpMat.dataOption == 2)
            {
                tmpMat.elast = JsonUtil.ParseDouble(token, "ELAST", ExCmdNgen2Rvt.Culture);
                tmpMat.poisn= JsonUtil.ParseDouble(token, "POISN", ExCmdNgen2Rvt.Culture);
                tmpMat.thermal = JsonUtil.ParseDouble(token, "THERMAL", ExCmdNgen2Rvt.Culture);
                tmpMat.den = JsonUtil.ParseDouble(token, "DEN", ExCmdNgen2Rvt.Culture);
                tmpMat.mass = JsonUtil.ParseDouble(token, "MASS", ExCmdNgen2Rvt.Culture);
            }
            else    // Orthotropic
            {
                tmpMat.Ex = JsonUtil.ParseDouble(token, "Ex", ExCmdNgen2Rvt.Culture);
                tmpMat.Ey = JsonUtil.ParseDouble(token, "Ey", ExCmdNgen2Rvt.Culture);
                tmpMat.Ez = JsonUtil.ParseDouble(token, "Ez", ExCmdNgen2Rvt.Culture);
                tmpMat.Tx = JsonUtil.ParseDouble(token, "Tx", ExCmdNgen2Rvt.Culture);
                tmpMat.Ty = JsonUtil.ParseDouble(token, "Ty", ExCmdNgen2Rvt.Culture);
                tmpMat.Tz = JsonUtil.ParseDouble(token, "Tz", ExCmdNgen2Rvt.Culture);
                tmpMat.Sxy = JsonUtil.ParseDouble(token, "Sxy", ExCmdNgen2Rvt.Culture);
                tmpMat.Sxz = JsonUtil.ParseDouble(token, "Sxz", ExCmdNgen2Rvt.Culture);
                tmpMat.Syz = JsonUtil.ParseDouble(token, "Syz", ExCmdNgen2Rvt.Culture);
                tmpMat.Pxy = JsonUtil.ParseDouble(token, "Pxy", ExCmdNgen2Rvt.Culture);
                tmpMat.Pxz = JsonUtil.ParseDouble(token, "Pxz", ExCmdNgen2Rvt.Culture);
                tmpMat.Pyz = JsonUtil.ParseDouble(token, "Pyz", ExCmdNgen2Rvt.Culture);
                tmpMat.den = JsonUtil.ParseDouble(token, "DEN", ExCmdNgen2Rvt.Culture);
                tmpMat.mass = JsonUtil.ParseDouble(token, "MASS", ExCmdNgen2Rvt.Culture);
            }
            
            // Each ratio divides the source unit factor by the target one; for example, a source
            // StressRatio of 4 and a target of 2 give a dStressRatio of 2, so an elasticity of 10
            // becomes 20.
            if(MgtCompareBase.UnitChanged)
            {
                // for unit change 
                UnitConvFactors cvfrom = new UnitConvFactors(MgtCompareBase.RmgUnit.LengthUnit, MgtCompareBase.RmgUnit.ForceUnit);
                UnitConvFactors cvto = new UnitConvFactors(MgtCompareBase.MgtUnit.LengthUnit, MgtCompareBase.MgtUnit.ForceUnit);

                double dStressRatio = cvfrom.StressRatio / cvto.StressRatio;
                double dWeightRatio = cvfrom.UnitWeightRatio / cvto.UnitWeightRatio;

                double dLoadRatio = cvfrom.AreaLoadRatio / cvto.AreaLoadRatio;
                tmpMat.elast = tmpMat.elast* dStressRatio;
                tmpMat.den = tmpMat.den * dWeightRatio;

                // The orthotropic moduli and shear values are scaled by the area-load ratio rather
                // than the stress ratio, while Tx to Tz, Pxy to Pyz and mass are left unscaled.
                tmpMat.Ex = tmpMat.Ex * dLoadRatio;
                tmpMat.Ey = tmpMat.Ey * dLoadRatio;
                tmpMat.Ez = tmpMat.Ez * dLoadRatio;

                tmpMat.Sxy = tmpMat.Sxy* dLoadRatio;
                tmpMat.Sxz = tmpMat.Sxz * dLoadRatio;
                tmpMat.Syz = tmpMat.Syz * dLoadRatio;

               
                tmpMat.fu = tmpMat.fu * dStressRatio;
                tmpMat.fy = tmpMat.fy * dStressRatio;
                tmpMat.fc = tmpMat.fc * dStressRatio;
            }
          
            // Dictionary.Add throws on a repeated iMAT, so a duplicate material number leaves the
            // first entry in place and the later one is only logged by ReadRevisedJsonCmd.
            this.Add(tmpMat.iMAT, tmpMat);
            
            return true;
        }
    }
}
