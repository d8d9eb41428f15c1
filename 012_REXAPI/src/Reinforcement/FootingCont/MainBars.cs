/*
 * Holds the main reinforcement settings of a continuous footing: a bar layout type, a stirrup bar
 * and a transverse bar each with its own hook, a cover, spacings for the stirrups and the
 * transverse bars, and a left and a right distance. Properties pass values straight to their
 * fields, with no validation and no cross-checks between them. The constructor calls Clear, which
 * sets the type to MainBarsType.Stirrup, sets every reference to null and every number to zero.
 * Both bar and hook pairs and the cover therefore stay null until they are assigned.
 */
using System;

namespace REX.API.Reinforcement.FootingCont
{
    public class MainBars
    {
        #region Member variables

        /// <summary>
        /// Layout type. Clear resets it to MainBarsType.Stirrup, so every new instance starts with
        /// that value.
        /// </summary>
        private MainBarsType m_Type;

        /// <summary>
        /// Bar defined in ConceptDB
        /// </summary>
        private Rebar m_BarStirrups;

        private Hook m_HookStirrups;

        private Rebar m_BarTransverse;

        private Hook m_HookTransverse;

        /// <summary>
        /// Cover defined in ConceptDB
        /// </summary>
        private Cover m_Cover;

        /// <summary>
        /// Stirrup spacing, exposed as DistanceStirrups. Any double is accepted, zero included, and
        /// the transverse spacing below follows the same rule.
        /// </summary>
        private double m_SpaceStirrups;

        private double m_SpaceTransverse;

        /// <summary>
        /// The left and right distances are separate fields, and no relation between them is
        /// enforced.
        /// </summary>
        private double m_DistanceLeft;

        private double m_DistanceRight;

        #endregion Member variables

        #region Constructors and DataInitialization

        /// <summary>
        /// Constructor
        /// </summary>
        public MainBars()
        {
            Clear();
        }

        #endregion Constructors and DataInitialization

        #region Properties

        public MainBarsType Type
        {
            get { return m_Type; }
            set
            {
                m_Type = value;
            }
        }

        public Rebar BarStirrup
        {
            get { return m_BarStirrups; }
            set
            {
                m_BarStirrups = value;
            }
        }

        public Rebar BarTransversal
        {
            get { return m_BarTransverse; }
            set
            {
                m_BarTransverse = value;
            }
        }

        public Hook HookStirrup
        {
            get { return m_HookStirrups; }
            set
            {
                m_HookStirrups = value;
            }
        }

        public Hook HookTransversal
        {
            get { return m_HookTransverse; }
            set
            {
                m_HookTransverse = value;
            }
        }

        public double DistanceStirrups
        {
            get { return m_SpaceStirrups; }
            set
            {
                m_SpaceStirrups = value;
            }
        }

        public double DistanceTransversal
        {
            get { return m_SpaceTransverse; }
            set
            {
                m_SpaceTransverse = value;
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

        public double DistanceLeft
        {
            get { return m_DistanceLeft; }
            set
            {
                m_DistanceLeft = value;
            }
        }

        public double DistanceRight
        {
            get { return m_DistanceRight; }
            set
            {
                m_DistanceRight = value;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Data initialization
        /// </summary>
        public void Clear()
        {
            // The default type is set first. The remaining lines each reset one other field and
            // read none, so their order has no effect.
            m_Type = MainBarsType.Stirrup;

            m_BarStirrups = null;

            m_HookStirrups = null;

            m_BarTransverse = null;

            m_HookTransverse = null;

            m_Cover = null;

            m_SpaceStirrups = 0;

            m_SpaceTransverse = 0;

            m_DistanceLeft = 0;

            m_DistanceRight = 0;
        }

        #endregion Methods
    }
}
