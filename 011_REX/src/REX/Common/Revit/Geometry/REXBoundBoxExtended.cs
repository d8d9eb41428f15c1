/*
 * Builds a spatial subdivision over a set of Revit elements. The global box of each element whose
 * IsOK is true is added to one root box. That root is split recursively into halves, and each such
 * element is then pushed down to every leaf box it intersects. Leaves list their elements in
 * Elements, and each element lists its leaves in BoundBoxes. Both builders call DivideMe before
 * AddElement, because AddElement stores elements only in boxes without children.
 */
using Autodesk.Revit.DB;
using REX.Common.Geometry;
using System;
using System.Collections.Generic;

namespace REX.Common.Revit.Geometry
{
  public class REXBoundBoxExtended : BoundingBoxREXxyz
  {
    public List<REXBoundBoxRevitElement> Elements { get; set; }

    #region Constructors

    public REXBoundBoxExtended()
    {
      Elements = new List<REXBoundBoxRevitElement>();
    }

    #endregion

    #region Public Members

    public void AddElement(REXBoundBoxRevitElement re, double epsilon)
    {
      // If the element misses this box (within epsilon, as Intersects judges), it reaches none of
      // this box's descendants.
      if (Intersects(re.GlobalBoundBox, epsilon))
      {
        // Only leaves store elements, so an element overlapping several leaves is recorded in each
        // of them.
        if (Children.Count == 0)
        {
          re.BoundBoxes.Add(this);
          Elements.Add(re);
        }

        else
        {
          foreach (var child in Children)
          {
            var refinedChild = child as REXBoundBoxExtended;
            // Children of another box type are skipped.
            refinedChild?.AddElement(re, epsilon);
          }
        }
      }
    }

    /// <summary>
    /// Divides the box recursively in halves along each dimension
    /// that is larger than the given minimum for that dimension.
    /// </summary>
    public void DivideMe(double minX, double minY, double minZ)
    {
      var diff = Max - Min;
      var sizeX = diff.x;
      var sizeY = diff.y;
      var sizeZ = diff.z;
      var xDim = 1;
      var yDim = 1;
      var zDim = 1;
      // The test is strict, so an extent equal to its minimum is not split; e.g. x extent 10 with
      // minX 2 halves 10, 5, 2.5 and stops at 1.25.
      if (sizeX > minX)
      {
        sizeX /= 2;
        xDim = 2;
      }

      if (sizeY > minY)
      {
        sizeY /= 2;
        yDim = 2;
      }

      if (sizeZ > minZ)
      {
        sizeZ /= 2;
        zDim = 2;
      }

      // With no axis to split, existing children are left untouched.
      if (xDim == 1 && yDim == 1 && zDim == 1)
      {
        return;
      }

      // Clearing first means a repeated call rebuilds the children instead of appending to them.
      Children.Clear();

      for (var i = 0; i < xDim; i++)
      {
        for (var j = 0; j < yDim; j++)
        {
          for (var k = 0; k < zDim; k++)
          {
            // On an axis that is not split, the size is the full extent, so the child spans the
            // parent along that axis.
            var newCute = new REXBoundBoxExtended
            {
              Min = new REXxyz(
                Min.x + i * sizeX,
                Min.y + j * sizeY,
                Min.z + k * sizeZ),
              Max = new REXxyz(
                Min.x + (i + 1) * sizeX,
                Min.y + (j + 1) * sizeY,
                Min.z + (k + 1) * sizeZ)
            };
            Children.Add(newCute);
          }
        }
      }

      foreach (var child in Children)
      {
        ((REXBoundBoxExtended)child).DivideMe(minX, minY, minZ);
      }
    }

    public static REXBoundBoxExtended BuildElementsBoundingBox(
      IList<Element> elements, double minX, double minY, double minZ, double epsilon,
      ViewDetailLevel detLevel, out Dictionary<int, REXBoundBoxRevitElement> revitBoundBoxElements)
    {
      revitBoundBoxElements = new Dictionary<int, REXBoundBoxRevitElement>();
      var boundBox = new REXBoundBoxExtended();

      BuildBoundingBoxFromElements(elements, detLevel, revitBoundBoxElements, boundBox);

      boundBox.DivideMe(minX, minY, minZ);
      AddElementsToBoundBox(epsilon, revitBoundBoxElements, boundBox);
      return boundBox;
    }

    public static REXBoundBoxExtended BuildElementsBoundingBox(
      IList<Element> elements, int devNumber, double minimum, double epsilon,
      ViewDetailLevel detLevel, out Dictionary<int, REXBoundBoxRevitElement> revitBoundBoxElements)
    {
      // Clamping to 1 keeps the divisions below from dividing by zero or a negative count.
      if (devNumber < 1)
      {
        devNumber = 1;
      }

      revitBoundBoxElements = new Dictionary<int, REXBoundBoxRevitElement>();
      var boundBox = new REXBoundBoxExtended();

      BuildBoundingBoxFromElements(elements, detLevel, revitBoundBoxElements, boundBox);

      var diff = boundBox.Max - boundBox.Min;
      var sizeX = diff.x / devNumber;
      var sizeY = diff.y / devNumber;
      var sizeZ = diff.z / devNumber;
      // The largest per-axis slice becomes one threshold for all axes; e.g. extents 100×40×20 with
      // devNumber 4 give 25, so x splits twice, y once and z not at all.
      var maxDim = Math.Max(sizeX, Math.Max(sizeY, sizeZ));

      if (maxDim < minimum)
      {
        maxDim = minimum;
      }

      boundBox.DivideMe(maxDim, maxDim, maxDim);
      AddElementsToBoundBox(epsilon, revitBoundBoxElements, boundBox);
      return boundBox;
    }

    private static void AddElementsToBoundBox(double epsilon, Dictionary<int, REXBoundBoxRevitElement> revitBoundBoxElements, REXBoundBoxExtended boundBox)
    {
      foreach (var revitElement in revitBoundBoxElements.Values)
      {
        // Elements failing IsOK stay in the dictionary but are placed in no box.
        if (revitElement.IsOK)
        {
          boundBox.AddElement(revitElement, epsilon);
        }
      }
    }

    private static void BuildBoundingBoxFromElements(IList<Element> elements, ViewDetailLevel detLevel,
      Dictionary<int, REXBoundBoxRevitElement> revitBoundBoxElements, REXBoundBoxExtended boundBox)
    {
      foreach (var element in elements)
      {
        var re = new REXBoundBoxRevitElement(element, detLevel);
        // Keyed by integer element id, so a repeated element throws on Add.
        revitBoundBoxElements.Add(re.Id.IntegerValue, re);
        if (re.IsOK)
        {
          boundBox.AddBoundingBox(re.GlobalBoundBox);
        }
      }
    }
    #endregion
  }
}
