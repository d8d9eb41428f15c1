/*
 * Converts between host XYZ points, the geometry library's flat double arrays and REXxyz points,
 * and wraps a coordinate frame in host types. XYZExt does the array conversions inline and
 * forwards the rest straight to the matching REXGeometryRvt methods. TransformRvt stores three
 * basis vectors and an origin as XYZ. It converts to and from TransformDbl through getXYZ and
 * getDblArray, and to and from TransformREXxyz through REXGeometryRvt.REXxyzConvert.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using REX.Common.Geometry;

namespace REX.Common.Revit.Geometry
{
	public static class XYZExt
	{
		#region XYZ
		// To XYZ
		public static XYZ Clone( this XYZ pt ) {
			// Copies the three coordinates into a new XYZ, so the result is a separate object from
			// pt.
			return new XYZ( pt.X, pt.Y, pt.Z );
		}

		// To double array
		public static double[] getDblArray( this XYZ pt ) {
			return new double[] { pt.X , pt.Y , pt.Z };
		}
		/// <summary>
		/// Flattens points as x, y, z triples, with point i filling indices 3i to 3i+2. Two points
		/// give six doubles, and the second point's Y sits at index 4. An empty list gives an empty
		/// array.
		/// </summary>
		public static double[] getDblArray( this IList<XYZ> array ) {
			double[] dblArray = new double[array.Count * 3];
			for (int i = 0; i < array.Count; i++) {
				XYZ item = array[i];
				dblArray[i * 3] = item.X;
				dblArray[i * 3 + 1] = item.Y;
				dblArray[i * 3 + 2] = item.Z;
			}
			return dblArray;
		}
		#endregion
		#region Array
		// To XYZ
		public static XYZ getXYZ( this double[] pt ) {
			// Reads only the first three elements: extra values are ignored, and fewer than three
			// throws IndexOutOfRangeException.
			return new XYZ( pt[0], pt[1], pt[2] );
		}
		/// <summary>
		/// Builds one XYZ per point, as counted by PointsCount, taking coordinates 0, 1 and 2 of
		/// point i through DblArrayExt.get_Item.
		/// </summary>
		public static XYZArray getXYZArray( this double[] array ) {
			XYZArray xyzArray = new XYZArray();
			for( int i = 0 ; i < array.PointsCount() ; i++ ) {
				xyzArray.Add( new XYZ( DblArrayExt.get_Item( array , i , 0 ) , DblArrayExt.get_Item( array , i , 1 ) , DblArrayExt.get_Item( array , i , 2 ) ) );
			}
			return xyzArray;
		}
		#endregion
		#region REXGeometryRvt
		// The host-point operations of REXGeometryRvt called on their first point or points.
		public static double[] XYZToDouble( this XYZ pt ) => REXGeometryRvt.XYZToDouble( pt );
		public static double[] XYZArrayToDoubleArray( this IList<XYZ> points ) => REXGeometryRvt.XYZArrayToDoubleArray( points );
		public static REXxyz REXxyzConvert( this XYZ pt ) => REXGeometryRvt.REXxyzConvert( pt );
		public static XYZ REXxyzConvert( this REXxyz pt ) => REXGeometryRvt.REXxyzConvert( pt );
		/// <summary>
		/// Same conversion as REXxyzConvert on an XYZ, under a second name.
		/// </summary>
		public static REXxyz ToREXxyz( this XYZ pt ) => REXGeometryRvt.REXxyzConvert( pt );
		public static List<REXxyz> ToREXpttArray( this IList<XYZ> points ) => REXGeometryRvt.REXxyzArrayConvert( points );
		public static XYZArray ToXYZArray( this List<REXxyz> points ) => REXGeometryRvt.REXxyzArrayConvert( points );
		public static bool PointsAreAlmostEqual( this XYZ pt1 , XYZ pt2 ) => REXGeometryRvt.PointsAreAlmostEqual( pt1 , pt2 );
		public static XYZ GetUnitVector( this XYZ vector ) => REXGeometryRvt.GetUnitVector( vector );
		public static double GetDistance( this XYZ p1 , XYZ p2 ) => REXGeometryRvt.GetDistance( p1 , p2 );
		public static double GetD( this XYZ pt , XYZ normal ) => REXGeometryRvt.GetD( pt , normal );
		public static XYZ RotateXYClockwise( this XYZ point , double angle ) => REXGeometryRvt.RotateXYClockwise( point , angle );
		public static XYZ RotateXYAntiClockwise( this XYZ point , double angle ) => REXGeometryRvt.RotateXYAntiClockwise( point , angle );
		public static XYZArray RotateXYAntiClockwiseManyPoints( this IList<XYZ> points , double angle ) => REXGeometryRvt.RotateXYAntiClockwiseManyPoints( points , angle );
		public static XYZ TransformSinglePt2Global( this XYZ point , TransformRvt transform ) => REXGeometryRvt.TransformSinglePt2Global( point , transform );
		public static XYZ TransformSinglePt2Local( this XYZ point , TransformRvt transform ) => REXGeometryRvt.TransformSinglePt2Local( point , transform );
		public static XYZ TransformVector2Local( this XYZ vector , TransformRvt transform ) => REXGeometryRvt.TransformVector2Local( vector , transform );
		public static XYZArray TransformManyPt2Local( this IList<XYZ> points , TransformRvt transform ) => REXGeometryRvt.TransformManyPt2Local( points , transform );
		public static XYZArray GetBoundaryBox( this IList<XYZ> section ) => REXGeometryRvt.GetBoundaryBox( section );
		public static bool IsClockwiseOrientation( this IList<XYZ> polyline ) => REXGeometryRvt.IsClockwiseOrientation( polyline );
		/// <summary>
		/// Both arguments are first converted to REXxyz, and the result of
		/// REXGeometryRvt.GetAnyTransformOfPlane is wrapped in a new TransformRvt.
		/// </summary>
		public static TransformRvt GetAnyTransformOfPlane( this XYZ origin , XYZ normal ) => new TransformRvt( REXGeometryRvt.GetAnyTransformOfPlane( origin.REXxyzConvert() , normal.REXxyzConvert() ) );
		#endregion
	}
	#region TransformDbl Revit Type
	/// <summary>
	/// Frame of three basis vectors and an origin, held as XYZ. Its setters replace the stored
	/// reference directly.
	/// </summary>
	public class TransformRvt
	{
		// Properties
		public XYZ BasisX { get; set; }
		public XYZ BasisY { get; set; }
		public XYZ BasisZ { get; set; }
		public XYZ Origin { get; set; }

		// Constructors
		public TransformRvt() {
			this.BasisX = new XYZ( 1 , 0 , 0 );
			this.BasisY = new XYZ( 0 , 1 , 0 );
			this.BasisZ = new XYZ( 0 , 0 , 1 );
			this.Origin = new XYZ( 0 , 0 , 0 );
		}
		/// <summary>
		/// Each part is read with getXYZ, so only the first three values of each array are used.
		/// </summary>
		public TransformRvt( TransformDbl transform ) {
			this.BasisX = transform.BasisX.getXYZ();
			this.BasisY = transform.BasisY.getXYZ();
			this.BasisZ = transform.BasisZ.getXYZ();
			this.Origin = transform.Origin.getXYZ();
		}
		public TransformRvt( TransformREXxyz transform ) {
			this.BasisX = REXGeometryRvt.REXxyzConvert( transform.BasisX );
			this.BasisY = REXGeometryRvt.REXxyzConvert( transform.BasisY );
			this.BasisZ = REXGeometryRvt.REXxyzConvert( transform.BasisZ );
			this.Origin = REXGeometryRvt.REXxyzConvert( transform.Origin );
		}
		/// <summary>
		/// Clones every part, so the copy shares no XYZ objects with the source.
		/// </summary>
		public TransformRvt( TransformRvt transform ) {
			this.BasisX = transform.BasisX.Clone();
			this.BasisY = transform.BasisY.Clone();
			this.BasisZ = transform.BasisZ.Clone();
			this.Origin = transform.Origin.Clone();
		}

		// Methods
		public TransformDbl GetTransformDbl() {
			TransformDbl transform = new TransformDbl {
				BasisX = BasisX.getDblArray(),
				BasisY = BasisY.getDblArray(),
				BasisZ = BasisZ.getDblArray(),
				Origin = Origin.getDblArray()
			};
			return transform;
		}
		/// <summary>
		/// Converts each part with REXxyzConvert, the reverse of the TransformREXxyz constructor.
		/// </summary>
		public TransformREXxyz GetTransformREXxyz() {
			TransformREXxyz transform = new TransformREXxyz {
				BasisX = REXGeometryRvt.REXxyzConvert( BasisX ),
				BasisY = REXGeometryRvt.REXxyzConvert( BasisY ),
				BasisZ = REXGeometryRvt.REXxyzConvert( BasisZ ),
				Origin = REXGeometryRvt.REXxyzConvert( Origin )
			};
			return transform;
		}
	}
	#endregion
}
