/*
 * Describes wall dowels: a dowel type for the left, right and top sides, in-wall and out-of-wall
 * lengths for each side, and horizontal and vertical bars and hooks. The constructor calls Clear,
 * which sets all three types to NoDowels, every length to zero and every bar and hook reference to
 * null. Properties store values and references directly, with no checks that a length fits the
 * chosen type.
 */
namespace REX.API.Reinforcement.Wall
{
    public class Dowel
    {

        private DowelType m_TypeLeft;
        private DowelType m_TypeRight;
        private DowelType m_TypeTop;
        /// <summary>
        /// m_Ll backs HorizontalLeftLengthOutWall and m_Lr backs HorizontalLeftLengthInWall.
        /// </summary>
        private double m_Ll;
        private double m_Lr;
        /// <summary>
        /// m_Rl backs HorizontalRightLengthInWall and m_Rr backs HorizontalRightLengthOutWall, so
        /// match these fields by property, not by their second letter.
        /// </summary>
        private double m_Rl;
        private double m_Rr;
        /// <summary>
        /// m_Tt backs VerticalTopLengthOutWall and m_Tb backs VerticalTopLengthInWall.
        /// </summary>
        private double m_Tt;
        private double m_Tb;
        private Rebar m_HorizontalBar;
        private Rebar m_VerticalBar;
        private Hook m_HorizontalHook;
        private Hook m_VerticalHook;


        /// <summary>
        /// Reuses Clear so that new and cleared objects start identical.
        /// </summary>
        public Dowel()
        {
            Clear();
        }

        public DowelType TypeLeft
        {
            get
            {
                return m_TypeLeft;
            }

            set
            {
                m_TypeLeft = value;
            }
        }

        public DowelType TypeRight
        {
            get
            {
                return m_TypeRight;
            }

            set
            {
                m_TypeRight = value;
            }
        }

        public DowelType TypeTop
        {
            get
            {
                return m_TypeTop;
            }

            set
            {
                m_TypeTop = value;
            }
        }

        public double HorizontalLeftLengthOutWall
        {
            get
            {
                return m_Ll;
            }

            set
            {
                m_Ll = value;
            }
        }

        public double HorizontalLeftLengthInWall
        {
            get
            {
                return m_Lr;
            }

            set
            {
                m_Lr = value;
            }
        }

        public double HorizontalRightLengthOutWall
        {
            get
            {
                return m_Rr;
            }

            set
            {
                m_Rr = value;
            }
        }

        public double HorizontalRightLengthInWall
        {
            get
            {
                return m_Rl;
            }

            set
            {
                m_Rl = value;
            }
        }

        public double VerticalTopLengthInWall
        {
            get
            {
                return m_Tb;
            }

            set
            {
                m_Tb = value;
            }
        }
        public double VerticalTopLengthOutWall
        {
            get
            {
                return m_Tt;
            }

            set
            {
                m_Tt = value;
            }
        }

        /// <summary>
        /// Holds the assigned Rebar by reference, so edits made through it reach every other holder
        /// of that object.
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
        /// Returns the object to its starting state for reuse: NoDowels on every side and zero
        /// lengths. References are dropped, so callers must assign bars and hooks again before
        /// reading them.
        /// </summary>
        public void Clear()
        {
            m_TypeLeft = DowelType.NoDowels;
            m_TypeRight = DowelType.NoDowels;
            m_TypeTop = DowelType.NoDowels;
            m_Ll = 0.0;
            m_Lr = 0.0;
            m_Rl = 0.0;
            m_Rr = 0.0;
            m_Tt = 0.0;
            m_Tb = 0.0;
            m_HorizontalBar = null;
            m_VerticalBar = null;
            m_HorizontalHook = null;
            m_VerticalHook = null;
        }
    }

}
