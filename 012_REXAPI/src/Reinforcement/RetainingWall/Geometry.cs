using System.Linq;

namespace REX.API.Reinforcement.RetainingWall
{
    public class Geometry
    {
    private WallShapeType m_WallShape;
    private bool m_WallBent;
    private bool m_FootBent;
    private double m_ShapeH;
    private double m_ShapeB;
    private double m_ShapeBeta ;
    private double m_ShapeAlpha;
    private double m_ShapeL;
    private double m_ShapeBw;
    private double m_ShapeGw1;
    private double m_ShapeGw2;

    private FootShapeType m_FootShape;
    private bool m_Key;
    private double m_FootShapeGf1;
    private double m_FootShapeGf2;
    private double m_FootShapeGf3;
    private double m_FootShapeGf4;
    private double m_FootShapeHk;
    private double m_FootShapeBk;
    private double m_FootShapeGk;

    private int m_ShelvesCount;
    private double m_Shelf1Hs1;
    private double m_Shelf1Bs1;
    private double m_Shelf1Gs1;
    private double m_Shelf2Hs2;
    private double m_Shelf2Bs2 ;
    private double m_Shelf2Gs2;
    private double m_Shelf3Hs3;
    private double m_Shelf3Bs3;
    private double m_Shelf3Gs3;

        /// <summary>
        /// The Geometry
        /// </summary>
        public Geometry()
        {
            Clear();
        }

        /// <summary>
        /// Reset the data
        /// </summary>
        public void Clear()
        {
            m_WallShape = WallShapeType.Rectangular;
            m_WallBent = false;
            m_FootBent = false;
            m_ShapeH = 0.0;
            m_ShapeB = 0.0;
            m_ShapeBeta = 0.0;
            m_ShapeAlpha = 0.0;
            m_ShapeL = 0.0;
            m_ShapeBw = 0.0;
            m_ShapeGw1 = 0.0;
            m_ShapeGw2 = 0.0;
            
            m_FootShape = FootShapeType.Rectangular;
            m_Key = false;
            m_FootShapeGf1 = 0.0;
            m_FootShapeGf2 = 0.0;
            m_FootShapeGf3 = 0.0;
            m_FootShapeGf4 = 0.0;
            m_FootShapeHk = 0.0;
            m_FootShapeBk = 0.0;
            m_FootShapeGk = 0.0;

            m_ShelvesCount = 0;
            m_Shelf1Hs1 = 0.0;
            m_Shelf1Bs1 = 0.0;
            m_Shelf1Gs1 = 0.0;
            m_Shelf2Hs2 = 0.0;
            m_Shelf2Bs2 = 0.0;
            m_Shelf2Gs2 = 0.0;
            m_Shelf3Hs3 = 0.0;
            m_Shelf3Bs3 = 0.0;
            m_Shelf3Gs3 = 0.0;
        }


        /// <summary>
        /// Defines the wall shape (between Rectangular shape and Trapezoidal shape)
        /// </summary>
        public WallShapeType WallShape
        {
            get
            {
                return m_WallShape;
            }
            set
            {
                m_WallShape = value;
            }
        }

        /// <summary>
        /// Defines whether the wall is tilted in one direction or not
        /// </summary>
        public bool WallBent
        {
            get
            {
                return m_WallBent;
            }
            set
            {
                m_WallBent = value;
            }
        }

        /// <summary>
        /// Defines whether the foundation is tilted towards the terrain or not
        /// </summary>
        public bool FootBent
        {
            get
            {
                return m_FootBent;
            }
            set
            {
                m_FootBent = value;
            }
        }

        /// <summary>
        /// Defines the H height of the wall in centimeters
        /// </summary>
        public double Height
        {
            get
            {
                return m_ShapeH;
            }
            set
            {
                m_ShapeH = value;
            }
        }

        /// <summary>
        /// Defines the width B of the wall in centimeters
        /// </summary>
        public double Width
        {
            get
            {
                return m_ShapeB;
            }
            set
            {
                m_ShapeB = value;
            }
        }

        /// <summary>
        /// Defines the angle of the rear shoe if the wall is tilted towards the land
        /// </summary>
        public double Beta
        {
            get
            {
                return m_ShapeBeta;
            }
            set
            {
                m_ShapeBeta = value;
            }
        }

        /// <summary>
        /// Defines the angle of the rear side tilt of the wall
        /// </summary>
        public double Alpha
        {
            get
            {
                return m_ShapeAlpha;
            }
            set
            {
                m_ShapeAlpha = value;
            }
        }

        /// <summary>
        /// Defines the length L of the wall
        /// </summary>
        public double Length
        {
            get
            {
                return m_ShapeL;
            }
            set
            {
                m_ShapeL = value;
            }
        }
        
        /// <summary>
        /// Defines the Bw dimension of the wall
        /// </summary>
        public double FoundationLeftSideWidth
        {
            get
            {
                return m_ShapeBw;
            }
            set
            {
                m_ShapeBw = value;
            }
        }

        /// <summary>
        /// Defines the upper horizontal width Gw1 of the wall
        /// </summary>
        public double TopWallWidth
        {
            get
            {
                return m_ShapeGw1;
            }
            set
            {
                m_ShapeGw1 = value;
            }
        }

        /// <summary>
        /// Defines the lower horizontal width Gw2 of the wall
        /// </summary>
        public double BottomWallWidth
        {
            get
            {
                return m_ShapeGw2;
            }
            set
            {
                m_ShapeGw2 = value;
            }
        }

        /// <summary>
        /// Defines the foundation shape
        /// </summary>
        public FootShapeType FootShape
        {
            get
            {
                return m_FootShape;
            }
            set
            {
                m_FootShape = value;
            }
        }

        /// <summary>
        /// Defines whether the foundation has the key to settlement
        /// </summary>
        public bool Key
        {
            get
            {
                return m_Key;
            }
            set
            {
                m_Key = value;
            }
        }

        /// <summary>
        /// Defines the vertical height Gf1 of the left side of the foundation
        /// </summary>
        public double LeftFoundationHeight
        {
            get
            {
                return m_FootShapeGf1;
            }
            set
            {
                m_FootShapeGf1 = value;
            }
        }

        /// <summary>
        /// Defines the vertical height Gf3 of the left side of the foundation 
        /// at the wall intersection point
        /// </summary>
        public double LeftFoundationHeightNearWall
        {
            get
            {
                return m_FootShapeGf3;
            }
            set
            {
                m_FootShapeGf3 = value;
            }
        }

        /// <summary>
        /// Defines the vertical height Gf2 of the right side of the foundation
        /// </summary>
        public double RightFoundationHeight
        {
            get
            {
                return m_FootShapeGf2;
            }
            set
            {
                m_FootShapeGf2 = value;
            }
        }

        /// <summary>
        /// Defines the vertical height Gf4 of the right side of the foundation 
        /// at the wall intersection point
        /// </summary>
        public double RightFoundationHeightNearWall
        {
            get
            {
                return m_FootShapeGf4;
            }
            set
            {
                m_FootShapeGf4 = value;
            }
        }

        /// <summary>
        /// Defines the height Hk of the key
        /// </summary>
        public double KeyHeight
        {
            get
            {
                return m_FootShapeHk;
            }
            set
            {
                m_FootShapeHk = value;
            }
        }

        /// <summary>
        /// Defines the width Gk of the key
        /// </summary>
        public double KeyWidth
        {
            get
            {
                return m_FootShapeGk;
            }
            set
            {
                m_FootShapeGk = value;
            }
        }

        /// <summary>
        /// Defines the distance Bk between the key and the wall
        /// </summary>
        public double KeyDistance
        {
            get
            {
                return m_FootShapeBk;
            }
            set
            {
                m_FootShapeBk = value;
            }
        }

        /// <summary>
        /// Defines the number of ledges present on the back of the wall
        /// </summary>
        public int ShelfCount
        {
            get
            {
                return m_ShelvesCount;
            }
            set
            {
                m_ShelvesCount = value;
            }
        }

        /// <summary>
        /// Defines the distance of the Hs1 of the first ledge from the intrados of the foundation
        /// </summary>
        public double ShelfDistance1
        {
            get
            {
                return m_Shelf1Hs1;
            }
            set
            {
                m_Shelf1Hs1 = value;
            }
        }

        /// <summary>
        /// Defines the Gs1 height of the first ledge
        /// </summary>
        public double ShelfHeight1
        {
            get
            {
                return m_Shelf1Gs1;
            }
            set
            {
                m_Shelf1Gs1 = value;
            }
        }

        /// <summary>
        /// Defines the Bs1 width of the first ledge
        /// </summary>
        public double ShelfWidth1
        {
            get
            {
                return m_Shelf1Bs1;
            }
            set
            {
                m_Shelf1Bs1 = value;
            }
        }

        /// <summary>
        /// Defines the distance of the Hs2 of the second ledge from the intrados of the foundation
        /// </summary>
        public double ShelfDistance2
        {
            get
            {
                return m_Shelf2Hs2;
            }
            set
            {
                m_Shelf2Hs2 = value;
            }
        }

        /// <summary>
        /// Defines the Gs2 height of the second ledge
        /// </summary>
        public double ShelfHeight2
        {
            get
            {
                return m_Shelf2Gs2;
            }
            set
            {
                m_Shelf2Gs2 = value;
            }
        }

        /// <summary>
        /// Defines the Bs2 width of the second ledge
        /// </summary>
        public double ShelfWidth2
        {
            get
            {
                return m_Shelf2Bs2;
            }
            set
            {
                m_Shelf2Bs2 = value;
            }
        }

        /// <summary>
        /// Defines the distance of the Hs3 of the third ledge from the intrados of the foundation
        /// </summary>
        public double ShelfDistance3
        {
            get
            {
                return m_Shelf3Hs3;
            }
            set
            {
                m_Shelf3Hs3 = value;
            }
        }

        /// <summary>
        /// Defines the third ledge height Gs3
        /// </summary>
        public double ShelfHeight3
        {
            get
            {
                return m_Shelf3Gs3;
            }
            set
            {
                m_Shelf3Gs3 = value;
            }
        }

        /// <summary>
        /// Defines the third ledge width Bs3
        /// </summary>
        public double ShelfWidth3
        {
            get
            {
                return m_Shelf3Bs3;
            }
            set
            {
                m_Shelf3Bs3 = value;
            }
        }
    }
}
