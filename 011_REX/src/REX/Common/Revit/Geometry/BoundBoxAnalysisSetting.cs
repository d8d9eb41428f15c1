/*
 * Holds six tolerance values, one per box side, filled from separate values, from one shared
 * value, or from REXGeometry.EpsilonLength.
 */
using REX.Common.Geometry;

namespace REX.Common.Revit.Geometry
{
  public class BoundBoxAnalysisSetting
  {
    public double BottomEpsilon { get; set; }

    public double TopEpsilon { get; set; }

    public double LeftEpsilon { get; set; }

    public double RightEpsilon { get; set; }

    public double FrontEpsilon { get; set; }

    public double BackEpsilon { get; set; }

    /// <summary>
    /// Chains through the single-value constructor, so every side starts at
    /// REXGeometry.EpsilonLength.
    /// </summary>
    public BoundBoxAnalysisSetting() : this(REXGeometry.EpsilonLength)
    {
    }


    /// <summary>
    /// Copies one value to all six sides.
    /// </summary>
    public BoundBoxAnalysisSetting(double eps) : this(eps, eps, eps, eps, eps, eps)
    {
    }


    public BoundBoxAnalysisSetting(double bottom, double top, double left, double right, double front, double back)
    {
      BottomEpsilon = bottom;
      TopEpsilon = top;
      LeftEpsilon = left;
      RightEpsilon = right;
      FrontEpsilon = front;
      BackEpsilon = back;
    }
  }
}
