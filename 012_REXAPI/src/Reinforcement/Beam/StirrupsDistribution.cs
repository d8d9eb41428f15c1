/*
 * Stores how a beam's stirrups are laid out: a check flag and two distances for each support, a
 * flag and spacing for additional stirrups, and a table of distribution parameters keyed by span
 * number. The table is two parallel lists, span numbers and parameters, that are index-aligned.
 * The add, set and get methods each find a span by a linear scan of the span list, and Clear
 * resets every field and empties both lists.
 */
using System.Collections.Generic;

namespace REX.API.Reinforcement.Beam
{
  public class StirrupsDistribution
  {
    /// <summary>
    /// Left and right support settings: each side has a check flag, a Space field and a Distance
    /// field.
    /// </summary>
    bool m_CheckLeftSupp = false;
    double m_SpaceLeftSupp = 0;
    double m_DistanceLeftSupp = 0;
    bool m_CheckRightSupp = false;
    double m_SpaceRightSupp = 0;
    double m_DistanceRightSupp = 0;

    /// <summary>
    /// Parallel lists, where entry i of m_NumSpan is the span number for the parameters at entry i
    /// of m_Dist. Only AddDistributionParam appends, and it appends to both together, so their
    /// lengths stay equal.
    /// </summary>
    List<int> m_NumSpan = new List<int>();
    List<DistributionParam> m_Dist = new List<DistributionParam>();

    bool m_AddStirDistrDifferent = false;
    double m_AddStirSpacing = 0;

    public StirrupsDistribution() { }

    /// <summary>
    /// Restores the same values the field initializers give, so a cleared instance holds what a new
    /// one holds.
    /// </summary>
    public void Clear()
    {
      m_CheckLeftSupp = false;
      m_SpaceLeftSupp = 0;
      m_DistanceLeftSupp = 0;
      m_CheckRightSupp = false;
      m_SpaceRightSupp = 0;
      m_DistanceRightSupp = 0;

      m_NumSpan.Clear();
      m_Dist.Clear();

      m_AddStirDistrDifferent = false;
      m_AddStirSpacing = 0;
    }

    public bool CheckedLeftSupport { get { return m_CheckLeftSupp; } set { m_CheckLeftSupp = value; } }
    public bool CheckedRightSupport { get { return m_CheckRightSupp; } set { m_CheckRightSupp = value; } }

    /// <summary>
    /// The To-edge properties read and write the Space fields, while the On-edge properties read
    /// and write the Distance fields.
    /// </summary>
    public double DistanceToLeftEdgeSupport { get { return m_SpaceLeftSupp; } set { m_SpaceLeftSupp = value; } }
    public double DistanceToRightEdgeSupport { get { return m_SpaceRightSupp; } set { m_SpaceRightSupp = value; } }

    public double DistanceOnLeftEdgeSupport { get { return m_DistanceLeftSupp; } set { m_DistanceLeftSupp = value; } }
    public double DistanceOnRightEdgeSupport { get { return m_DistanceRightSupp; } set { m_DistanceRightSupp = value; } }

    /// <summary>
    /// Counts entries in the span table. This equals the number of distinct span numbers added,
    /// because a repeated span replaces its entry instead of appending.
    /// </summary>
    public int CountDistributionParam { get { return m_NumSpan.Count; } }

    public bool CheckedDifferentDistributionAdditionalStirrup { get { return m_AddStirDistrDifferent; } set { m_AddStirDistrDifferent = value; } }
    public double SpacingAdditionalStirrup { get { return m_AddStirSpacing; } set { m_AddStirSpacing = value; } }
    /// <summary>
    /// Adds or replaces. SetDistributionParam first overwrites the entry with the same span number,
    /// and only when none matches are the span and its parameters appended. For example, adding
    /// span 2 twice leaves one entry that holds the second parameters.
    /// </summary>
    public void AddDistributionParam(int noSpan, DistributionParam distParam)
    {
      if (!SetDistributionParam(noSpan, distParam))
      {
        m_NumSpan.Add(noSpan);
        m_Dist.Add(distParam);
      }
    }

    /// <summary>
    /// Returns the parameters of the first entry that matches noSpan. If none matches, including on
    /// an empty table, it returns a new DistributionParam that is not stored, so edits to that
    /// result never reach this object.
    /// </summary>
    public DistributionParam GetDistributionParam(int noSpan)
    {
      for (int i = 0; i < m_NumSpan.Count; i++)
        if (m_NumSpan[i] == noSpan)
          return m_Dist[i];

      return new DistributionParam();
    }

    /// <summary>
    /// Overwrites the parameters at the first matching span and returns true. When noSpan is absent
    /// it returns false and leaves the table unchanged, and AddDistributionParam uses that result
    /// to decide whether to append.
    /// </summary>
    public bool SetDistributionParam(int noSpan, DistributionParam distParam)
    {
      for (int i = 0; i < m_NumSpan.Count; i++)
        if (m_NumSpan[i] == noSpan)
        {
          m_Dist[i] = distParam;
          return true;
        }

      return false;
    }
  }
}
