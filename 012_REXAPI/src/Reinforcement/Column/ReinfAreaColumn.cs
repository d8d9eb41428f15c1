/*
 * Holds one sample of required column reinforcement: a position with the areas along B and along
 * H. Clear, which the constructor uses, zeros all three values.
 */
namespace REX.API.Reinforcement.Column
{
	/// <summary>
	/// Reinforcement areas.
	/// </summary>
	public class ReinfAreaColumn
	{
		#region private fields

		private double m_Position;
		private double m_AreaAlongB;
		private double m_AreaAlongH;
		#endregion

		#region Constructors

		/// <summary>
		/// Creates object ReinfAreaColumn.
		/// </summary>
		public ReinfAreaColumn()
		{
			 Clear();
		}

		#endregion

		#region public properties

		public double Position
		{
			get { return m_Position; }
			set { m_Position = value; }
		}

		public double AreaAlongB
		{
			get { return m_AreaAlongB; }
			set { m_AreaAlongB = value; }
		}

		public double AreaAlongH
		{
			get { return m_AreaAlongH; }
			set { m_AreaAlongH = value; }
		}
		#endregion

		#region public functions

		public void Clear()
		{
			m_Position = 0; m_AreaAlongB = 0; m_AreaAlongH = 0;
		}
		#endregion
	}
}
