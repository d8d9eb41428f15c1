using System;

using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.PileCap
{
    /// <summary>
    /// MainTopBars, container of the main reinforcement of the pile cap 
    /// corresponding to the upper reinforcement of the structural layer
    /// </summary>
    public class MainTopBars
    {
        private BarShape m_BarShape;
        private bool m_Checked;
        private Cover m_Cover;
        private Rebar m_Bar;
        private Hook m_Hook;
        private double m_Space;
        private double m_LengthBarArm;

        /// <summary>
        /// Default constructor
        /// </summary>
        public MainTopBars()
        {
            Clear();
        }


        /// <summary>
        /// Bar shape for the top reinforcement 
        /// </summary>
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

        /// <summary>
        /// Reinforcement bar hook type for the top reinforcement of the structure layer
        /// </summary>
        public Hook Hook
        {
            get
            {
                return m_Hook;
            }
            set
            {
                m_Hook = value;
            }
        }

        /// <summary>
        /// Sets whether to use the reinforcement on the 
        /// upper part of the structural layer
        /// </summary>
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

        /// <summary>
        /// Cover for the upper reinforcement of the structure layer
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
        /// Arm of the two top bars
        /// </summary>
        public double LengthBarArm
        {
            get
            {
                return m_LengthBarArm;
            }
            set
            {
                m_LengthBarArm = value;
            }
        }

        /// <summary>
        /// Distance of the two top bars
        /// </summary>
        public double Space
        {
            get
            {
                return m_Space;
            }
            set
            {
                m_Space = value;
            }
        }

        /// <summary>
        /// Type of bar shape
        /// </summary>
        public BarShape BarShape
        {
            get
            {
                return m_BarShape;
            }
            set
            {
                m_BarShape = value;
            }
        }


        /// <summary>
        /// Clears the object
        /// </summary> 
        public void Clear()
        {
            m_BarShape = BarShape.Simple;
            m_Checked = false;
            m_Cover = null;
            m_Bar = null;
            m_Hook = null;
            m_Space = 0.0;
            m_LengthBarArm = 0.0;
        }
    }
}
