using System;
using System.Collections.Generic;
using System.Drawing;

namespace REX.Common.Geometry
{

    /// <summary>
    /// Contains the geometry of a REXSlab Model, contours, edges and nodes 
    /// </summary>
    public class REXSlabModel : REXSlabModelElement
    {
        /// <summary>
        /// Get or Set the REXSlab FamilyName
        /// </summary>
        public string FamilyName { get; set; }
        /// <summary>
        /// Get or Set the REXSlab TypeName
        /// </summary>
        public string TypeName { get; set; }
        /// <summary>
        /// Get or Set the REXSlab LevelName
        /// </summary>
        public string LevelName { get; set; }
        /// <summary>
        /// Get or Set the REXSlab SubstructureSpanDirection
        /// </summary>
        public double SpanDirectionAngle { get; set; }
        /// <summary>
        /// Get or set the List of <see cref="REXSlabContour"/>
        /// </summary>
        public List<REXSlabContour> ContourList { get; set; }
        /// <summary>
        /// Get or set the List of <see cref="REXSlabEdge"/>
        /// </summary>
        public List<REXSlabEdge> EdgesList { get; set; }
        /// <summary>
        /// Get or set the List of <see cref="REXSlabNode"/>
        /// </summary>
        public List<REXSlabNode> NodesList { get; set; }
        /// <summary>
        /// Get or set the global <see cref="BoundingBoxREXxyz"/>
        /// </summary>
        public BoundingBoxREXxyz GlobalBoundingBox { get; set; }
        /// <summary>
        /// Get or set the list of <see cref="REXSlabLayer"/>
        /// </summary>
        public List<REXSlabLayer> Layers { get; set; }
        /// <summary>
        /// Get the SubstructureThickness, sum of thickness of every <see cref="REXSlabLayer"/>
        /// </summary>
        /// <returns>A double</returns>
        public double GetThickness()
        {
            double sum = 0;
            foreach (REXSlabLayer lay in Layers)
            {
                sum += lay.Thickness;
            }

            return sum;
        }
        /// <summary>
        /// Gets or sets the <see cref="TransformDbl"/>
        /// </summary>
        public TransformDbl TranformSlab { get; set; }
        /// <summary>
        /// Gets the next contour id free
        /// </summary>
        public int ContourFreeNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the next edge id free
        /// </summary>
        public int EdgesFreeNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the next node id free
        /// </summary>
        public int NodesFreeNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Constructor of a <see cref="REXSlabModel"/>
        /// </summary>
        public REXSlabModel()
        {
            ContourList = new List<REXSlabContour>();
            EdgesList = new List<REXSlabEdge>();
            NodesList = new List<REXSlabNode>();
            ContourFreeNumber = 0;
            EdgesFreeNumber = 0;
            NodesFreeNumber = 0;
            GlobalBoundingBox = new BoundingBoxREXxyz();
            Layers = new List<REXSlabLayer>();
        }
        /// <summary>
        /// Returns true if the point is within the main contour and is not in any hole
        /// </summary>
        /// <param name="pt"><see cref="REXxyz"/></param>
        /// <returns>A boolean</returns>
        public bool IsPointInDomain(REXxyz pt)
        {
            if (ContourList.Count > 0)
            {
                //Verify if point is in main contour
                REXSlabContour mainContour = GetMainContour();
                if (mainContour == null)
                {
                    return false;
                }

                if (!mainContour.IsPointInsideMe(pt))
                {
                    return false;
                }

                //Verify if point is outside holes,
                foreach (REXSlabContour contour in ContourList)
                {
                    if (contour.ContourType == EContourType.Hole)
                    {
                        if (!contour.IsPointOnEdge(pt)) //Point on edge of a hole is still in the domain
                        {
                            if (contour.IsPointInsideMe(pt))
                            {
                                return false;
                            }
                        }
                    }

                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds a new <see cref="REXSlabContour"/> to the List
        /// </summary>
        /// <param name="type">The type contour <see cref="EContourType"/></param>
        /// <param name="contextId">The Context Id</param>
        /// <returns>The new <see cref="REXSlabContour"/> added</returns>
        public REXSlabContour AddContour(EContourType type, int contextId)
        {
            ContourFreeNumber++;
            if ((type == EContourType.Contour) && (ContourList.Count == 0))
            {
                type = EContourType.Main;
            }
            REXSlabContour contour = new REXSlabContour(this, type, ContourFreeNumber);
            contour.ContextId = contextId;
            ContourList.Add(contour);
            return contour;
        }

        /// <summary>
        /// Adds a free node, isn't associate to any <see cref="REXSlabContour"/>.  This is used in holes-
        /// </summary>
        /// <param name="point"></param>
        /// <returns>The new  <see cref="REXSlabNode"/></returns>
        public REXSlabNode AddFreeNode(REXxyz point)
        {
            NodesFreeNumber++;
            REXSlabNode node = new REXSlabNode(this, point, NodesFreeNumber, true);
            NodesList.Add(node);
            return node;
        }

        /// <summary>
        /// Adds a free node, isn't associate to any <see cref="REXSlabContour"/>.  This is used in holes-
        /// </summary>
        /// <param name="point"></param>
        /// <param name="contextId">The Context Id</param>
        /// <returns>The new  <see cref="REXSlabNode"/></returns>
        public REXSlabNode AddFreeNode(REXxyz point, int contextId)
        {
            REXSlabNode node = AddFreeNode(point);
            node.ContextId = contextId;
            return node;
        }

        /// <summary>
        /// Adds a <see cref="REXSlabLayer"/> to the bottom of the <see cref="REXSlabModel"/>
        /// </summary>
        /// <param name="name"></param>
        /// <param name="materialName"></param>
        /// <param name="material"></param>
        /// <param name="thickness"></param>
        /// <param name="structure"></param>
        /// <param name="topOffset"></param>
        /// <param name="color"></param>
        public void AddLayer(string name, string materialName, object material, double thickness, bool structure, double topOffset, Color color)
        {
            Layers.Add(new REXSlabLayer(name,materialName, material, thickness, structure, topOffset, color));
        }
        /// <summary>
        /// Gets the Main Contour, not holes, returns null if there is'nt
        /// </summary>
        /// <returns>The Main <see cref="REXSlabContour"/></returns>
        public REXSlabContour GetMainContour()
        {
            foreach (REXSlabContour contour in ContourList)
            {
                if (contour.ContourType == EContourType.Main)
                {
                    return contour;
                }
            }
            return null;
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
        /// Gets an existing <see cref="REXSlabEdge"/> whit two <see cref="REXSlabNode"/>
        /// </summary>
        /// <param name="pointList">List of <see cref="REXxyz"/>, the length must be equal two</param>
        /// <returns>The <see cref="REXSlabEdge"/> found or null it isn't in me</returns>
        public REXSlabEdge GetEdge(List<REXxyz> pointList)
        {
            foreach (REXSlabEdge edge in EdgesList)
            {
                if (edge.CheckIfMyNodes(pointList))
                {
                    return edge;
                }
            }
            return null;
        }

        public REXSlabNode GetNode(REXxyz point)
        {
            foreach (REXSlabNode node in NodesList)
            {
                if (REXGeometry.PointsAreAlmostEqual(node.Coords2D.getDblArray(), point.getDblArray()))
                {
                    return node;
                }
            }
            return null;
        }

        public REXSlabContour LastContour()
        {
            if (ContourList.Count > 0)
            {
                return ContourList[ContourList.Count - 1];
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// Gets the Local <see cref="BoundingBoxREXxyz"/>, the extension of the model in x,y
        /// </summary>
        /// <returns>The <see cref="BoundingBoxREXxyz"/> </returns>
        public BoundingBoxREXxyz GetLocalBoundingBox()
        {
            BoundingBoxREXxyz boundingBox = new BoundingBoxREXxyz();
            foreach (REXSlabNode node in NodesList)
            {
                boundingBox.AddPoint(node.Coords2D);
            }
            return boundingBox;
        }
        /// <summary>
        /// Deletes all the <see cref="REXSlabContour"/>, <see cref="REXSlabEdge"/>  and <see cref="REXSlabNode"/>.  reset to start again
        /// </summary>
        public void Reset()
        {
            //Clear the elements
            foreach (REXSlabContour contour in ContourList)
            {
                contour.Clear();
            }
            ContourList.Clear();
            foreach (REXSlabEdge edge in EdgesList)
            {
                edge.Clear();
            }
            EdgesList.Clear();
            foreach (REXSlabNode node in NodesList)
            {
                node.Clear();
            }
            NodesList.Clear();
            ContourFreeNumber = 0;
            EdgesFreeNumber = 0;
            NodesFreeNumber = 0;
        }
        public void RemoveLayer(REXSlabLayer layer, bool modifyTransform)
        {
            int index = Layers.IndexOf(layer);
            if ((index == 0) & modifyTransform)
            {
                if (TranformSlab != null)
                {
                    double[] Value = REXGeometry.TransformVector2Global((new REXxyz(0, 0, layer.Thickness)).getDblArray(), TranformSlab);
                    TranformSlab.Origin[0] += Value[0];
                    TranformSlab.Origin[1] += Value[1];
                    TranformSlab.Origin[2] += Value[2];
                }


            }
            if (index >= 0)
            {
                double offset = layer.Thickness;
                for (int i = index + 1; i < Layers.Count; i++)
                {
                    Layers[i].TopOffset -= offset;
                }
                Layers.RemoveAt(index);
            }
        }
    }
    /// <summary>
    /// How the coordinates are built
    /// </summary>
    public enum EContElemType { contour, line, circle, arc };
}
