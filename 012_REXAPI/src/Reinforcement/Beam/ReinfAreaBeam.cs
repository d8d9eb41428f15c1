/*
 * Holds one sample of required beam reinforcement: a position with the top and bottom areas needed
 * there. The constructor calls Clear, so a new object starts at position 0 with both areas 0.
 */
namespace REX.API.Reinforcement.Beam
{
	/// <summary>
	/// Reinforcement areas on beam elements.
	/// </summary>
	public class ReinfAreaBeam
	{
        #region private fields

        private double m_Position;
		private double m_TopArea;
		private double m_BottomArea;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates object ReinfAreaBeam.
        /// </summary>
        public ReinfAreaBeam()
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

		public double TopArea
		{
			get { return m_TopArea; }
			set { m_TopArea = value; }
        }

		public double BottomArea
		{
			get { return m_BottomArea; }
			set { m_BottomArea = value; }
        }
        #endregion

        #region public functions

        /// <summary>
        /// Zeros all three values so the object can be reused.
        /// </summary>
        public void Clear()
        {
            m_Position = 0; m_BottomArea = 0; m_TopArea = 0;
        }

        #endregion
    }
}
