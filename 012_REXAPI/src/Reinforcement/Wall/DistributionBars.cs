/*
 * Groups the distribution reinforcement of a wall: a reinforcement type, edge types for both
 * directions, three covers, horizontal and vertical bars and hooks, and seven distances and
 * spacings. The constructor delegates to Clear, so a new object and a cleared one are in the same
 * state: Double type, Simple edges, null references and zero values. Bar, hook and cover
 * properties hold references to shared objects. Nothing here copies them, and Clear only drops the
 * references without altering the objects.
 */
using System;

namespace REX.API.Reinforcement.Wall
{
    public class DistributionBars
    {
        private ReinforcementType m_Type;
        /// <summary>
        /// Backs TypeReinforcementEdgeHoriziontal; both edge types reset to Simple.
        /// </summary>
        private ReinforcementEdgeType m_HoriziontalEndType;
        private ReinforcementEdgeType m_VerticalEndType;
        /// <summary>
        /// m_Ce, m_Ci and m_C back CoverExterior, CoverInterior and Cover; all three start null.
        /// </summary>
        private Cover m_Ce;
        private Cover m_Ci;
        private Cover m_C;
        private Rebar m_HorizontalBar;
        private Rebar m_VerticalBar;
        private Hook m_HorizontalHook;
        private Hook m_VerticalHook;
        /// <summary>
        /// m_Ab and m_At back DistanceToBottomFace and DistanceToTopFace, m_Sh and m_Lh back
        /// SpaceHorizontal and LengthHorizontal, m_Al and m_Ar back DistanceToLeftFace and
        /// DistanceToRightFace, and m_Sv backs SpaceVertical.
        /// </summary>
        private double m_Ab;
        private double m_At;
        private double m_Sh;
        private double m_Lh;
        private double m_Al;
        private double m_Ar;
        private double m_Sv;

        public DistributionBars()
        {
            // Clear doubles as the initializer, so a default added to Clear applies to new objects
            // too.
            Clear();
        }

        public ReinforcementType Type
        {
            get
            {
                return m_Type;
            }

            set
            {
                m_Type = value;
            }
        }

        public ReinforcementEdgeType TypeReinforcementEdgeHoriziontal
        {
            get
            {
                return m_HoriziontalEndType;
            }

            set
            {
                m_HoriziontalEndType = value;
            }
        }
        public ReinforcementEdgeType TypeReinforcementEdgeVertical
        {
            get
            {
                return m_VerticalEndType;
            }

            set
            {
                m_VerticalEndType = value;
            }
        }

        public Cover CoverExterior
        {
            get
            {
                return m_Ce;
            }

            set
            {
                m_Ce = value;
            }
        }

        public Cover CoverInterior
        {
            get
            {
                return m_Ci;
            }

            set
            {
                m_Ci = value;
            }
        }

        public Cover Cover
        {
            get
            {
                return m_C;
            }

            set
            {
                m_C = value;
            }
        }

        /// <summary>
        /// Stored as given; nothing checks that the top and bottom distances fit the wall height.
        /// </summary>
        public double DistanceToBottomFace
        {
            get
            {
                return m_Ab;
            }

            set
            {
                m_Ab = value;
            }
        }
        public double DistanceToTopFace
        {
            get
            {
                return m_At;
            }

            set
            {
                m_At = value;
            }
        }

        /// <summary>
        /// Spacing values accept zero or negative numbers unchanged.
        /// </summary>
        public double SpaceHorizontal
        {
            get
            {
                return m_Sh;
            }

            set
            {
                m_Sh = value;
            }
        }
        
        public double LengthHorizontal
        {
            get
            {
                return m_Lh;
            }

            set
            {
                m_Lh = value;
            }
        }
        
        public double DistanceToLeftFace
        {
            get
            {
                return m_Al;
            }

            set
            {
                m_Al = value;
            }
        }
        
        public double DistanceToRightFace
        {
            get
            {
                return m_Ar;
            }

            set
            {
                m_Ar = value;
            }
        }

        public double SpaceVertical
        {
            get
            {
                return m_Sv;
            }

            set
            {
                m_Sv = value;
            }
        }
        
        /// <summary>
        /// Returns the same Rebar instance that was assigned, so changing its diameter through this
        /// property changes it for every holder.
        /// </summary>
        public Rebar BarHorizontal
        {
            get
            {
                return m_HorizontalBar;
            }

            set
            {
                m_HorizontalBar = value;
            }
        }
        
        public Rebar BarVertical
        {
            get
            {
                return m_VerticalBar;
            }

            set
            {
                m_VerticalBar = value;
            }
        }

        public Hook HookHorizontal
        {
            get
            {
                return m_HorizontalHook;
            }

            set
            {
                m_HorizontalHook = value;
            }
        }
        
        public Hook HookVertical
        {
            get
            {
                return m_VerticalHook;
            }

            set
            {
                m_VerticalHook = value;
            }
        }

        /// <summary>
        /// Resets every field to its starting value and can be called again to reuse an object.
        /// References are set to null, so after Clear any caller that reads BarHorizontal,
        /// HookVertical or a cover must assign it first or handle null.
        /// </summary>
        public void Clear()
        {
            m_Type = ReinforcementType.Double;
            m_HoriziontalEndType = ReinforcementEdgeType.Simple;
            m_VerticalEndType = ReinforcementEdgeType.Simple;
            m_HorizontalBar = null;
            m_VerticalBar = null;
            m_HorizontalHook = null;
            m_VerticalHook = null;
            m_Ce = null;
            m_Ci = null;
            m_C = null;
            m_Ab = 0.0;
            m_At = 0.0;
            m_Sh = 0.0;
            m_Lh = 0.0;
            m_Al = 0.0;
            m_Ar = 0.0;
            m_Sv = 0.0;
        }
    }

}
