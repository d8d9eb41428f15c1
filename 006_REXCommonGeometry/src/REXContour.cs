/*
 * Models planar geometry in two layers. The first is a contour tree: a REXContour holds a local
 * frame and a list of line, arc, circle or nested contour elements, and Recalculate scales every
 * stored coordinate in place down the tree. The second describes cross-sections: CreateProfile
 * splits point lists into closed loops, sorts each loop into an outer REXSectionShape or a hole by
 * point containment, and groups them into REXSectionProfile objects. Area, static moments,
 * centroid and moments of inertia are computed per shape by REXGeometry helpers on flattened x, y,
 * 0 arrays, then combined upward with holes subtracted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace REX.Common.Geometry
{
	/// <summary>This is the base class for contours</summary>
	public class ContourElem
	{
		//Fields
		protected EContElemType _type;
		/// <summary>Material name of a contour or a line</summary>
		public String Material = "";

		/// <summary>Element reference from the host application</summary>
		public Object Tag = null;

        /// <summary> Constructor </summary>
        public ContourElem() { }

		//Methods
		/// <summary> Methods for each derived class </summary>
		public virtual void Recalculate(double coeff) { }
		//Properties
		/// <summary> Reader only property</summary>
		public EContElemType ElemType { get { return _type; } }


	}

	/// <summary>
	/// A planar contour in its own frame: Location is the origin, X and Y the in-plane axes and
	/// Normal the third axis; GetGlobalPoint maps points out of that frame.
	/// </summary>
	public class REXContour : ContourElem
	{
        public List<ContourElem> ElemList;
        public REXxyz Normal,Location,X,Y;
        //Methods
        public REXContour(REXxyz normal, REXxyz loc, REXxyz x, REXxyz y):base()
        {
            ElemList = new List<ContourElem>();
            _type = EContElemType.contour;
            Normal = normal;
            Location = loc;
            X = x;
            Y = y;
        }

        public void AddElement(ContourElem elem)
        {
            ElemList.Add(elem);
        }
		/// <summary>
		/// A transform is built only when X, Y and Normal are all set; a missing Location falls
		/// back to a default-constructed point as origin, while a missing axis yields null.
		/// </summary>
		public TransformDbl GetTransformDbl()
		{
			if(X != null && Y != null && Normal != null)
				return new TransformDbl() { Origin = (Location != null ? Location : new REXxyz()).getDblArray(), BasisX = X.getDblArray(), BasisY = Y.getDblArray(), BasisZ = Normal.getDblArray() };
			return null;
		}
		public REXxyz GetGlobalPoint(REXxyz pt)
		{
			TransformDbl transformation = GetTransformDbl();
			
			// Without a full frame the same instance passed in is returned, not a copy, so
			// changing the result also changes the caller's point.
			if (transformation == null) return pt;

			double[] globalpoint = REXGeometry.TransformSinglePt2Global(new REXxyz(pt.x,pt.y,pt.z).getDblArray(), transformation);

			return new REXxyz(globalpoint[0], globalpoint[1], globalpoint[2]);
		}

		//Methods
		public override void Recalculate(double coeff)
		{
			// Children scale first, then Location; X, Y and Normal keep their values. Coordinates
			// change in place, so each element must own its points, because a point object shared
			// by two elements would be scaled once per owner. With coeff 0.001, a Location of
			// (1000, 2000, 0) becomes (1, 2, 0).
			foreach( ContourElem elem in ElemList )
			{
				elem.Recalculate(coeff);
			}
			if (Location != null)
			{
				Location.x *= coeff;
				Location.y *= coeff;
				Location.z *= coeff;
			}
		}
	}

    public class ContourLine : ContourElem
    {
        public REXxyz Start;
        public REXxyz End;
        public ContourLine(REXxyz st, REXxyz end):base()
        {
            Start = st;
            End = end;
            _type = EContElemType.line;
        }

		public override void Recalculate(double coeff)
		{
			Start.x *= coeff;
			Start.y *= coeff;
			Start.z *= coeff;
			End.x *= coeff;
			End.y *= coeff;
			End.z *= coeff;
		}
    }

    public class ContourArc : ContourElem
    {
        public REXxyz Start;
        public REXxyz End;
        /// <summary>
        /// Third point which, together with Start and End, fixes the arc's circle.
        /// </summary>
        public REXxyz PointOnArc;
        public ContourArc(REXxyz st, REXxyz end, REXxyz PtOnArc)
            : base()
        {
            Start = st;
            End = end;
            _type = EContElemType.arc;
            PointOnArc = PtOnArc;
        }

		/// <summary>
		/// All three points scale together, so the arc keeps its shape at the new size.
		/// </summary>
		public override void Recalculate(double coeff)
		{
			Start.x *= coeff;
			Start.y *= coeff;
			Start.z *= coeff;
			End.x *= coeff;
			End.y *= coeff;
			End.z *= coeff;
			PointOnArc.x *= coeff;
			PointOnArc.y *= coeff;
			PointOnArc.z *= coeff;
		}
	}

    public class ContourCircle : ContourElem
    {
        /// <summary>
        /// Circle center; REXSolid.Circle passes its current point here.
        /// </summary>
        public REXxyz Start;
        public double R;
        public ContourCircle(REXxyz st, double r):base()
        {
            Start = st;
            R = r;
            _type = EContElemType.circle;
        }

		public override void Recalculate(double coeff)
		{
			Start.x *= coeff;
			Start.y *= coeff;
			Start.z *= coeff;
			// The radius scales with the center, e.g. R 500 with coeff 0.001 becomes 0.5.
			R *= coeff;
		}
	}

	/// <summary>
	/// Plain holder of section dimensions; every field starts at 0.0 because the constructor runs
	/// Clear.
	/// </summary>
	public class REXSectionDimens
    {
		public Double b;
		public Double h;
		public Double bf;
		public Double bf2;
		public Double tf;
		public Double tf2;
		public Double tw;
		//circle or angled cutouts
		public Double rad;
		public Double b2;
		public Double w;
		public Double w2;
		public Double hadd;
		public Double hadd2;
		public Double r;
		public Double r2;

		public REXSectionDimens()
		{
			Clear();
        }
        public void Clear()
        {
			b = 0.0;
			h = 0.0;
			bf = 0.0;
			bf2 = 0.0;
			tf = 0.0;
			tf2 = 0.0;
			tw = 0.0;

			rad = 0.0;
			b2 = 0.0;
			w = 0.0;
			w2 = 0.0;
			hadd = 0.0;
			hadd2 = 0.0;
			r = 0.0;
			r2 = 0.0;
		}
	}

	public class REXSectionParams
	{
		public REXSectionType type;
		public Boolean turned;
		public REXSectionDimens Dimens;

		/// <summary>Only for free type and in some cases of rectAndCircle</summary>
		public Double angle;
		/// <summary>Only for free type</summary>
		public List<REXxyz> Contour;

		public REXSectionParams()
		{
			type = REXSectionType.NULL;
            turned = false;
			angle = 0.0;
			Dimens = new REXSectionDimens();
			Contour = new List<REXxyz>();
		}

		/// <summary>
		/// Resets the values and empties Dimens and Contour in place, so any other holder of those
		/// same objects sees the cleared state.
		/// </summary>
		public void Clear()
		{
			type = REXSectionType.NULL;
			turned = false;
			angle = 0.0;
			Dimens.Clear();
			Contour.Clear();
        }
    }

	public class REXCompoundSectionProfile
	{
		public List<REXSectionProfile> Profiles { get; set; }
		public TransformREXxyz Transform { get; set; }
		public REXCompoundSectionProfile ()
		{
			Profiles = new List<REXSectionProfile>();
		}
		/// <summary>
		/// Each profile is rebuilt through the REXSectionProfile copy constructor, so the copy's
		/// point lists are separate from the source's; Transform is assigned directly.
		/// </summary>
		public REXCompoundSectionProfile(REXCompoundSectionProfile compoundProfile)
		{
			Profiles = new List<REXSectionProfile>();
			Transform = compoundProfile.Transform;
			foreach (REXSectionProfile profile in compoundProfile.Profiles)
			{
				Profiles.Add(new REXSectionProfile(profile));
			}
		}
		/// <summary>
		/// Splits one flat list into closed loops. A loop starts at a point and ends when a later
		/// point almost equals that first point; the closing point is not stored, and the next
		/// point starts a new loop. For A,B,C,A,D,E,F,D this yields [A,B,C] and [D,E,F]. A trailing
		/// loop with no closing point is kept as collected.
		/// </summary>
		public static REXCompoundSectionProfile CreateProfile(List<REXxyz> list)
		{
			//convert list to several contours
			Int32 count = 1;
            Int32 i = 1;
			REXxyz FirstPt = new REXxyz();
			List<List<REXxyz>> ContourLists = new List<List<REXxyz>>();
			List<REXxyz> ActualContour = new List<REXxyz>();
			i = 0;
			while (i < list.Count)
			{
				// Points are copied, so later SetZ calls on the built profile leave the input list
				// untouched.
				REXxyz pt = new REXxyz(list[i]);
				if (count == 1)
				{
					List<REXxyz> cont = new List<REXxyz>();
					ContourLists.Add(cont);
					ActualContour = cont;
					FirstPt = pt;
					ActualContour.Add(pt);
					count++;
				}
				else
				{
					// The almost-equal comparison tolerates rounding in the closing point.
					if (!(REXGeometry.PointsAreAlmostEqual(pt.getDblArray(),FirstPt.getDblArray())))
					{
						ActualContour.Add(pt);
						count++;
					}
					else
						count = 1;
				}
				i++;
			}
			return CreateProfile(ContourLists);
		}
		/// <summary>
		/// Loops with two points or fewer cannot enclose area and are dropped. A single valid loop
		/// becomes one profile without containment checks. With no valid loop the result is null,
		/// so callers must handle null.
		/// </summary>
		public static REXCompoundSectionProfile CreateProfile(List<List<REXxyz>> ContourLists)
		{
			List<REXSectionShape> SectionParams = new List<REXSectionShape>();
			foreach (List<REXxyz> cont in ContourLists)
			{
				if(cont.Count > 2) SectionParams.Add(new REXSectionShape(cont));
			}
			REXCompoundSectionProfile CompoundProfile = new REXCompoundSectionProfile();
			List<REXSectionShape> Holes;
			if (SectionParams.Count == 0) return null;
			if (SectionParams.Count == 1)
			{
				CompoundProfile.Profiles.Add(new REXSectionProfile(SectionParams[0]));
				return CompoundProfile;
			}
			Holes = new List<REXSectionShape>();
			for(int i=0; i < SectionParams.Count; i++)
			{
				REXSectionShape ActualSectionParam = SectionParams[i];
				bool MyMain = false;
				for (int j=0; j < SectionParams.Count; j++)
				{
					if (i == j) continue;
					// A loop is a hole when every one of its points lies inside some other loop;
					// otherwise it becomes an outer profile. For an outer square with a smaller
					// square inside, only the inner one passes this test, giving one profile with
					// one hole.
					if (SectionParams[j].IsContourInsideMe(ActualSectionParam.Points))
					{
						Holes.Add(ActualSectionParam);
						MyMain = true; break;
					}
				}
				if (MyMain == false)
					CompoundProfile.Profiles.Add(new REXSectionProfile(ActualSectionParam));
			}
			// Each hole is attached to every outer profile that contains it, not only to the first
			// one found.
			for (int i = 0; i < Holes.Count; i++)
			{
				REXSectionShape ActualHole = Holes[i];
				for (int j = 0; j < CompoundProfile.Profiles.Count; j++)
				{
					if (CompoundProfile.Profiles[j].Shape.IsContourInsideMe(ActualHole.Points))
					{
						CompoundProfile.Profiles[j].Holes.Add(ActualHole);

					}
				}
			}
			return CompoundProfile;
		}

		/// <summary>
		/// Sums the net areas of the profiles, each already reduced by its holes.
		/// </summary>
		public double GetA()
		{
			double S = 0.0;
			foreach (REXSectionProfile profile in Profiles)
			{
				S+= profile.GetA();
			}
			return S;
		}
		/// <summary>
		/// Places the centroid at angle 0 in the x and y slots. The z value comes from the first
		/// point of the first profile's shape, or is 0.0 when there is none.
		/// </summary>
		public REXxyz GetCenter()
        {
			double Ac, Sy, Sz, yc, zc, Jy, Jz, Jy0, Jz0;
			GetGeometryParams(0.0, out Ac, out Sy, out Sz, out yc, out zc, out Jy, out Jz, out Jy0, out Jz0);
			double Z = 0.0;
			if (Profiles.Count > 0 && Profiles[0].Shape != null && Profiles[0].Shape.Points.Count > 0)
				Z = Profiles[0].Shape.Points[0].z;
			return new REXxyz(yc, zc, Z);
        }
		/// <summary>
		/// Areas and moments of inertia simply add. The static moments are rebuilt as area times
		/// centroid, so yc = Sz / Ac and zc = Sy / Ac. Two profiles of area 2 with yc 0 and 4 give
		/// Sz = 8, Ac = 4 and yc = 2. When Ac is zero, the centroid stays at 0.
		/// </summary>
		public void GetGeometryParams(Double angle, out Double Ac, out Double Sy, out Double Sz, out Double yc, out Double zc, out Double Jy, out Double Jz, out Double Jy0, out Double Jz0)
		{
			Double _Ac = 0.0;
			Double _Sy = 0.0;
			Double _Sz = 0.0;
			Double _yc = 0.0;
			Double _zc = 0.0;
			Double _Jy = 0.0;
			Double _Jz = 0.0;
			Double _Jy0 = 0.0;
			Double _Jz0 = 0.0;

			// Initialize 
			Ac = 0;
			Sy = 0;
			Sz = 0;
			Jy = 0;
			Jz = 0;
			yc = 0;
			zc = 0;

			foreach (REXSectionProfile profile in Profiles)
			{
				profile.GetGeometryParams(angle, out _Ac, out _Sy, out _Sz, out _yc, out _zc, out _Jy, out _Jz, out _Jy0, out _Jz0);
				Ac = Ac + _Ac;
				Jy = Jy + _Jy;
				Jz = Jz + _Jz;
				Sy = Sy + _Ac * _zc;
				Sz = Sz + _Ac * _yc;
			}
			if (Ac != 0) yc = Sz / Ac;
			if (Ac != 0) zc = Sy / Ac;

			// Parallel-axis step: shifts the summed inertia to the combined centroid by
			// subtracting area times the squared centroid distance.
			Jy0 = Jy - Ac * zc * zc;
			Jz0 = Jz - Ac * yc * yc;
		}
		/// <summary>
		/// Bounding box over the outer shapes of all profiles. Profiles whose shape has no points
		/// are skipped, and false with null outputs means none had points. The x slot carries the
		/// point x values, which this code names z, matching REXSectionShape.GetMinMax. The results
		/// use the two-argument constructor and take no z from the profiles.
		/// </summary>
		public bool GetMinMax(out REXxyz inout_min, out REXxyz inout_max)
        {
			inout_min = null;
			inout_max = null;
			if (Profiles.Count > 0)
			{
				double y_max = 0.0, y_min = 0.0, z_max = 0.0, z_min = 0.0;
				// The bounds are seeded from the first shape that reports points, so the zero
				// initial values never enter the result.
				bool first = true;
				foreach (REXSectionProfile profile in Profiles)
				{
					REXxyz mymin = new REXxyz(), mymax = new REXxyz();
					if (profile.GetMinMax(ref mymin, ref mymax))
					{
						if (first)
						{
							y_max = mymax.y;
							y_min = mymin.y;
							z_max = mymax.x;
							z_min = mymin.x;
							first = false;
						}
						else
						{
							if (mymax.y > y_max) y_max = mymax.y;
							if (mymin.y < y_min) y_min = mymin.y;
							if (mymax.x > z_max) z_max = mymax.x;
							if (mymin.x < z_min) z_min = mymin.x;
						}
					}
				}
				if (!first)
				{
					inout_max = new REXxyz(z_max, y_max);
					inout_min = new REXxyz(z_min, y_min);
					return true;
				}
				else 
					return false;
			}
			else
				return false;
		}
		/// <summary>
		/// all points get new Z Coordinate
		/// </summary>
		/// <param name="z">z Coordinate</param>
		public void SetZ(Double z)
		{
			foreach (REXSectionProfile profile in Profiles)
			{
				profile.SetZ(z);
			}
		}
	}
	public class REXSectionProfile
	{
		public REXSectionShape Shape { get; set; }
		public List<REXSectionShape> Holes { get; set; }
		public REXSectionProfile()
        {
			Shape = new REXSectionShape();
			Holes = new List<REXSectionShape>();
        }
		public REXSectionProfile(List<REXxyz> main)
		{
			Shape = new REXSectionShape(main);
			Holes = new List<REXSectionShape>();
		}
		public REXSectionProfile(REXSectionShape main)
		{
			Shape = main;
			Holes = new List<REXSectionShape>();
		}
		public REXSectionProfile(REXSectionProfile profile) : this()
        {
			Shape = new REXSectionShape(profile.Shape);
			foreach (REXSectionShape hole in profile.Holes)
            {
				Holes.Add(new REXSectionShape(hole));
            }
        }
		public void addHole(List<REXxyz> hole)
        {
			Holes.Add(new REXSectionShape(hole));
        }
		/// <summary>
		/// Net area is the shape minus each hole, using the values exactly as REXSectionShape.GetA
		/// returns them.
		/// </summary>
		public double GetA()
		{
			double S = Shape.GetA();
			foreach (REXSectionShape hole in Holes)
			{
				S -= hole.GetA();
			}
			return S;
		}
		/// <summary>
		/// Math.Abs makes the shape always add and the holes always subtract, whatever sign the
		/// helper gives for the point order. A shape of area 10 with centroid yc 0 and one hole of
		/// area 2 at yc 1 gives Ac 8, Sz = -2 and yc = -0.25.
		/// </summary>
		public void GetGeometryParams(Double angle, out Double Ac, out Double Sy, out Double Sz, out Double yc, out Double zc, out Double Jy, out Double Jz, out Double Jy0, out Double Jz0)
		{
			Double _Ac, _Sy, _Sz, _yc, _zc, _Jy, _Jz, _Jy0, _Jz0;

			// Initialize 
			Ac = 0;
			Sy = 0;
			Sz = 0;
			Jy = 0;
			Jz = 0;
			yc = 0;
			zc = 0;
			Shape.GetGeometryParams(angle, out _Ac, out _Sy, out _Sz, out _yc, out _zc, out _Jy, out _Jz, out _Jy0, out _Jz0);
			Ac = Ac + Math.Abs(_Ac);
			Jy = Jy + Math.Abs(_Jy);
			Jz = Jz + Math.Abs(_Jz);
			Sy = Sy + Math.Abs(_Ac) * _zc;
			Sz = Sz + Math.Abs(_Ac) * _yc;
			foreach (REXSectionShape hole in Holes)
			{
				hole.GetGeometryParams(angle, out _Ac, out _Sy, out _Sz, out _yc, out _zc, out _Jy, out _Jz, out _Jy0, out _Jz0);
				Ac = Ac - Math.Abs(_Ac);
				Jy = Jy - Math.Abs(_Jy);
				Jz = Jz - Math.Abs(_Jz);
				Sy = Sy - Math.Abs(_Ac) * _zc;
				Sz = Sz - Math.Abs(_Ac) * _yc;
			}

			if (Ac != 0) yc = Sz / Ac;
			if (Ac != 0) zc = Sy / Ac;

			Jy0 = Jy - Ac * zc * zc;
			Jz0 = Jz - Ac * yc * yc;
		}
		/// <summary>
		/// Bounds come from the outer shape alone; holes are not read.
		/// </summary>
		public bool GetMinMax(ref REXxyz inout_min, ref REXxyz inout_max)
		{
			return Shape.GetMinMax(ref inout_min, ref inout_max);
		}
		/// <summary>
		/// all points get new Z Coordinate
		/// </summary>
		/// <param name="z">z Coordinate</param>
		public void SetZ(Double z)
		{
			Shape.SetZ(z);
			foreach (REXSectionShape hole in Holes)
			{
				hole.SetZ(z);
			}
		}
	}

	public class REXSectionShape
	{
		public List<REXxyz> Points { get; set; }
		public REXSectionShape()
		{
			Points = new List<REXxyz>();
		}
		/// <summary>
		/// Keeps the caller's list itself, so SetZ or edits through Points change that list too;
		/// the copy constructor below makes independent points instead.
		/// </summary>
		public REXSectionShape(List<REXxyz> ptlist)
		{
			Points = ptlist;
		}
		public REXSectionShape(REXSectionShape shape)
        {
			Points = new List<REXxyz>();
			foreach (REXxyz pt in shape.Points)
            {
				Points.Add(new REXxyz(pt));
            }
        }
		/// <summary>
		/// determines, if a point is in the REXSectionShape
		/// </summary>
		/// <param name="pt">point to check</param>
		/// <returns>the answer</returns>
		public bool IsPointInsideMe(REXxyz pt)
		{
			return REXGeometry.InsideObjectXY(this.GetXYZArray(), pt.getDblArray());
		}
		/// <summary>
		/// determines, if a contour is fully inside this one
		/// </summary>
		/// <param name="points">all points of the contour to check</param>
		/// <returns>the answer</returns>
		public bool IsContourInsideMe(List<REXxyz> points)
		{
			// Every vertex must be inside; an empty list returns true.
			foreach (REXxyz pt in points)
			{
				if (!IsPointInsideMe(pt)) return false;
			}
			return true;
		}
		/// <summary>
		/// coordinates in an array, z set to zero
		/// </summary>
		/// <returns>new array</returns>
		public double[] GetXYZArray()
		{
			// Flattens to x, y, 0 triples, the layout the REXGeometry helpers take; two points
			// give six doubles.
			double[] resultarray = new double[this.Points.Count * 3];
			int i = 0;
			foreach (REXxyz pt in this.Points)
			{
				resultarray[i] = pt.x; i++;
				resultarray[i] = pt.y; i++;
				resultarray[i] = 0.0; i++;

			}
			return resultarray;
		}
		/// <summary>
		/// calc the area of this shape
		/// </summary>
		/// <returns> area </returns>
		public double GetA()
        {
			double A, Sy, Sz, yc, zc, Jy, Jz;
			double _zc, _yc;
			// Runs the full parameter calculation and keeps only its area, without Math.Abs, so
			// the sign is whatever the helper returns.
			REXGeometry.CalculateParamGeometry(GetXYZArray(), out A, out Sy, out Sz, out yc, out zc, out Jy, out Jz, out _zc, out _yc);
			return A;
		}
		/// <summary>
		/// calculates the geometry parameters, which are angle dependenced
		/// </summary>
		/// <param name="angle">Turning angle (grad)</param>
		/// <param name="Ac">Area</param>
		/// <param name="Sy">Static moment</param>
		/// <param name="Sz">Static moment</param>
		/// <param name="yc">Lever arm</param>
		/// <param name="zc">Lever arm</param>
		/// <param name="Jy">Moment of inertia</param>
		/// <param name="Jz">Moment of inertia</param>
		/// <param name="Jy0">Moment of inertia</param>
		/// <param name="Jz0">Moment of inertia</param>
		public void GetGeometryParams(Double angle, out Double Ac, out Double Sy, out Double Sz, out Double yc, out Double zc, out Double Jy, out Double Jz, out Double Jy0, out Double Jz0)
		{
			Ac = 0;
			Sy = 0;
			Sz = 0;
			Jy = 0;
			Jz = 0;
			yc = 0;
			zc = 0;
			// The parameters come from a rotated copy of the points, so the stored Points stay
			// unrotated.
			REXGeometry.CalculateParamGeometry(GetTurnedArray(angle), out Ac, out Sy, out Sz, out yc, out zc, out Jy, out Jz, out Jy0, out Jz0);
		}
		/// <summary>
		/// calculates the turned list of points, x means z and y means y_z
		/// </summary>
		/// <param name="angle">angle in rad</param>
		/// <returns>list</returns>
		public List<REXxyz> GetTurnedList(double angle)
		{
			double[] resultarray = new double[this.Points.Count * 3];

			for (int i = 0; i < this.Points.Count; i++)
			{
				resultarray[i * 3] = this.Points[i].x;
				resultarray[i * 3 + 1] = this.Points[i].y;
				resultarray[i * 3 + 2] = 0;
			}
			double[] turnedarray = REXGeometry.RotateXYAntiClockwiseManyPoints(resultarray, angle);
			List<REXxyz> TurnedList = new List<REXxyz>();

			for (int i = 0; i < this.Points.Count; i++)
			{
				// Same rotation as GetTurnedArray, returned as points; only the rotated x and y
				// are read back.
				TurnedList.Add(new REXxyz(turnedarray[i * 3], turnedarray[i * 3 + 1]));
			}
			return TurnedList;
		}
		/// <summary>
		/// calculates the turned list, x means z and y means y_z
		/// </summary>
		/// <param name="angle">angle in rad</param>
		/// <returns>list</returns>
		public double[] GetTurnedArray(double angle)
		{
			double[] resultarray = new double[this.Points.Count * 3];

			for (int i = 0; i < this.Points.Count; i++)
			{
				resultarray[i * 3] = this.Points[i].x;
				resultarray[i * 3 + 1] = this.Points[i].y;
				resultarray[i * 3 + 2] = 0;
			}
			return REXGeometry.RotateXYAntiClockwiseManyPoints(resultarray, angle);
		}

		#region getter and setter

		public bool GetMinMax(ref REXxyz inout_min, ref REXxyz inout_max)
        {
			// Seeds the bounds with the first point, then widens them. The else-if is enough,
			// because a value above the maximum cannot also be below the minimum. For x values 3,
			// 1 and 5, the x slots end as 1 and 5. Both results take the first point's z.
			if (Points.Count > 0)
			{
				double min_y = Points[0].y;
				double max_y = Points[0].y;
				double min_z = Points[0].x;
				double max_z = Points[0].x;
				// Find min and max
				foreach (REXxyz pt in Points)
				{
					if (pt.y > max_y) max_y = pt.y;
					else if (pt.y < min_y) min_y = pt.y;
					if (pt.x > max_z) max_z = pt.x;
					else if (pt.x < min_z) min_z = pt.x;
				}
				inout_max = new REXxyz(max_z, max_y, Points[0].z);
				inout_min = new REXxyz(min_z, min_y, Points[0].z);
				return true;
			}
			else
				return false;
		}
		/// <summary>
		/// all points get new Z Coordinate
		/// </summary>
		/// <param name="z">z Coordinate</param>
		public void SetZ(Double z)
        {
			// Points change in place; when the list came in through the list constructor, the
			// caller's points change too.
			foreach(REXxyz pt in Points)
            {
				pt.z = z;
            }
        }
		#endregion
	}
}
