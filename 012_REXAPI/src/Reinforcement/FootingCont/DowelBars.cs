
/*
 * Describes footing dowel bars: a type, a bar, top and bottom hooks, a cover, a checked flag, a
 * spacing, and anchorage lengths in the wall and in the footing. Properties store values without
 * checks, and Clear, run by the constructor, sets the defaults.
 */
namespace REX.API.Reinforcement.FootingCont
{
	/// <summary>
	/// Footing reinforcement dowel bars.
	/// </summary>
	public class DowelBars
	{
		#region private fields

		private DowelType m_Type;
		private Rebar m_Bar;
		private Hook m_HookTop;
		private Hook m_HookBottom;
		private Cover m_Cover;
		private bool m_Checked;
		private double m_Space;
		/// <summary>
		/// Backs AnchorageLengthInWall, while m_AnchorageLenInFooting backs
		/// AnchorageLengthInFooting.
		/// </summary>
		private double m_AnchorageLenInWalll;
		private double m_AnchorageLenInFooting;

		#endregion

		#region Constructors

		/// <summary>
		/// Member's constructor.
		/// </summary>
		public DowelBars()
		{
			Clear();
		}

		#endregion

		#region public properties

		public DowelType Type
		{
			get { return m_Type; }
			set { m_Type = value; }
		}

		public Rebar Bar
		{
			get { return m_Bar; }
			set { m_Bar = value; }
		}

		public Hook HookTop
		{
			get { return m_HookTop; }
			set { m_HookTop = value; }
		}

		public Hook HookBottom
		{
			get { return m_HookBottom; }
			set { m_HookBottom = value; }
		}

		public bool Checked
		{
			get { return m_Checked; }
			set { m_Checked = value; }
		}

		public Cover Cover
		{
			get { return m_Cover; }
			set { m_Cover = value; }
		}

		public double Space
		{
			get { return m_Space; }
			set { m_Space = value; }
		}

		public double AnchorageLengthInWall
		{
			get { return m_AnchorageLenInWalll; }
			set { m_AnchorageLenInWalll = value; }
		}

		public double AnchorageLengthInFooting
		{
			get { return m_AnchorageLenInFooting; }
			set { m_AnchorageLenInFooting = value; }
		}
		#endregion

		#region public functions

		/// <summary>
		/// Defaults to the UShaped type, unchecked, with zero spacing and anchorage lengths. The
		/// bar, hooks and cover stay null until they are assigned.
		/// </summary>
		public void Clear()
		{
			m_Type 			      = DowelType.UShaped;
			m_Bar			      = null;
			m_HookTop		      = null;
			m_HookBottom	      = null;
			m_Cover			      = null;
			m_Checked		      = false;
			m_Space			      = 0;
			m_AnchorageLenInWalll = 0;
			m_AnchorageLenInFooting = 0;
		}
		#endregion
	}
}
