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
			return new XYZ( pt.X, pt.Y, pt.Z );
		}

		// To double array
		public static double[] getDblArray( this XYZ pt ) {
			return new double[] { pt.X , pt.Y , pt.Z };
		}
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
			return new XYZ( pt[0], pt[1], pt[2] );
		}
		public static XYZArray getXYZArray( this double[] array ) {
			XYZArray xyzArray = new XYZArray();
			for( int i = 0 ; i < array.PointsCount() ; i++ ) {
				xyzArray.Add( new XYZ( DblArrayExt.get_Item( array , i , 0 ) , DblArrayExt.get_Item( array , i , 1 ) , DblArrayExt.get_Item( array , i , 2 ) ) );
			}
			return xyzArray;
		}
		#endregion
	}
	#region TransformDbl Revit Type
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
