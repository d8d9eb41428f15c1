/*
 * Holds the longitudinal bars of a wall corner: an enable flag, a cover and a bar. Clear, run by
 * the constructor, sets the flag to false and both references to null, so a Cover or Bar must be
 * assigned before it is read.
 */
namespace REX.API.Reinforcement.WallCorner
{
    public class LongitudinalBars
    {
        private bool m_Checked;
        private Cover m_Cover;
        private Rebar m_Bar;

        public LongitudinalBars()
        {
            Clear();
        }

        public bool Checked
        {
            get
            {
                return m_Checked;
            }

            set
            {
                m_Checked = value;
            }
        }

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

        public void Clear()
        {
            m_Checked = false;
            m_Cover = null;
            m_Bar = null;
        }
    }
}
