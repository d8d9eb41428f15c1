using System.Collections.Generic;

namespace REX.API.Reinforcement.SlabCorner
{
    /// <summary>
    /// Container class of the top reinforcements of the four 
    /// corners. Each corner has its own reinforcement.
    /// </summary>
    public class TopReinforcement
    {
        private List<CornerReinf> m_Corners;

        /// <summary>
        /// Class constructor
        /// </summary>
        public TopReinforcement()
        {
            Clear();
        }


        /// <summary>
        /// List of reinforcements for the four corners
        /// </summary>
        public List<CornerReinf> Corners
        {
            get
            {
                return m_Corners;
            }
            set
            {
                m_Corners = value;
            }
        }


        /// <summary>
        /// Removes the reinforcing information for all four corners and initializes the array
        /// </summary>
        private void Clear()
        {
            m_Corners = new List<CornerReinf>();
        }
    }
}
