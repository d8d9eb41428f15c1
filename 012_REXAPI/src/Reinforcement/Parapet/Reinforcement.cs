/*
 * Holds the parapet reinforcement settings: a reinforcement type, a transversal and a longitudinal
 * bar, one hook used with the transversal bar, a cover, spacings in both directions, and the
 * lengths of the bar in the slab and in the parapet. Properties are direct accessors, with no
 * validation and no link between values. The constructor calls Clear, which restores
 * ReinforcementType.Type1, sets the bars, hook and cover to null and sets the four doubles to
 * zero.
 */
using System;

namespace REX.API.Reinforcement.Parapet
{
    public class Reinforcement
    {
        #region Member variables

        /// <summary>
        /// Type of reinforcement
        /// </summary>
        private ReinforcementType m_Type;

        /// <summary>
        /// Bar for transversal arming
        /// </summary>
        private Rebar m_BarT;

        /// <summary>
        /// Bar for for longitudinal arming
        /// </summary>
        private Rebar m_BarL;

        /// <summary>
        /// Only the transversal bar has a hook field. The longitudinal bar has none in this class.
        /// </summary>
        private Hook m_HookT;

        /// <summary>
        /// Cover reference, exposed as Cover. It is null until a caller sets it.
        /// </summary>
        private Cover m_Cover;

        /// <summary>
        /// Transversal distance
        /// </summary>
        private double m_SpaceT;

        /// <summary>
        /// Length of the bar in the slab
        /// </summary>
        private double m_Length1;

        /// <summary>
        /// Length of the bar in the parapet
        /// </summary>
        private double m_Length2;

        /// <summary>
        /// Longitudinal distance
        /// </summary>
        private double m_SpaceL;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public Reinforcement()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public ReinforcementType Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        public Cover Cover
        {
            get { return m_Cover; }
            set
            {
                m_Cover = value;
            }
        }

        public double SpaceTransversal
        {
            get { return m_SpaceT; }
            set
            {
                m_SpaceT = value;
            }
        }

        public double SpaceLongitudinal
        {
            get { return m_SpaceL; }
            set
            {
                m_SpaceL = value;
            }
        }

        /// <summary>
        /// Backed by m_Length1. The slab and parapet lengths are separate values, and their sum is
        /// not stored anywhere in this class.
        /// </summary>
        public double LengthBarInSlab
        {
            get { return m_Length1; }
            set
            {
                m_Length1 = value;
            }
        }

        public double LengthBarInParapet
        {
            get { return m_Length2; }
            set
            {
                m_Length2 = value;
            }
        }

        public Rebar BarTransversal
        {
            get { return m_BarT; }
            set
            {
                m_BarT = value;
            }
        }

        public Rebar BarLongitudinal
        {
            get { return m_BarL; }
            set
            {
                m_BarL = value;
            }
        }

        public Hook HookTransversal
        {
            get { return m_HookT; }
            set
            {
                m_HookT = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            // Type1 is the type that every new or cleared instance holds.
            m_Type = ReinforcementType.Type1;

            m_BarT = null;

            m_BarL = null;

            m_HookT = null;

            m_Cover = null;

            m_SpaceT = 0;

            m_Length1 = 0;

            m_Length2 = 0;

            m_SpaceL = 0;
        }

        #endregion Methods
    }
}
