using System;
using System.Linq;
using REX.Common.Geometry;

namespace REX.Common.Geometry
{
	/// <summary>This class represents a geometric volume</summary>
	public abstract class REXSolid
	{
		//Fields
		protected REXContour Contour;
		protected REXxyz CurrentPoint;
		private bool _hole;
		private REXSolid _parent;
		private Object _element; //reference to the Solids element in the actual host application
		private string _material;
		protected ESolidType type;

		//Methods
		/// <summary> Constructor with fields assignment </summary>
		public REXSolid( bool isHole, ESolidType type )
		{
			_hole = isHole;
			this.type = type;
		}
		/// <summary> Get the type of the solid </summary>
		public ESolidType SolidType
		{
			get { return type; }
		}
		/// <summary> Define a starting point of a contour </summary>
		/// <param name="origin"> The origin of the transformation matrixes</param>
		/// <param name="pt">The coordinates of the starting point</param>
		/// <param name="parent">The solid, that have to be finished before this one</param>
		/// <param name="X">The X axis of the contour</param>
		/// <param name="Y">The Y axis of the contour</param>
		/// <param name="Z">The normal of the contour</param>
		public void StartContour( REXxyz origin, REXxyz pt, REXSolid parent, REXxyz X, REXxyz Y, REXxyz Z)
		{
			//Create a new and empty contour
			CurrentPoint = new REXxyz(pt );
			if(origin != null)
				CurrentContour = new REXContour( Z, new REXxyz(origin), X, Y);
			else
				CurrentContour = new REXContour(Z, new REXxyz(pt), X, Y);
			_parent = parent;
		}
		//origin overload
		public void StartContour(REXxyz origin, REXxyz pt, REXxyz X, REXxyz Y, REXxyz Z)
		{
			StartContour( origin, pt, null, X, Y, Z);
		}
		//normal overloads
		public void StartContour( REXxyz pt, REXSolid parent, REXxyz normal )
		{
			StartContour(  pt, pt, parent, null,null,normal);
		}
		public void StartContour( REXxyz pt, REXxyz normal )
		{
			StartContour( pt, null, normal );
		}
		/// <summary> This procedure adds a line to the current contour </summary>
		/// <param name="pt"> End point of the line </param>
		public void LineTo( REXxyz pt )
		{
			LineTo(pt,false);
		}
		public void LineTo( REXxyz pt, bool translation )
		{
			if( CurrentContour != null )
			{
				REXxyz end;
				if(!translation)
				{
					end = new REXxyz(pt);
				}
				else //contour with translation: input parameter is an increment
				{
					end = new REXxyz(CurrentPoint.x+pt.x, CurrentPoint.y+pt.y, CurrentPoint.z+pt.z);
				}

				ContourLine line = new ContourLine( new REXxyz(CurrentPoint ), end);
				CurrentContour.AddElement( line );
				CurrentPoint = end;
			}
			else throw new Exception("Contour is not initialized");
		}
		/// <summary>Linear line in direction X</summary>
		/// <param name="x">Increment</param>
		public void LineToX(double x)
		{
			LineTo(new REXxyz(x, 0.0, 0.0), true);
		}
		/// <summary>Linear line in direction Y</summary>
		/// <param name="y">Increment</param>
		public void LineToY(double y)
		{
			LineTo(new REXxyz(0.0, y, 0.0), true);
		}
		/// <summary>Linear line in direction Z</summary>
		/// <param name="z">Increment</param>
		public void LineToZ(double z)
		{
			LineTo(new REXxyz(0.0, 0.0, z), true);
		}
		/// <summary> This procedure adds an arc to the current contour </summary>
		/// <param name="ptEnd"> End point of the arc </param>
		/// <param name="ptOnArc"> A point on the arc </param>
		public void ArcTo(REXxyz ptEnd, REXxyz ptOnArc)
		{
			if (CurrentContour != null)
			{
				ContourArc arc = new ContourArc(new REXxyz(CurrentPoint), new REXxyz(ptEnd), new REXxyz(ptOnArc));
				CurrentContour.AddElement(arc);
				CurrentPoint = new REXxyz(ptEnd);
			}
			else throw new Exception("Contour is not initialized");
		}
		/// <summary> Define the base circle of a cylinder </summary>
		/// <param name="pt"> Center of the Circle </param>
		/// <param name="r"> Radius of the Circle </param>
		public void Circle(REXxyz pt, double r, REXxyz normal)
		{
			StartContour(new REXxyz(pt), normal);
			Circle(r);
		}
		/// <summary> Define the base circle of a cylinder </summary>
		/// <param name="r"> Radius of the Circle </param>
		public void Circle(double r)
		{
			ContourCircle elem = new ContourCircle(new REXxyz(CurrentPoint), r);
			CurrentContour.AddElement(elem);
		}
		//Properties
		protected abstract REXContour CurrentContour { get;set;}
		/// <summary> Determines wheter the solid is a hole (e.g. for boolean operations or creating voids) or not.</summary>
		public bool Hole
		{
			get { return _hole; }
			set { _hole = value; }
		}
		/// <summary> Set/get the parent solidLine </summary>
		public REXSolid Parent
		{
			get { return _parent; }
			set { _parent = value;}
		}
		/// <summary> Set/get the element from the graphic application </summary>
		public Object Element
		{
			get { return _element; }
			set { _element = value; }
		}
		/// <summary>Recalculate object (e.g. for scale)</summary>
		/// <param name="coeff">Scale coefficient</param>
		public abstract void Recalculate(double coeff);
		/// <summary>Assign material params</summary>
		/// <param name="material">Assign material</param>
		public virtual void SetMaterial(string material)
		{
			Material = material;
		}
		public string Material { get { return _material; } set { _material = value; } }
	}
}
