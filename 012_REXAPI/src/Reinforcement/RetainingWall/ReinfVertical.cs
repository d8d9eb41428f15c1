using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.RetainingWall
{
    public class ReinfVertical
{
    private VerticalReinforcementType m_RnfType;
    private Cover m_Cover;
    private Rebar m_Bar1;
    private Rebar m_Bar2;
    private Rebar m_Bar3;
    private double m_BarSpacing1;
    private double m_BarAnchorage1;
    private double m_BarDim1;
    private bool m_DistBar;
    private double m_DistBarAnchorage;
    private double m_BarSpacing2;
    private double m_BarAnchorage2;
    private double m_BarDim2;
    private double m_BarSpacing3;
    private double m_BarAnchorage3;
    private double m_BarDim3;

    /// <summary>
    /// The ReinfVertical
    /// </summary>
    public ReinfVertical()
    {
      Clear();
    }

    /// <summary>
    /// Reset the data
    /// </summary>
    public void Clear()
    {
      m_RnfType = VerticalReinforcementType.ReinfType1;
      m_Cover = null;
      m_Bar1 = null;
      m_Bar2 = null;
      m_Bar3 = null;
      m_BarSpacing1 = 0.0;
      m_BarAnchorage1 = 0.0;
      m_BarDim1 = 0.0;
      m_DistBar = false;
      m_DistBarAnchorage = 0.0;
      m_BarSpacing2 = 0.0;
      m_BarAnchorage2 = 0.0;
      m_BarDim2 = 0.0;
      m_BarSpacing3 = 0.0;
      m_BarAnchorage3 = 0.0;
      m_BarDim3 = 0.0;
    }

    /// <summary>
    /// Defines the shape of the vertical reinforcement
    /// </summary>
    public VerticalReinforcementType ReinforcementType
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
    /// Defines the cover of the vertical reinforcement
    /// of the front side of the wall
    /// </summary>
    public Cover Cover
    {
      get
      {
        return m_Cover;
      }
      set
      {
        m_Cover = value;
      }
    }

    /// <summary>
    /// Defines the type of the bar 1
    /// </summary>
    public Rebar Bar1
    {
      get
      {
        return m_Bar1;
      }
      set
      {
        m_Bar1 = value;
      }
    }

    /// <summary>
    /// Defines the type of the bar 2
    /// </summary>
    public Rebar Bar2
    {
      get
      {
        return m_Bar2;
      }
      set
      {
        m_Bar2 = value;
      }
    }

    /// <summary>
    /// Defines the type of the bar 3
    /// </summary>
    public Rebar Bar3
    {
      get
      {
        return m_Bar3;
      }
      set
      {
        m_Bar3 = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the bar 1
    /// </summary>
    public double SpacingBar1
    {
      get
      {
        return m_BarSpacing1;
      }
      set
      {
        m_BarSpacing1 = value;
      }
    }

    /// <summary>
    /// Defines the anchorage of the bar 1 in centimeters
    /// </summary>
    public double AnchorageLengthBar1
    {
      get
      {
        return m_BarAnchorage1;
      }
      set
      {
        m_BarAnchorage1 = value;
      }
    }

    /// <summary>
    /// Defines the dimension of the bar 1 in centimeters
    /// </summary>
    public double DimensionBar1
    {
      get
      {
        return m_BarDim1;
      }
      set
      {
        m_BarDim1 = value;
      }
    }

    /// <summary>
    /// Defines if wall 4.2.37 has vertical discontinuity on the edges
    /// </summary>
    public bool CheckedDistanceBar
    {
      get
      {
        return m_DistBar;
      }
      set
      {
        m_DistBar = value;
      }
    }

    /// <summary>
    /// Defines the anchorage between wall and foundation, in centimeters
    /// </summary>
    public double DistanceBarAnchorage
    {
      get
      {
        return m_DistBarAnchorage;
      }
      set
    {
        m_DistBarAnchorage = value;
        }
    }

    /// <summary>
    /// Defines the spacing of the bar 2
    /// </summary>
    public double SpacingBar2
    {
      get
      {
        return m_BarSpacing2;
      }
      set
      {
        m_BarSpacing2 = value;
      }
    }

    /// <summary>
    /// Defines the anchorage of the bar 2 in centimeters
    /// </summary>
    public double AnchorageLengthBar2
    {
      get
      {
        return m_BarAnchorage2;
      }
      set
      {
        m_BarAnchorage2 = value;
      }
    }

    /// <summary>
    /// Defines the dimension of the barlegth 2
    /// </summary>
    public double DimensionBar2
    {
      get
      {
        return m_BarDim2;
      }
      set
      {
        m_BarDim2 = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the bar 3
    /// </summary>
    public double SpacingBar3
    {
      get
      {
        return m_BarSpacing3;
      }
      set
      {
        m_BarSpacing3 = value;
      }
    }

    /// <summary>
    /// Defines the anchorage of the bar 3 in centimeters
    /// </summary>
    public double AnchorageLengthBar3
    {
      get
      {
        return m_BarAnchorage3;
      }
      set
      {
        m_BarAnchorage3 = value;
      }
    }

    /// <summary>
    /// Defines the dimension of the bar 3
    /// </summary>
    public double DimensionBar3
    {
      get
      {
        return m_BarDim3;
      }
      set
      {
        m_BarDim3 = value;
      }
    }
  }
}
