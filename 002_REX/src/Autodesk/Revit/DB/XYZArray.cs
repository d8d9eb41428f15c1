/*
 * Point list built on List<XYZ>, adding host-style accessors and axis sorts that all delegate to
 * List members.
 */
using System.Collections.Generic;
using REX.Common.Geometry;

namespace Autodesk.Revit.DB
{
	public class XYZArray : List<XYZ>
	{
		public XYZArray() { }

		public XYZArray( IList<XYZ> array) {
			AddRange( array );
		}
		/// <summary>
		/// First and Last both go through the list indexer, so on an empty list they throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public XYZ First
		{
			get { return this[0]; }
			set { this[0] = value; }
		}
		public XYZ Last
		{
			get { return this[this.Count - 1]; }
			set { this[this.Count - 1] = value; }
		}
		public virtual void Append( XYZ item )
		{
			this.Add( item );
		}

		public new void Clear()
		{
			base.Clear();
		}

		/// <summary>
		/// Takes the item first. The inner call resolves to List.Insert(index, item), not back to
		/// this method, because the argument types differ.
		/// </summary>
		public virtual void Insert( XYZ item , int index )
		{
			this.Insert( index , item );
		}

		public virtual bool IsEmpty
		{
			get { return this.Count == 0; }
		}

		public virtual int Size
		{
			get { return this.Count; }
		}

		public virtual XYZ get_Item( int index )
		{
			return this[index];
		}

		public virtual void set_Item( int index , XYZ item )
		{
			this[index] = item;
		}

		/// <summary>
		/// Points that the IsEqual check treats as equal compare as 0. List.Sort is unstable, so
		/// their relative order is not kept.
		/// </summary>
		public void SortByX()
		{
			Sort( ( a , b ) =>
			{
				if( REXGeometry.IsEqual( a.X , b.X ) )
					return 0;
				return a.X < b.X ? -1 : 1;
			} );
		}
		public void SortByY()
		{
			Sort( ( a , b ) =>
			{
				if( REXGeometry.IsEqual( a.Y , b.Y ) )
					return 0;
				return a.Y < b.Y ? -1 : 1;
			} );
		}
		public void SortByZ()
		{
			Sort( ( a , b ) =>
			{
				if( REXGeometry.IsEqual( a.Z , b.Z ) )
					return 0;
				return a.Z < b.Z ? -1 : 1;
			} );
		}
	}
}
