/*
 * Formats and parses values through the Revit document's unit settings for Unit; Format converts
 * from the display units to internal units before formatting, and Validate parses text back into
 * display units, mirroring it.
 */
using Autodesk.Revit.DB;
using REX.Controls;

namespace REX.Common
{
 internal class RevitUnitBody : UnitBody
 {
  public UnitType Unit { get; set; }
  public Document RevitDocument { get; set; }

  public override string Format(double val)
  {
   DisplayUnitType dut = RevitDocument.GetUnits().GetFormatOptions(Unit).DisplayUnits;
   double pval = UnitUtils.ConvertToInternalUnits(val, dut);
   // Fractional-inch display divides by 12 here; Validate multiplies by 12 to undo it.
   if (dut == DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES)
   {
    pval = pval / 12;
   }
   return UnitFormatUtils.Format(RevitDocument.GetUnits(), Unit, pval, false, false);
  }

  public override string Format(double val, bool unit)
  {
   return this.Format(val);
  }

  public override double Validate(string str, bool checkRange)
  {
   // Blank text goes to the base validation instead of Revit parsing.
   if (str.Trim().Length == 0)
    return base.Validate(str, checkRange);
   double val;
   if (UnitFormatUtils.TryParse(RevitDocument.GetUnits(), Unit, str, out val))
   {
    DisplayUnitType dut = RevitDocument.GetUnits().GetFormatOptions(Unit).DisplayUnits;
    double mmVal = UnitUtils.ConvertFromInternalUnits(val, dut);
    if (dut == DisplayUnitType.DUT_FEET_FRACTIONAL_INCHES)
    {
     mmVal = mmVal * 12;
    }
    if (checkRange)
     this.CheckRange(mmVal);
    return mmVal;
   }
   else
   {
    // Unparsable text throws a plain exception.
    throw new System.Exception("not validated");
   }
  }

  public override double Round(double val)
  {
   return val;
  }
 }
}
