using System;

using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.PileCap
{
    /// <summary>
    /// MainBottomBars, container of the main reinforcement of the pile cap 
    /// corresponding to the lower reinforcement of the structural layer
    /// </summary>
    public class MainBottomBars
    {
        private ReinforcementType m_ReinforcementType;
        private BarShape m_BarShapeGrid;
        private BarShape m_BarShapeBundles;
        private Cover m_Cover;
        private Cover m_CoverSide;
        private Rebar m_BarGrid;
        private Hook m_HookGrid;
        private Rebar m_BarBundles;
        private Hook m_HookBundles;
        private double m_SpaceGrid;
        private double m_LengthBarArmGrid;
        private double m_SpaceBundles;
        private double m_LengthBarArmBundles;

        /// <summary>
        /// Default constructor
        /// </summary>
        public MainBottomBars()
        {
            Clear();
        }


        /// <summary>
        /// Bar shape for the reinforcement of the 
        /// grid if present otherwise the reinforcement of the 
        /// pair bars
        /// </summary>
        public Rebar BarGrid
        {
            get
            {
                return m_BarGrid;
            }
            set
            {
                m_BarGrid = value;
            }
        }

        /// <summary>
        /// Bar shape for the reinforcement of all pairs of pile bars
        /// </summary>
        public Rebar BarBundles
        {
            get
            {
                return m_BarBundles;
            }
            set
            {
                m_BarBundles =  value;
            }
        }

        /// <summary>
        /// Reinforcement bar hook type for all twin bars 
        /// of the four piles in the context of the grid pile cap type
        /// </summary>
        public Hook HookBundles
        {
            get
            {
                return m_HookBundles;
            }
            set
            {
                m_HookBundles = value;
            }
        }

        /// <summary>
        /// Type of hook reinforcement reinforcement
        /// </summary>
        public Hook HookGrid
        {
            get
            {
                return m_HookGrid;
            }
            set
            {
                m_HookGrid = value;
            }
        }

        /// <summary>
        /// Cover for reinforcement in the height direction
        /// </summary>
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

        /// <summary>
        /// Cover for reinforcement in the width direction
        /// </summary>
        public Cover CoverSide
        {
            get
            {
                return m_CoverSide;
            }
            set
            {
                m_CoverSide = value;
            }
        }

        /// <summary>
        /// Arm of the two bundle bars in pile cap
        /// </summary>
        public double LengthArmBundlesBar
        {
            get
            {
                return m_LengthBarArmBundles;
            }
            set
            {
                m_LengthBarArmBundles = value;
            }
        }

        /// <summary>
        /// Arm of the two grid bars in the diaphragm
        /// </summary>
        public double LengthArmGridBar
        {
            get
            {
                return m_LengthBarArmGrid;
            }
            set
            {
                m_LengthBarArmGrid = value;
            }
        }

        /// <summary>
        /// Distance of the two bundle bars in pile cap
        /// </summary>
        public double SpaceBundles
        {
            get
            {
                return m_SpaceBundles;
            }
            set
            {
                m_SpaceBundles = value;
            }
        }

        /// <summary>
        /// Distance of the two grid bars in the diaphragm
        /// </summary>
        public double SpaceGrid
        {
            get
            {
                return m_SpaceGrid;
            }
            set
            {
                m_SpaceGrid = value;
            }
        }

        /// <summary>
        /// Type of reinforcement
        /// </summary>
        public ReinforcementType ReinforcementType
        {
            get
            {
                return m_ReinforcementType;
            }
            set
            {
                m_ReinforcementType = value;
            }
        }

        /// <summary>
        /// Type of shape for bundle bars
        /// </summary>
        public BarShape BarShapeBundles
        {
            get
            {
                return m_BarShapeBundles;
            }
            set
            {
                m_BarShapeBundles = value;
            }
        }

        /// <summary>
        /// Type of bar shape
        /// </summary>
        public BarShape BarShapeGrid
        {
            get
            {
                return m_BarShapeGrid;
            }
            set
            {
                m_BarShapeGrid = value;
            }
        }


        /// <summary>
        /// Clears the object
        /// </summary>
        public void Clear()
        {
            m_ReinforcementType = ReinforcementType.Single;
            m_BarShapeGrid = BarShape.Simple;
            m_BarShapeBundles = BarShape.Simple;
            m_Cover = null;
            m_CoverSide = null;
            m_BarGrid = null;
            m_HookGrid = null;
            m_BarBundles = null;
            m_HookBundles = null;
            m_SpaceGrid = 0.0;
            m_LengthBarArmGrid = 0.0;
            m_SpaceBundles = 0.0;
            m_LengthBarArmBundles = 0.0;
        }
    }
}
