/*
 * Holds the dowel settings for a spread footing: an on/off flag, a dowel type, one bar with a top
 * and a bottom hook, a cover, anchorage lengths in the column and in the footing, and bar counts
 * along two dimensions. Properties expose the fields directly with no checks, and Checked neither
 * clears nor guards the other values. The constructor calls Clear, which yields an unchecked
 * UShaped dowel set with null references and zero lengths and counts.
 */
using System;

namespace REX.API.Reinforcement.FootingSpread
{
    public class Dowels
    {
        #region Member variables

        /// <summary>
        /// Enable flag. Setting it to false leaves the other dowel fields as they are.
        /// </summary>
        private bool m_Checked;

        private DowelType m_Type;

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_Bar;

        private Hook m_HookTop;

        private Hook m_HookBottom;

        /// <summary>
        /// Cover defined in ConceptDB
        /// </summary>
        private Cover m_Cover;

        /// <summary>
        /// The two anchorage lengths are independent doubles, one for the column side and one for
        /// the footing side.
        /// </summary>
        private double m_AnchorageLenInColumn;

        private double m_AnchorageLenInFooting;

        /// <summary>
        /// These counts are exposed as NumberBarWidth and NumberBarHeight. They are ints with no
        /// lower bound and are zero after Clear.
        /// </summary>
        private int m_NumberDimB;

        private int m_NumberDimL;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public Dowels()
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

        public Hook HookBottom
        {
            get { return m_HookBottom; }
            set
            {
                m_HookBottom = value;
            }
        }

        public Hook HookTop
        {
            get { return m_HookTop; }
            set
            {
                m_HookTop = value;
            }
        }

        public double AnchorageLengthInColumn
        {
            get { return m_AnchorageLenInColumn; }
            set
            {
                m_AnchorageLenInColumn = value;
            }
        }

        /// <summary>
        /// Footing-side anchorage length, the counterpart of AnchorageLengthInColumn and backed by
        /// m_AnchorageLenInFooting.
        /// </summary>
        public double AnchorageLenghtInFooting
        {
            get { return m_AnchorageLenInFooting; }
            set
            {
                m_AnchorageLenInFooting = value;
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

        public int NumberBarWidth
        {
            get { return m_NumberDimB; }
            set
            {
                m_NumberDimB = value;
            }
        }

        public int NumberBarHeight
        {
            get { return m_NumberDimL; }
            set
            {
                m_NumberDimL = value;
            }
        }

        public DowelType Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            m_Cover = null;

            m_AnchorageLenInColumn = 0;

            m_AnchorageLenInFooting = 0;

            m_Checked = false;

            m_Bar = null;

            m_HookBottom = null;

            m_HookTop = null;

            m_NumberDimB = 0;

            m_NumberDimL = 0;

            // UShaped is the dowel type set by Clear, and so it is also the type of every new
            // instance.
            m_Type = DowelType.UShaped;
        }

        #endregion Methods

    }
}
