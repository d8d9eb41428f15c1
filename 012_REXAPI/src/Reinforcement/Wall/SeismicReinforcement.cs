using System;

using Autodesk.REX.Framework;

namespace REX.API.Reinforcement.Wall
{
    /// <summary>
    /// The reinforcement of an inverse brick wall for 
    /// overturning earthquake has:<br/>
    /// - one stirrup bar (Formulation 4.2.16 Table 1 - Formulation 4.2.42 Table 9 -  Strabeton)<br />
    /// - two stirrup bars (Formulation 4.2.17 Table 2 - Formulation 4.2.43 Table 10 - Strabeton)<br />
    /// In both cases, the reinforcement crosses the width of the wall horizontally and the 
    /// thickness vertically. Each bar can be placed on the thickness side alternated 
    /// with a pipe piece, in which case they must be placed at a distance equal to the 
    /// double of the relative cover value.<br />
    /// In the case of <see cref="Type">two stirrup bars</see>, beyond the stirrup 
    /// harness, long-term hooked bars are applied on the reinforcement side, in which 
    /// case <see cref="Width">the width of the intrados layer</see> must be less than or 
    /// equal to 25 cm.<br />
    /// In the case one stirrup bar, hooked bars may be applied to the length of the bar.<br />
    /// The width and frequency of the hooked bars depend on the changes in the width of 
    /// the wall over its entire height; therefore, since a falling wall has upward 
    /// evolution, with the long side coinciding with the intrados side, in the lower 
    /// part it can be characterized by a greater width, and in the upper part by a lower value.<br />
    /// In this case, in correspondence with the <see cref="Width">lower width</see> and 
    /// for an <see cref="Space">extension upwards</see> equal to this width, hook bars 
    /// are applied on the width of the wall.<br />
    /// Upwards, in correspondence of the <see cref="Space">subsequent length</see>, 
    /// equal to the upper width of the wall, hooked bars are not placed, 
    /// but a pair of hooked bars which constitute the reinforcing border 
    /// (Formulation 4.2.18 - Strabeton) for the openings (Formulation 4.2.19 - Strabeton) 
    /// in the wall (access windows, shelf). These bars are determined as a 
    /// function of the width of the wall and the width of the opening.<br />
    /// The width of the wall is measured between the line passing through 
    /// the stirrup bar (considered placed in the middle of the wall) 
    /// and the applied hooking line.<br />
    /// The number of the hooks applied for <see cref="Width">the reduced width</see> 
    /// has <see cref="NumberBarWidth">two sizes</see> (in the <see cref="Space">length</see> 
    /// in which the <see cref="Width">reduced widths</see> are active, vertical hooks 
    /// are placed alternated with hooks of the inclined ones) that is, four bars, 
    /// two vertical and two inclined. In addition, there is a further vertical hook 
    /// weaving, in order to limit the width of the crack. It is necessary to do 
    /// this in the case of specific walls that have a vertical discontinuity 
    /// of at least 10 cm around it, in the upper and lower edges.<br />
    /// If the vertical discontinuity is greater than or equal to 10 centimeters 
    /// but less than <see cref="Space">this limit</see>, only hooks placed 
    /// alternately are applied.<br />
    /// If the value of the width is greater than <see cref="Space">this limit</see>, 
    /// the number and location of the hooks depends on the type of the 
    /// wall:<br />
    /// - for rectangular walls, two verticals are placed (to the right 
    ///   and left of the wall) and as many hooked bars are placed alternately 
    ///   (at the bottom of the wall near the foundation, vertical hook on one side, 
    ///   vertical hook on the other side, hooked bar, hook vertical and so on).<br />
    /// - For non-rectangular walls, two verticals are placed (left and right side 
    ///   of the wall) and a pair of hooks (Formulation 4.2.20 - Strabeton).
    /// </summary>
    public class SeismicReinforcement
    {
        private bool m_Checked;
        private SeismicType m_Type;
        private double m_Width;
        private double m_Space;
        private int m_NumberBarOnWidth;
        private int m_NumberBarOnThickness;
        private Rebar m_StirrupRebar;
        private Rebar m_LongRebar;
        private Hook m_StirrupHook;
        private Hook m_StudHook;
        private Hook m_LongHook;


        /// <summary>
        /// Constructor by default
        /// </summary>
        public SeismicReinforcement()
        {
            Clear();
        }


        /// <summary>
        /// Type<br/>
        /// <br />
        /// Description:<br />
        /// Reinforcement type.
        /// </summary>
        public SeismicType Type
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

        /// <summary>
        /// Checked<br/>
        /// <br />
        /// Description:<br />
        /// The Formulation will be added if set to true.<br />
        /// 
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
        /// Width<br />
        /// <br />
        /// Description:<br />
        /// The width value of the wall.<br />
        ///  - If the Formulation 4.2.16 is used, the same <see cref="SpacingBar1">(spacing)</see> 
        ///    spacing is used.<br />
        ///  - If the Formula 4.2.17 is used, the distance is used between the <see cref="Bar">bar</see> 
        ///    and the <see cref="SpacingBar2">closing stirrup</see>.
        /// </summary>
        public double Width
        {
            get
            {
                return m_Width;
            }
            set
            {
                m_Width = value;
            }
        }

        /// <summary>
        /// Space<br />
        /// <br />
        /// Description:<br />
        /// The length in which vertical or inclined Formulation 4.2.79 are applied.<br />
        /// The decision to apply the Formulation 4.2.18, even in the case of the 
        /// number of hooked bars <see cref="NumberBarWidth">equal to two</see> is stated 
        /// by the regulation in which the discontinuity close to the 
        /// foundation is greater than or equal to 10 cm.<br />
        /// Conversely, the increase in the length of the wall is less than or 
        /// equal to 10 cm, Formulation 4.2.79, with <see cref="NumberBarWidth">two hooks</see>, 
        /// is advised.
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
        /// NumberBarWidth<br />
        /// <br />
        /// Description:<br />
        /// Number of bars in the width.
        /// </summary>
        public int NumberBarWidth
        {
            get
            {
                return m_NumberBarOnWidth;
            }
            set
            {
                m_NumberBarOnWidth = value;
            }
        }

        /// <summary>
        /// NumberBarThickness<br />
        /// <br />
        /// Description:<br />
        /// Number of bars in the thickness.
        /// </summary>
        public int NumberBarThickness
        {
            get
            {
                return m_NumberBarOnThickness;
            }
            set
            {
                m_NumberBarOnThickness = value;
            }
        }

        /// <summary>
        /// BarStirrup<br />
        /// <br />
        /// Description:<br />
        /// Reinforcement stirrup.
        /// </summary>
        public Rebar BarStirrup
        {
            get
            {
                return m_StirrupRebar;
            }
            set
            {
                m_StirrupRebar = value;
            }
        }

        /// <summary>
        /// BarLonguitudinal<br />
        /// <br />
        /// Description:<br />
        /// Reinforcement longitudinal.
        /// </summary>
        public Rebar BarLonguitudinal
        {
            get
            {
                return m_LongRebar;
            }
            set
            {
                m_LongRebar = value;
            }
        }

        /// <summary>
        /// HookStirrup<br />
        /// <br />
        /// Description:<br />
        /// Hook used for the stirrup reinforcement.
        /// </summary>
        public Hook HookStirrup
        {
            get
            {
                return m_StirrupHook;
            }
            set
            {
                m_StirrupHook = value;
            }
        }

        /// <summary>
        /// HookLongitudinal<br />
        /// <br />
        /// Description:<br />
        /// Hook used for the longitudinal reinforcement.
        /// </summary>
        public Hook HookLongitudinal
        {
            get
            {
                return m_LongHook;
            }
            set
            {
                m_LongHook = value;
            }
        }

        /// <summary>
        /// HookStud<br />
        /// <br />
        /// Description:<br />
        /// Hook used for the stud reinforcement.
        /// </summary>
        public Hook HookStud
        {
            get
            {
                return m_StudHook;
            }
            set
            {
                m_StudHook = value;
            }
        }


        /// <summary>
        /// Empties all fields
        /// </summary>
        public void Clear()
        {
            m_Checked = false;
            m_Type = SeismicType.SingleStirrup;
            m_Width = 0.0;
            m_Space = 0.0;
            m_NumberBarOnWidth = 0;
            m_NumberBarOnThickness = 0;
            m_StirrupRebar = null;
            m_LongRebar = null;
            m_StirrupHook = null;
            m_StudHook = null;
            m_LongHook = null;
        }
    }
}
