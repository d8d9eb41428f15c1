using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.RetainingWall
{
    public class ReinfShelf
    {
    private ShelfReinforcementType m_RnfType;
    private Rebar m_Bar;
    private double m_Spacing;

    /// <summary>
    /// The ReinfShelf
    /// </summary>
    public ReinfShelf()
    {
      Clear();
    }

    /// <summary>
    /// Reset the data
    /// </summary>
    public void Clear()
    {
      m_RnfType = ShelfReinforcementType.Straight;
      m_Bar = null;
      m_Spacing = 0.0;
    }

    /// <summary>
    /// Defines the shape of the shelf reinforcement
    /// </summary>
    public ShelfReinforcementType ReinforcementType
    {
      get
      {
        return m_RnfType;
      }
      set
      {
        m_RnfType = value;
      }
    }

    /// <summary>
    /// Defines the steel and diameter of the shelf reinforcement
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
    /// Defines the spacing of the back vertical reinforcement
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
