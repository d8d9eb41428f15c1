/*
 * Finds the document's units for force and length by creating a throwaway point load and level
 * inside a sub-transaction, reading the unit type of their force and elevation parameters, and
 * then rolling everything back. Index 0 of the result holds a short force label and index 1 a
 * short length label; either stays empty when nothing matches. A SubTransaction needs an enclosing
 * open transaction.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using System;
using System.Windows.Forms;

namespace Rvt.Query
{
    static class Unit
    {
        public static string[] getDefaultUnit(UIDocument doc)
        {
            string[] result = new string[2] { "", "" };
            SubTransaction t = new SubTransaction(doc.Document);
            t.Start();

            ForgeTypeId dut_ForPointLoad = new ForgeTypeId();
            ForgeTypeId dut_ForPlaceHolderBeam = new ForgeTypeId();

            try
            {
                XYZ point = new XYZ(0, 0, 0);
                XYZ direction = new XYZ(0, 0, 0);
                XYZ direction2 = new XYZ(0, 0, 1);

                // create the point load
                PointLoad pl = PointLoad.Create(doc.Document, point, direction, direction2, null, null);
                if (null != pl)
                {
                    dut_ForPointLoad = pl.get_Parameter(BuiltInParameter.FORCE_UNIT).GetUnitTypeId();
                }

                result[0] = result[0].ToLower();
                if (dut_ForPointLoad == UnitTypeId.Kips || dut_ForPointLoad == UnitTypeId.InverseKips)
                    result[0] = "kips";
                else if (dut_ForPointLoad == UnitTypeId.Newtons)
                    result[0] = "n";
                else if (dut_ForPointLoad == UnitTypeId.InverseKilonewtons || dut_ForPointLoad == UnitTypeId.Kilonewtons)
                    result[0] = "kn";
                else if (dut_ForPointLoad == UnitTypeId.KilogramsForce)
                    result[0] = "kgf";
                else if (dut_ForPointLoad == UnitTypeId.TonnesForce)
                    result[0] = "tonf";
                else if (dut_ForPointLoad == UnitTypeId.PoundsForce)
                    result[0] = "lbf";

                Level l = Level.Create(doc.Document, 10);
                if (null != l)
                {
                    dut_ForPlaceHolderBeam = l.get_Parameter(BuiltInParameter.LEVEL_ELEV).GetUnitTypeId();
                    result[1] = dut_ForPlaceHolderBeam.TypeId.ToString();
                }

                result[1] = result[1].ToLower();

                // Order matters here: "centimeter" and "millimeter" both contain "meter", so they
                // are checked first, and a millimeters id becomes "mm" rather than "m".
                if (result[1].Contains("feet")) { result[1] = "ft"; }
                else if (result[1].Contains("inch")) { result[1] = "in"; }
                else if (result[1].Contains("centimeter")) { result[1] = "cm"; }
                else if (result[1].Contains("millimeter")) { result[1] = "mm"; }
                else if (result[1].Contains("meter")) { result[1] = "m"; }
                else { result[1] = ""; }

                t.RollBack();
            }
            catch (Exception e)
            {
                // On failure the temporary elements are rolled back and the message is shown; any
                // labels set before the failure are still returned.
                t.RollBack();
                MessageBox.Show(e.Message);
            }

            return result;
        }
    }
}
