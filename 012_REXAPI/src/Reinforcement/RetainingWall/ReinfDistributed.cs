using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.RetainingWall
{
    public class ReinfDistributed
{
    private Rebar m_WallLeftBar;
    private Rebar m_WallRightBar;
    private Rebar m_FootBar;
    private Rebar m_KeyBar;
    private Rebar m_DistanceBar;
    private Rebar m_ShelfBar;
    private double m_WallLeftBarSpacing;
    private double m_WallRightBarSpacing;
    private double m_FootBarSpacing;
    private double m_KeyBarSpacing;
    private double m_DistanceBarSpacing;
    private double m_ShelfBarSpacing;

    /// <summary>
    /// The ReinfDistributed
    /// </summary>
    public ReinfDistributed()
    {
      Clear();
    }

    /// <summary>
    /// Reset the data
    /// </summary>
    public void Clear()
    {
      m_WallLeftBar = null;
      m_WallRightBar = null;
      m_FootBar = null;
      m_KeyBar = null;
      m_DistanceBar = null;
      m_ShelfBar = null;
      m_WallLeftBarSpacing = 0.0;
      m_WallRightBarSpacing = 0.0;
      m_FootBarSpacing = 0.0;
      m_KeyBarSpacing = 0.0;
      m_DistanceBarSpacing = 0.0;
      m_ShelfBarSpacing = 0.0;
    }

    /// <summary>
    /// Defines the type and spacing of the
    /// left vertical wall reinforcement
    /// </summary>
    public Rebar BarWallLeft
    {
      get
      {
        return m_WallLeftBar;
      }
      set
      {
        m_WallLeftBar = value;
      }
    }

    /// <summary>
    /// Defines the type and spacing of the
    /// right vertical wall reinforcement
    /// </summary>
    public Rebar BarWallRight
    {
      get
      {
        return m_WallRightBar;
      }
      set
      {
        m_WallRightBar = value;
      }
    }

    /// <summary>
    /// Defines the type and spacing of the
    /// foundation reinforcement
    /// </summary>
    public Rebar BarFoot
    {
      get
      {
        return m_FootBar;
      }
      set
      {
        m_FootBar = value;
      }
    }

    /// <summary>
    /// Defines the type and spacing of the
    /// distance reinforcement
    /// </summary>
    public Rebar BarDistance
    {
      get
      {
        return m_DistanceBar;
      }
      set
      {
        m_DistanceBar = value;
      }
    }

    /// <summary>
    /// Defines the type and spacing of the
    /// key reinforcement
    /// </summary>
    public Rebar BarKey
    {
      get
      {
        return m_KeyBar;
      }
      set
      {
        m_KeyBar = value;
      }
    }

    /// <summary>
    /// Defines the type and spacing of the
    /// back vertical reinforcement
    /// </summary>
    public Rebar BarShelf
    {
      get
      {
        return m_ShelfBar;
      }
      set
      {
        m_ShelfBar = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the
    /// left vertical wall reinforcement
    /// </summary>
    public double SpacingBarWallLeft
    {
      get
      {
        return m_WallLeftBarSpacing;
      }
      set
      {
        m_WallLeftBarSpacing = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the
    /// right vertical wall reinforcement
    /// </summary>
    public double SpacingBarWallRight
    {
      get
      {
        return m_WallRightBarSpacing;
      }
      set
      {
        m_WallRightBarSpacing = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the
    /// foundation reinforcement
    /// </summary>
    public double SpacingFootBar
    {
      get
      {
        return m_FootBarSpacing;
      }
      set
      {
        m_FootBarSpacing = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the
    /// key reinforcement
    /// </summary>
    public double SpacingKeyBar
    {
      get
      {
        return m_KeyBarSpacing;
      }
      set
      {
        m_KeyBarSpacing = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the
    /// distance reinforcement
    /// </summary>
    public double SpacingDistanceBar
    {
      get
      {
        return m_DistanceBarSpacing;
      }
      set
      {
        m_DistanceBarSpacing = value;
      }
    }

    /// <summary>
    /// Defines the spacing of the
    /// back vertical reinforcement
    /// </summary>
    public double SpacingShelfBar
    {
      get
      {
        return m_ShelfBarSpacing;
      }
      set
      {
        m_ShelfBarSpacing = value;
      }
    }
  }
}
