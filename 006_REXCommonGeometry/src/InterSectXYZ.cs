/*
 * Holds one line crossing: the crossing point, the two end points of the crossed segment and, when
 * given, the edge that segment belongs to.
 */
namespace REX.Common.Geometry
{
	/// <summary>
	/// Description of InterSectXYZ.
	/// </summary>
	public class InterSectXYZ
	{
		/// <summary>
		/// Edge stays null with this constructor.
		/// </summary>
		public InterSectXYZ(REXxyz pointCross, REXxyz point1, REXxyz point2)
		{
			PointCross = pointCross;
			Point1 = point1;
			Point2 = point2;
		}
		public InterSectXYZ(REXxyz pointCross, REXxyz point1, REXxyz point2, REXSlabEdge ed)
		{
			PointCross = pointCross;
			Point1 = point1;
			Point2 = point2;
			Edge = ed;	
		}
		public REXxyz PointCross {get;set;}
		public REXxyz Point1 {get;set;}
		public REXxyz Point2 {get;set;}
		public REXSlabEdge Edge {get;set;}
	}
}
