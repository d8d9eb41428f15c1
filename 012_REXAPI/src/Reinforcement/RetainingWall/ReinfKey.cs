using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.RetainingWall
{
    public class ReinfKey
    {
    private Rebar m_Bar;
    private double m_Spacing;

    /// <summary>
    /// The ReinfKey
    /// </summary>
    public ReinfKey()
    {
      Clear();
    }

    /// <summary>
    /// Reset the data
    /// </summary>
    public void Clear()
    {
      m_Bar = null;
      m_Spacing = 0.0;
    }

    /// <summary>
    /// Defines the steel and diameter of the key reinforcement
    /// </summary>
    public Rebar Bar
    {
      get
      {
        return m_Bar;
      }
      set
      {
        m_Bar = value;
      }
    }

    /// <summary>
    /// Defines the spacing between the arms of the key reinforcement
    /// </summary>
    public double Spacing
    {
      get
      {
        return m_Spacing;
      }
      set
      {
        m_Spacing = value;
      }
    }
  }
}
