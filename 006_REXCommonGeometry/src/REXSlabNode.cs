using System.Collections.Generic;

namespace REX.Common.Geometry
{
    /// <summary>
    /// A <see cref="REXSlabNode"/> is the simplest point, it can be alone or related to a contour, and is a holder of x, y.
    /// Two nodes are compared with the marker and also with the x and y coords
    /// </summary>
    public class REXSlabNode : REXSlabModelElement
    {
        private REXxyz m_Coords2D;
        private List<REXSlabEdge> m_ParentEdgesList;
        private List<REXSlabContour> m_ParentContourList;
        private bool m_Characteristic;
        #region Attributes
        /// <summary>
        /// Gets or sets the <see cref="REXxyz"/>,  the value of the node, coordinates x,y using the z as 0.
        /// </summary>
        public REXxyz Coords2D
        {
            get { return m_Coords2D; }
            set { m_Coords2D = value; }
        }
        /// <summary>
        /// Gets or sets the parent edges list.
        /// </summary>
        public List<REXSlabEdge> ParentEdgesList
        {
            get { return m_ParentEdgesList; }
            set { m_ParentEdgesList = value; }
        }

        /// <summary>
        /// Gets or sets the parent contours list.
        /// </summary>
        public List<REXSlabContour> ParentContourList
        {
            get { return m_ParentContourList; }
            set { m_ParentContourList = value; }
        }
        /// <summary>
        /// true if is a characteristic Node.
        /// </summary>
        public bool Characteristic
        {
            get { return m_Characteristic; }
            set { m_Characteristic = value; }
        }
        public REXxyz CoverCoords { get; set; }
        #endregion
        #region Constructors
        /// <summary>
        /// Constructor of the rexSlabNode
        /// </summary>
        /// <param name="slab">parent Slab <see cref="REXSlabModel"/></param>
        /// <param name="point">the <see cref="REXxyz"/> to create</param>
        /// <param name="marker">the id or marker</param>
        public REXSlabNode(REXSlabModel slab, REXxyz point, int marker) :
            base(slab, marker)
        {
            Coords2D = point;
            ParentEdgesList = new List<REXSlabEdge>();
            ParentContourList = new List<REXSlabContour>();
            ElementType = EElementType.node;
        }

        public REXSlabNode(REXSlabModel slab, REXxyz point, int marker, bool visible) :
           base(slab, marker)
        {
            Coords2D = point;
            ParentEdgesList = new List<REXSlabEdge>();
            ParentContourList = new List<REXSlabContour>();
            ElementType = EElementType.node;
        }

        public REXSlabNode(REXSlabModel slab) :
          base(slab)
        {
            ParentEdgesList = new List<REXSlabEdge>();
            ParentContourList = new List<REXSlabContour>();
            ElementType = EElementType.node;
        }
        #endregion

        public override REXSlabModelElement GetParent()
        {
            return this;
        }
        /// <summary>
        /// Deletes this node and all the <see cref="REXSlabEdge"/> where the node appears.
        /// </summary>
        public override void DeleteMe()
        {   //Work the other way around is safer IMPORTANT if not may be contour with only one edge, trying to delete that Edge
            List<REXSlabEdge> edgesList = new List<REXSlabEdge>();
            edgesList.AddRange(ParentEdgesList);
            foreach (REXSlabEdge edge in edgesList)
            {
                edge.DeleteMe();
                edge.ParentContour.NodesList.Remove(this);
                if(edge.ParentContour.NodesList.Count == 0)
                {
                    edge.ParentContour.DeleteMe();
                }
                else
                {
                    edge.ParentContour.RestoreEdges();
                }
            }
            ParentSlab.NodesList.Remove(this);
        }
        /// <summary>
        /// Deletes all the edges in a contour, and one edge if it is the last one of the node
        /// </summary>
        /// <param name="contour"><see cref="REXSlabContour"/></param>
        public void DeleteMe(REXSlabContour contour)
        {
            for (int cont = 0; cont < ParentEdgesList.Count; )
            {
                if (ParentEdgesList[cont].ParentContour == contour)
                {
                    REXSlabEdge edge = ParentEdgesList[cont];
                    edge.DeleteMe();
                    ParentEdgesList.Remove(edge);
                }
                else
                {
                    cont++;
                }
            }
            ParentContourList.Remove(contour);
            if (ParentEdgesList.Count == 0)
            {
                DeleteMe();
            }
        }
        /// <summary>
        /// Gets the 3D point with the transform applied, is a little bit slow so use with care
        /// </summary>
        /// <returns></returns>
        public REXxyz GetCoords3D()
        {
            return (new REXxyz(REXGeometry.TransformSinglePt2Global(Coords2D.getDblArray(), ParentSlab.TranformSlab)));
        }

        /// <summary>
        /// Clears all the pointers in the memory, the node must be deleted soon
        /// </summary>
        public override void Clear()
        {
            ParentEdgesList.Clear();
            ParentContourList.Clear();
        }

        /// <summary>
        /// compares two points
        /// </summary>
        /// <param name="point">point to comparte</param>
        /// <returns>A boolean</returns>
        public bool CompareWithMe(REXxyz point)
        {
            return (REXGeometry.PointsAreAlmostEqual(point.getDblArray(), Coords2D.getDblArray()));
        }

        /// <summary>
        /// compares two points using cover corrds
        /// </summary>
        /// <param name="point">point to comparte</param>
        /// <returns>A boolean</returns>
        public bool CompareWithMeCoverCoords(REXxyz point)
        {
            return (REXGeometry.PointsAreAlmostEqual(point.getDblArray(), CoverCoords.getDblArray()));
        }
    }
}
