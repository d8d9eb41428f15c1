/*
 * Holds the pier stirrup settings for a spread footing: a shape, an on/off flag, a cover, a
 * spacing, and one bar with its hook. Each property is a direct field accessor with no validation.
 * The constructor calls Clear, which gives an unchecked Closed stirrup with a null bar, hook and
 * cover and a zero spacing.
 */
using System;

namespace REX.API.Reinforcement.FootingSpread
{
    public class StirrupsInThePier
    {
        #region Member variables

        private StirrupShape m_Type;

        /// <summary>
        /// Enable flag. Toggling it keeps the stored bar, hook, cover and spacing.
        /// </summary>
        private bool m_Checked;

        /// <summary>
        /// Cover defined in ConceptDB
        /// </summary>
        private Cover m_Cover;

        /// <summary>
        /// Stirrup spacing, exposed as Space. Any double is stored, including zero or a negative
        /// value.
        /// </summary>
        private double m_Space;

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_Bar;

        private Hook m_Hook;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public StirrupsInThePier()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public Rebar Bar
        {
            get { return m_Bar; }
            set
            {
                m_Bar = value;
            }
        }

        public Hook Hook
        {
            get { return m_Hook; }
            set
            {
                m_Hook = value;
            }
        }

        public StirrupShape Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        public bool Checked
        {
            get { return m_Checked; }
            set { m_Checked = value; }
        }

        public Cover Cover
        {
            get { return m_Cover; }
            set
            {
                m_Cover = value;
            }
        }

        public double Space
        {
            get { return m_Space; }
            set
            {
                m_Space = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            // Closed is the shape that a new or cleared instance reports.
            m_Type = StirrupShape.Closed;

            m_Checked = false;

            m_Cover = null;

            m_Space = 0;

            m_Bar = null;

            m_Hook = null;
        }

        #endregion Methods
    }
}
