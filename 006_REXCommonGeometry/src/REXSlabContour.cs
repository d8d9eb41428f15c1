using System;
using System.Collections.Generic;

namespace REX.Common.Geometry
{
    /// <summary>
    /// Defines the type of Vertices that builds a <see cref="REXSlabContour"/>.
    /// </summary>
    public enum EContourType { Contour, Hole, Main, Segment, Support };
    /// <summary>
    /// Defines a series of nodes and edges building a porch that can to delimit a <see cref="REXSlabContour"/> or Hole in a <see cref="REXSlabContour"/>.
    /// If it is a <see cref="REXSlabContour"/> the contour have to be defined in clockwise sense.
    /// </summary>
    public class REXSlabContour : REXSlabModelElement
    {
        public List<REXSlabNode> m_NodesList;

        public List<REXSlabEdge> m_EdgesList;

        public EContourType m_ContourType;

        public bool m_Closed;
        /// <summary>
        /// Gets or sets the Nodes list <see cref="REXSlabNode"/>.This is the list of Corners
        /// </summary>
        public List<REXSlabNode> NodesList
        {
            get { return m_NodesList; }
            set { m_NodesList = value; }
        }
        /// <summary>
        /// Gets or sets the edges list <see cref="REXSlabEdge"/>
        /// </summary>
        public List<REXSlabEdge> EdgesList
        {
            get { return m_EdgesList; }
            set { m_EdgesList = value; }
        }
        /// <summary>
        /// Gets the <see cref="REXSlabEdge"/> that closses the contour if the <see cref="REXSlabEdge"/> can't be closed this is it.
        /// </summary>
        public REXSlabEdge ClosingEdge
        {
            get
            {
                if ((EdgesList.Count) > 0 && (m_Closed))
                {
                    return EdgesList[EdgesList.Count - 1];
                }
                else
                {
                    return null;
                }
            }
        }
        /// <summary>
        /// Gets or sets the Type  of the <see cref="REXSlabContour"/> <see cref="EContourType"/>
        /// </summary>
        public EContourType ContourType
        {
            get { return m_ContourType; }
            set { m_ContourType = value; }
        }
        /// <summary>
        /// Gets or sets if the <see cref="REXSlabContour"/> is closed.
        /// </summary>
        public bool Closed
        {
            get { return m_Closed; }
            set { m_Closed = value; }
        }
        #region Constructors

        /// <summary>
        /// Constructor of the <see cref="REXSlabContour"/> with a Parent Slab <see cref="REXSlabModel"/>, the contour type and the marker or id.
        /// </summary>
        /// <param name="slab">The parent Slab <see cref="REXSlabModel"/> </param>
        /// <param name="contourType">The <see cref="EContourType"/> of the contour</param>
        /// <param name="marker">The Marker od Id of the  <see cref="REXSlabContour"/></param>
        public REXSlabContour(REXSlabModel slab, EContourType contourType, int marker) :
            base(slab, marker)
        {
            NodesList = new List<REXSlabNode>();
            EdgesList = new List<REXSlabEdge>();
            ContourType = contourType;
            switch (contourType)
            {
                case EContourType.Hole:
                    ElementType = EElementType.hole;
                    break;
                case EContourType.Main:
                case EContourType.Contour:
                    ElementType = EElementType.contour;
                    break;
                case EContourType.Segment:
                    ElementType = EElementType.segment;
                    break;
            }
        }
        /// <summary>
        /// Constructor of the <see cref="REXSlabContour"/> with a Parent Slab <see cref="REXSlabModel"/>.
        /// </summary>
        /// <param name="slab">The parent Slab <see cref="REXSlabModel"/> </param>
        public REXSlabContour(REXSlabModel slab) :
            base(slab)
        {
            NodesList = new List<REXSlabNode>();
            EdgesList = new List<REXSlabEdge>();
            ElementType = EElementType.contour;
        }
        #endregion
        public override void Clear() 
        {
            NodesList.Clear();
            EdgesList.Clear();
            //Clear Base
            base.Clear();
        }
        /// <summary>
        /// Checks if a point is inside me
        /// </summary>
        /// <param name="pt"><see cref="REXxyz"/></param>
        /// <returns></returns>
        public bool IsPointInsideMe(REXxyz pt)
        {
            return REXGeometry.InsideObjectXY(GetXYZArray(), pt.getDblArray());
        }
        /// <summary>
        /// Checks if a point is inside the contour made from cover copordinates
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public bool IsPointInsideMeCoverCoords(REXxyz pt)
        {
            return REXGeometry.InsideObjectXY(GetXYZArrayCoverCoords(), pt.getDblArray());
        }
        /// <summary>
        /// Verify if a point is in any of my <see cref="REXSlabEdge"/>
        /// </summary>
        /// <param name="pt"><see cref="REXxyz"/></param>
        /// <returns></returns>
        public bool IsPointOnEdge(REXxyz pt)
        {
            foreach (REXSlabEdge ed in EdgesList)
            {
                if (ed.IsPointOnEdge(pt))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Verify if a point is in any of my <see cref="REXSlabEdge"/> with cover cordinates
        /// </summary>
        /// <param name="pt"><see cref="REXxyz"/></param>
        /// <returns></returns>
        public bool IsPointOnEdgeCoverCoords(REXxyz pt)
        {
            foreach (REXSlabEdge ed in EdgesList)
            {
                if (ed.IsPointOnEdgeCoverCoords(pt))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Check if a <see cref="REXSlabContour"/> is inside me, if all his nodes are inside me
        /// </summary>
        /// <param name="contour"><see cref="REXSlabContour"/></param>
        /// <returns>A boolean</returns>
        public bool IsContourInsideMe(REXSlabContour contour)
        {
            foreach (REXSlabNode node in contour.NodesList)
            {
                if (!IsPointInsideMe(node.Coords2D))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Check if all the points of a list are inside me
        /// </summary>
        /// <param name="pointList">List of <see cref="REXxyz"/></param>
        /// <returns>A boolean</returns>
        public bool IsContourInsideMe(List<REXxyz> pointList)
        {
            foreach (REXxyz point in pointList)
            {
                if (!IsPointInsideMe(point))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Check if a line is crossing any of my edges
        /// </summary>
        /// <param name="pt1"></param>
        /// <param name="pt2"></param>
        /// <returns></returns>
        public bool IsLineCrossingMe(REXxyz pt1, REXxyz pt2)
        {
            REXxyz point;
            foreach (REXSlabEdge ed in EdgesList)
            {
                if (ed.IsLineCrossingMe(pt1, pt2, out point))
                {
                    return true;
                }
            }
            return false;
        }


        public override REXSlabModelElement GetParent()
        {
            return this;
        }
        /// <summary>
        /// add a <see cref="REXSlabNode"/> to the <see cref="REXSlabContour"/>, always is added to the end of the <see cref="REXSlabContour"/>
        /// the process of add a node is as follows,  the node is added to the list, an edge is formed joining the two last nodes, and this new <see cref="REXSlabEdge"/>
        /// is added to the list , if there is a <see cref="REXSlabEdge"/> forming the contour will be deleted
        /// Creates a new node,  to create the node it is neccesary to create a new point, it is possible to make this process based in the current point
        /// for example, node.point.x = 0.3 and the process is to move then node.point.x+=0.1 ?integrity is not preserved becouse the node is still the same.
        /// instead this node must be removed and a new node created on the place where it has to be,  because the process id time demanding there are to options
        /// createNewNode forces a new node, but when this is true the process will end on a non closed entity (Slab Edit)
        /// trying to find a node in the new point, and if it found it add this node, but if this node is a node within the contour it will created a new point.
        /// Normally it should be enough if I search only in my nodes for performance, but I doesn't have the change to edit another edge edited before.
        /// </summary>
        /// <param name="point"> new point to create the <see cref="REXSlabNode"/> </param>
        /// <param name="createNewPoint">,  </param>
        /// <returns>The <see cref="REXSlabNode"/> created</returns>
        public REXSlabNode AddNode(REXxyz point, bool createNewPoint)
        {
            REXSlabNode node;
            //Create NewPoint orc Get Existing Point
            if (createNewPoint)
            {
                node = ParentSlab.AddFreeNode(point, ContextId);    //Free  :  to ignore parent contour
            }
            else
            {
                node = ParentSlab.GetNode(point);
            }
            //If the node it is null either from search or from new create a newnode with the same ID as other created
            if (node == null)
            {
                node = ParentSlab.AddFreeNode(point, ContextId);
            }
            else    //The node is not null
            {
                //But the node already in the contour
                if (NodesList.Contains(node))
                {   //is not allowed add a Node to the same contour twice
                    node = ParentSlab.AddFreeNode(point);
                }
            }
            //the node can continou being a  existing node, but his parent contour must change
            //Create the node,  create a new edge and add the points to the EdgesList and NodesList
            if (!node.ParentContourList.Contains(this))
            {
                node.ParentContourList.Add(this);
            }
            NodesList.Add(node);
            node.Characteristic = true;
            if (NodesList.Count > 1)
            {
                //new edge is the edge between the last point and the node added
                REXSlabEdge newEdge = new REXSlabEdge(this, NodesList[NodesList.Count - 2], node, ++ParentSlab.EdgesFreeNumber);
                newEdge.ContextId = ContextId;
                BeforeEdgeAdd();    //Kill the Closing edge and make the Contour not Closed
                EdgesList.Add(newEdge);
                ParentSlab.EdgesList.Add(newEdge);
                NodesList[NodesList.Count - 2].ParentEdgesList.Add(newEdge);
                node.ParentEdgesList.Add(newEdge);
            }
            return node;
        }

        /// <summary>
        /// Add a node to the current edge in the operation
        /// </summary>
        /// <param name="point"></param>
        /// <param name="characteristicPoint"></param>
        /// <param name="createNewPoint"></param>
        public REXSlabNode AddNode2CurrentEdge(REXxyz point, bool characteristicPoint = false, bool createNewPoint = false)
        {
            REXSlabNode node;
            //Create NewPoint orc Get Existing Point
            if (createNewPoint)
            {
                node = ParentSlab.AddFreeNode(point, ContextId);    //Free  :  to ignore parent contour
            }
            else
            {
                node = ParentSlab.GetNode(point);
            }
            //If the node it is null either from search or from new create a new node
            if (node == null)
            {
                node = ParentSlab.AddFreeNode(point, ContextId);
            }
            else    //The node is not null
            {
                //But the node already in the contour
                if (NodesList.Contains(node))
                {   //is not allowed add a Node to the same contour twice
                    return null; //Problems 
                }
            }
            //the node can continou being a  existing node, but his parent contour must change
            //Create the node,  create a new edge and add the points to the EdgesList and NodesList
            if (!node.ParentContourList.Contains(this))
            {
                node.ParentContourList.Add(this);
            }
            NodesList.Add(node);
            REXSlabEdge newEdge;
            if (EdgesList.Count > 0)
            {
                newEdge = EdgesList[EdgesList.Count - 1];
            }
            else
            {
                newEdge = new REXSlabEdge(this, ++ParentSlab.EdgesFreeNumber);
                newEdge.ContextId = ContextId;
                EdgesList.Add(newEdge);
                ParentSlab.EdgesList.Add(newEdge);
            }

            node.ParentEdgesList.Add(newEdge);
            newEdge.NodesList.Add(node);

            if (characteristicPoint)
            {
                node.Characteristic = true;
            }
            return node;
        }
        /// <summary>
        /// Starts a new <see cref="REXSlabEdge"/> with all the needed properties.
        /// </summary>
        public REXSlabEdge StartNewEdge()
        {
            REXSlabEdge startedEdge = new REXSlabEdge(this, ++ParentSlab.EdgesFreeNumber);
            startedEdge.ContextId = ContextId;
            if (NodesList.Count > 0)
            {
                startedEdge.NodesList.Add(NodesList[NodesList.Count - 1]);
                NodesList[NodesList.Count - 1].ParentEdgesList.Add(startedEdge);
            }
            BeforeEdgeAdd();    //Kill the Closing edge and make the Contour not Closed
            EdgesList.Add(startedEdge);
            ParentSlab.EdgesList.Add(startedEdge);
            return startedEdge;
        }

        /// <summary>
        /// Gets an existing <see cref="REXSlabEdge"/> in me, the points can be in either direction
        /// </summary>
        /// <param name="point1">First <see cref="REXxyz"/></param>
        /// <param name="point2">End <see cref="REXxyz"/></param>
        /// <returns>The <see cref="REXSlabEdge"/> found or null it isn't in me</returns>
        public REXSlabEdge GetEdge(REXxyz point1, REXxyz point2)
        {
            foreach (REXSlabEdge edge in EdgesList)
            {
                if (edge.NodesList.Count == 2)
                {
                    if (REXGeometry.PointsAreAlmostEqual(edge.NodeStart.Coords2D.getDblArray(), point1.getDblArray()))
                    {
                        if (!REXGeometry.PointsAreAlmostEqual(edge.NodeEnd.Coords2D.getDblArray(), point2.getDblArray()))
                        {
                            continue;
                        }
                        return edge;
                    }
                    else if ((REXGeometry.PointsAreAlmostEqual(edge.NodeStart.Coords2D.getDblArray(), point2.getDblArray())) && (REXGeometry.PointsAreAlmostEqual(edge.NodeEnd.Coords2D.getDblArray(), point1.getDblArray())))
                    {
                        return edge;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Get a point for the description, the center of the first <see cref="REXSlabEdge"/>
        /// </summary>
        /// <returns></returns>
        public REXxyz GetPointForDesc()
        {
            if (EdgesList.Count > 0)
            {
                return EdgesList[0].GetMyCenter();
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Get's a double array 
        /// For x,y,z,x1,y1,z1,...   z can be 0  the coordinates of the nodes of the contour
        /// </summary>
        /// <returns></returns>
        public double[] GetXYZArray()
        {
            double[] arr = new double[NodesList.Count * 3];
            int cont = 0;
            foreach (REXSlabNode node in NodesList)
            {
                arr[cont] = node.Coords2D.x;
                cont++;
                arr[cont] = node.Coords2D.y;
                cont++;
                arr[cont] = 0;
                cont++;
            }
            return arr;
        }

        /// <summary>
        /// Get's a double array 
        /// For x,y,z,x1,y1,z1,...   z can be 0  the coordinates of the nodes of the contour made from cover coords
        /// </summary>
        /// <returns></returns>
        public double[] GetXYZArrayCoverCoords()
        {
            double[] arr = new double[NodesList.Count * 3];
            int cont = 0;
            foreach (REXSlabNode node in NodesList)
            {
                arr[cont] = node.CoverCoords.x;
                cont++;
                arr[cont] = node.CoverCoords.y;
                cont++;
                arr[cont] = 0;
                cont++;
            }
            return arr;
        }
        /// <summary>
        /// What ever is deleted all the entities gets lost an we lost the edges, restore edges ensure that all the 
        /// nodes are connected with edges,  it is not secure in some situations
        /// </summary>
        public void RestoreEdges()
        {
            for (int cont = 0; cont < NodesList.Count; cont++)
            {
                if (ContourType == EContourType.Segment && cont == (NodesList.Count - 1))
                {
                    break;
                }
                int next;
                if (cont < NodesList.Count - 1)
                {
                    next = cont + 1;
                }
                else
                {
                    next = 0;
                }
                REXSlabEdge edge = GetEdge(NodesList[cont].Coords2D, NodesList[next].Coords2D);
                if (edge == null)
                {
                    edge = ParentSlab.GetEdge(NodesList[cont].Coords2D, NodesList[next].Coords2D);
                    if (edge == null)
                    {
                        edge = new REXSlabEdge(this, NodesList[cont], NodesList[next], ++ParentSlab.EdgesFreeNumber);
                        ParentSlab.EdgesList.Add(edge);
                    }
                    edge.ContextId = ContextId;  //Set the context to be’s identify a saparate element
                    if (!NodesList[cont].ParentEdgesList.Contains(edge))
                        NodesList[cont].ParentEdgesList.Add(edge);
                    if (!NodesList[next].ParentEdgesList.Contains(edge))
                        NodesList[next].ParentEdgesList.Add(edge);
                    EdgesList.Add(edge);
                }
            }
        }
        /// <summary>
        /// Deletes me, all the Edges and Nodes assciated to me
        /// </summary>
        public override void DeleteMe()
        {
            if (ContourType == EContourType.Main)
            {
                ParentSlab.Reset();
                return;
            }
            foreach (REXSlabNode node in NodesList)
            {
                node.DeleteMe(this);
            }
            ParentSlab.ContourList.Remove(this);
        }
        /// <summary>
        ///  Close the <see cref="REXSlabContour"/> ( usually a hole), triggered externally
        /// by double click.
        /// </summary>
        public void Close(bool closeWithCurrentEdge)
        {
            if (ContourType != EContourType.Segment)
            {
                if (NodesList.Count > 2)    //Can be a restrictive point but lest work like this,  a contour can't be created from two nodes
                {
                    if (ClosingEdge != null)
                    {
                        ClosingEdge.DeleteMe();
                    }
                    REXSlabEdge edge;
                    if (!closeWithCurrentEdge)
                    {
                        edge = new REXSlabEdge(this, NodesList[NodesList.Count - 1], NodesList[0], ++ParentSlab.EdgesFreeNumber);
                        edge.ContextId = ContextId;
                        EdgesList.Add(edge);
                        ParentSlab.EdgesList.Add(edge);
                    }
                    else
                    {
                        edge = EdgesList[EdgesList.Count - 1];
                        edge.NodesList.Add(NodesList[0]);
                    }
                    NodesList[NodesList.Count - 1].ParentEdgesList.Add(edge);
                    NodesList[0].ParentEdgesList.Add(edge);
                    Closed = true;
                }
            }
        }
        /// <summary>
        /// Delete the closing edge,  make the contour open and prepared to add a new edge
        /// </summary>
        private void BeforeEdgeAdd()
        {
            if (ClosingEdge != null)
            {
                ClosingEdge.DeleteMe();
            }
            m_Closed = false;
        }
        /// <summary>
        /// Check if the nodes ofthe Contour are CLockWise or not
        /// </summary>
        public bool IsContourClockWise()
        {
            List<REXxyz> nodeList = new List<REXxyz>();
            foreach (REXSlabNode node in NodesList)
            {
                nodeList.Add(node.Coords2D);
            }
            return (REXGeometry.OrientationXY(nodeList) == 1);
        }
    }
}
