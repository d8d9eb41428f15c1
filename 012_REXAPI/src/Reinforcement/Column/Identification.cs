/*
 * Identifies a column element by a name, a position, a count and the two flags AddElement and
 * AddReinf. The constructor calls Clear, which sets the strings to empty rather than null, the
 * count to 0 and both flags to false.
 */
namespace REX.API.Reinforcement.Column
{
    /// <summary>
    /// Column reinforcement identification of building element.
    /// </summary>
    public class Identification
    {
        #region private fields

        private string m_Name;
        private string m_Position;
        private int m_Count;
        private bool m_AddElement;
        private bool m_AddReinf;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object Identification.
        /// </summary>
        public Identification()
        {
            Clear();
        }

        #endregion

        #region public functions

        /// <summary>
        /// Because of the empty strings, Name and Position return null only if null is assigned.
        /// </summary>
        public void Clear()
        {
            m_Name = "";
            m_Position = "";
            m_Count = 0;
            m_AddElement = false;
            m_AddReinf = false;
        }

        #endregion

        #region public properties

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string Position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        /// <summary>
        /// Stored as given, with no lower bound.
        /// </summary>
        public int Count
        {
            get { return m_Count; }
            set { m_Count = value; }
        }

        public bool AddElement
        {
            get { return m_AddElement; }
            set { m_AddElement = value; }
        }

        public bool AddReinf
        {
            get { return m_AddReinf; }
            set { m_AddReinf = value; }
        }
        #endregion
    }
}
