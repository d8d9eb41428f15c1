using System;
using System.Collections.Generic;

namespace REX.Common.Geometry
{
    /// <summary>
    /// A <see cref="REXSlabEdge"/> must always be into a <see cref="REXSlabContour"/>, and must have a list of <see cref="REXSlabNode"/>
    /// the minimum two but it can have surely more because an edge can travel his focus.
    /// </summary>
    public class REXSlabEdge : REXSlabModelElement
    {
        private List<REXSlabNode> m_NodesList;
        private REXSlabContour m_ParentContour;
        /// <summary>
        /// Gets or sets the list of parent <see cref="REXSlabNode"/>
        /// </summary>
        public List<REXSlabNode> NodesList
        {
            get { return m_NodesList; }
            set { m_NodesList = value; }
        }
        /// <summary>
        /// Gets or sets the parent <see cref="REXSlabContour"/>
        /// </summary>
        public REXSlabContour ParentContour
        {
            get { return m_ParentContour; }
            set { m_ParentContour = value; }
        }
        /// <summary>
        /// Gets the Start node of the Edge, just a simplificacion to type less
        /// </summary>
        public REXSlabNode NodeStart { get { return NodesList[0]; } }
        /// <summary>
        /// Gets the End node of the Edge, just a simplificacion to type less
        /// </summary>
        public REXSlabNode NodeEnd { get { return NodesList[NodesList.Count - 1]; } }
        #region Constructors
        /// <summary>
        /// Constructor of a <see cref="REXSlabEdge"/> with his parent <see cref="REXSlabContour"/> and his two <see cref="REXSlabNode"/> and the id or marker.
        /// Normally use this constructor to build it because an edge must always have nodes.
        /// </summary>
        /// <param name="contour">The Parent <see cref="REXSlabContour"/></param>
        /// <param name="node1">the start <see cref="REXSlabNode"/></param>
        /// <param name="node2">the End <see cref="REXSlabNode"/></param>
        /// <param name="marker">The marker or id.</param>
        public REXSlabEdge(REXSlabContour contour, REXSlabNode node1, REXSlabNode node2, int marker) :
    base(contour.ParentSlab, marker)
        {
            ParentContour = contour;
            NodesList = new List<REXSlabNode>();
            NodesList.Add(node1);
            NodesList.Add(node2);
            ElementType = EElementType.edge;
        }
        /// <summary>
        /// Constructor of a <see cref="REXSlabEdge"/> with his parent <see cref="REXSlabContour"/>  the id or marker.
        /// </summary>
        /// <param name="contour">The Parent <see cref="REXSlabContour"/></param>
        /// <param name="marker">The marker or id.</param>
        public REXSlabEdge(REXSlabContour contour, int marker) :
      base(contour.ParentSlab, marker)
        {
            ParentContour = contour;
            NodesList = new List<REXSlabNode>();
            ElementType = EElementType.edge;
        }
        /// <summary>
        /// Same as the other constructor but inalways add a list, normally is used to create paralel edges
        /// </summary>
        /// <param name="contour"></param>
        /// <param name="marker"></param>
        /// <param name="nodesList"></param>
        public REXSlabEdge(REXSlabContour contour, int marker, List<REXSlabNode> nodesList)
            : base(contour.ParentSlab, marker)
        {
            ParentContour = contour;
            NodesList = nodesList ?? new List<REXSlabNode>();
            ElementType = EElementType.edge;
        }
        /// <summary>
        /// Contructor of a <see cref="REXSlabEdge"/> with Parent <see cref="REXSlabModel"/>.
        /// </summary>
        /// <param name="slab"></param>
        public REXSlabEdge(REXSlabModel slab)
            : base(slab)
        {
            NodesList = new List<REXSlabNode>();
            ElementType = EElementType.edge;
        }
        #endregion

        public override void Clear () 
        {
            NodesList.Clear();
            ParentContour.Clear();
        }
        /// <summary>
        ///  Checks if a point is on my edge,
        /// </summary>
        /// <param name="pt"><see cref="REXxyz"/> Point Target</param>
        /// <returns>true if is</returns>
        public bool IsPointOnEdge(REXxyz pt)
        {
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (REXGeometry.IsPointOnLine(NodesList[cont].Coords2D.getDblArray(), NodesList[cont + 1].Coords2D.getDblArray(), pt.getDblArray()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        ///  Checks if a point is on my edge, using the cover cordinates
        /// </summary>
        /// <param name="pt"><see cref="REXxyz"/> Point Target</param>
        /// <returns>true if is</returns>
        public bool IsPointOnEdgeCoverCoords(REXxyz pt)
        {
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (REXGeometry.IsPointOnLine(NodesList[cont].CoverCoords.getDblArray(), NodesList[cont + 1].CoverCoords.getDblArray(), pt.getDblArray()))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        ///  Check If a line is crossing any of my NodesList if it is 
        /// </summary>
        /// <param name="point1"><see cref="REXxyz"/> Point 1  line to check</param>
        /// <param name="point2"><see cref="REXxyz"/> Point 2 line to check</param>
        /// <param name="crossPoint">Return PointCross</param>
        /// <returns>true if is</returns>
        public bool IsLineCrossingMe(REXxyz point1, REXxyz point2, out REXxyz crossPoint)
        {
            double[] pointCross = new double[3];
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (REXGeometry.IsIntersectionLine3D(NodesList[cont].Coords2D.getDblArray(), NodesList[cont + 1].Coords2D.getDblArray(), point1.getDblArray(), point2.getDblArray(), true, out pointCross))
                {
                    crossPoint = new REXxyz(pointCross[0], pointCross[1]);
                    return true;
                }
            }
            crossPoint = new REXxyz();
            return false;
        }
        /// <summary>
        ///  Check If a line is crossing any of my NodesList if it is 
        /// </summary>
        /// <param name="point1"><see cref="REXxyz"/> Point 1  line to check</param>
        /// <param name="point2"><see cref="REXxyz"/> Point 2 line to check</param>
        /// <param name="crossPoint">Return PointCross, with cover coords</param>
        /// <returns>true if is</returns>
        public bool IsLineCrossingMeCoverCoords(REXxyz point1, REXxyz point2, out REXxyz crossPoint)
        {
            double[] pointCross = new double[3];
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (REXGeometry.IsIntersectionLine3D(NodesList[cont].CoverCoords.getDblArray(), NodesList[cont + 1].CoverCoords.getDblArray(), point1.getDblArray(), point2.getDblArray(), true, out pointCross))
                {
                    crossPoint = new REXxyz(pointCross[0], pointCross[1]);
                    return true;
                }
            }
            crossPoint = new REXxyz();
            return false;
        }
        /// <summary>
        ///  Check If a line is crossing any of my NodesList if it is,  
        ///  this method is done according to nodes
        /// </summary>
        /// <param name="point1"><see cref="REXxyz"/> Point 1  line to check</param>
        /// <param name="point2"><see cref="REXxyz"/> Point 2 line to check</param>
        /// <returns>A s<see cref="InterSectXYZ"/>,  the interect point, x, ydescription of points that buils a edge,  and the edge crossed</returns>
        public List<InterSectXYZ> IsLineCrossingMe(REXxyz point1, REXxyz point2)
        {
            double[] pointCross = new double[3];
            List<InterSectXYZ> returnList = new List<InterSectXYZ>();
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (REXGeometry.IsIntersectionLine3D(NodesList[cont].Coords2D.getDblArray(), NodesList[cont + 1].Coords2D.getDblArray(), point1.getDblArray(), point2.getDblArray(), true, out pointCross))
                {
                    REXxyz pointC = new REXxyz(pointCross[0], pointCross[1]);
                    REXxyz point1Out = new REXxyz(NodesList[cont].Coords2D);
                    REXxyz point2Out = new REXxyz(NodesList[cont + 1].Coords2D);
                    InterSectXYZ iSectXYZ = new InterSectXYZ(pointC, point1Out, point2Out, this);
                    returnList.Add(iSectXYZ);
                }
            }
            return returnList;
        }
        /// <summary>
        ///  Check If a line is crossing any of my NodesList if it is,  
        ///  this method is done according to nodes, using the cover coords
        /// </summary>
        /// <param name="point1"><see cref="REXxyz"/> Point 1  line to check</param>
        /// <param name="point2"><see cref="REXxyz"/> Point 2 line to check</param>
        /// <returns>A s<see cref="InterSectXYZ"/>,  the interect point, x, ydescription of points that buils a edge,  and the edge crossed</returns>
        public List<InterSectXYZ> IsLineCrossingMeCoverCoords(REXxyz point1, REXxyz point2)
        {
            double[] pointCross = new double[3];
            List<InterSectXYZ> returnList = new List<InterSectXYZ>();
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (REXGeometry.IsIntersectionLine3D(NodesList[cont].CoverCoords.getDblArray(), NodesList[cont + 1].CoverCoords.getDblArray(), point1.getDblArray(), point2.getDblArray(), true, out pointCross))
                {
                    REXxyz pointC = new REXxyz(pointCross[0], pointCross[1]);
                    REXxyz point1Out = new REXxyz(NodesList[cont].CoverCoords);
                    REXxyz point2Out = new REXxyz(NodesList[cont + 1].CoverCoords);
                    InterSectXYZ iSectXYZ = new InterSectXYZ(pointC, point1Out, point2Out, this);
                    returnList.Add(iSectXYZ);
                }
            }
            return returnList;
        }
        /// <summary>
        /// Checks this edge lince is crossing another edge, by the contor point
        /// </summary>
        /// <param name="edge"></param>
        /// <param name="pointCross"></param>
        /// <returns></returns>
        public bool IsEdgeCrossingMeCoverCoords(REXSlabEdge edge, out REXxyz pointCross)
        {
            pointCross = null;
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (edge.IsLineCrossingMeCoverCoords(NodesList[cont].CoverCoords, NodesList[cont + 1].CoverCoords, out pointCross))
                {
                    return true;
                }
            }
            return false;
        }

        //PART OF OPTIMIZATIONN IF THIS OTHER EDGE IS INTERSECTED BY THIS LINE
        //AND REMOVE FROM THE LIST IF THIS TURNS TRUE
        public bool IsEdgeCrossingMe(REXSlabEdge edge)
        {
            REXxyz pointCross = new REXxyz ();
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
                if (edge.IsLineCrossingMe(NodesList[cont].Coords2D,NodesList[cont+1].Coords2D, out pointCross))
                {
                    return true;
                }
            }
            return false;
        }
     
        public bool CheckIfMyNodes (List<REXxyz> pointList )
        {
          if (pointList.Count != NodesList.Count )
          {
              return false;
          }
          foreach (REXSlabNode no in NodesList)
          {
              bool hasNode = false;
              foreach (REXxyz ptRef in pointList )
              {
                  if (no.CompareWithMe (ptRef))
                  {
                      hasNode = true;
                      break;
                  }
              }
              if (!hasNode)
              {return false;}
          }
          return true;
        }


        #region Methods
        /// <summary>
        /// Deletes me, I go away but my nodes don't.
        /// </summary>
        public override void DeleteMe()
        {
            foreach (REXSlabNode node in NodesList)
            {
                node.ParentEdgesList.Remove(this);
            }
            ParentContour.EdgesList.Remove(this);
            ParentSlab.EdgesList.Remove(this);
        }

        public override REXSlabModelElement GetParent()
        {
            return this;
        }
        /// <summary>
        /// Gets the Middle Poit of my NodesList.
        /// </summary>
        /// <returns><see cref="REXxyz"/>  ponit.</returns>
        public REXxyz GetMyCenter()
        {
            if (NodesList.Count > 1)
            {
                int startPos = NodesList.Count / 2;
                startPos -= 1;
                return new REXxyz((NodesList[startPos].Coords2D.x + NodesList[startPos + 1].Coords2D.x) / 2.0, (NodesList[startPos].Coords2D.y + NodesList[startPos + 1].Coords2D.y) / 2.0);
            }
            return null;
        }
        /// <summary>
        /// Gets the distance from a point
        /// </summary>
        /// <param name="point"><see cref="REXxyz"/></param>
        /// <returns>A double</returns>
        public double GetDistanceFromPoint (REXxyz point)
        {
            double minDist = 0;

            //Find the minimum distance from point to all possible edges
            for (int cont = 0; cont < NodesList.Count - 1; cont++)
            {
               double dist =  REXGeometry.GetDistanceToLine2D
                   (
                   NodesList[cont].Coords2D.getDblArray(),
                   NodesList[cont + 1].Coords2D.getDblArray(),
                   point.getDblArray()
                    );
               if (dist < minDist || cont == 0)
               {
                   minDist = dist;
               }
            }
            return minDist;
        }
        #endregion

    }
}
