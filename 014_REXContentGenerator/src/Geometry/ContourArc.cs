using System;
using REX.ContentGenerator.Families;
using System.Collections.Generic;
using System.Runtime.Serialization;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
	[System.Serializable]
	public class ContourArc : ContourElem
	{
        /// <summary>
        /// Start point
        /// </summary>
        private REXxyz _Start;

        /// <summary>
        /// End point
        /// </summary>
        private REXxyz _End;

        /// <summary>
        /// Mid point
        /// </summary>
        private REXxyz _Middle;

        /// <summary>
        /// Start point
        /// </summary>
        public REXxyz Start
        {
            get { return _Start; }
            set { _Start = value; }
        }

        /// <summary>
        /// End point
        /// </summary>
        public REXxyz End
        {
            get { return _End; }
            set { _End = value; }
        }

        /// <summary>
        /// Mid point
        /// </summary>
        public REXxyz Middle
        {
            get { return _Middle; }
            set { _Middle = value; }
        }
        
		/// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="st"></param>
        /// <param name="end"></param>
        public ContourArc(REXxyz st, REXxyz end, REXxyz middle)
        {
            this.Start = st;
            this.End = end;
            this.Middle = middle;
            this._type = EContElemType.arc;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourArc(ContourArc pattern) : this(new REXxyz(pattern.Start), new REXxyz(pattern.End), new REXxyz(pattern.Middle))
        {
        }
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="st"></param>
        /// <param name="end"></param>
        /// <param name="r"></param>
        /// <param name="dir"></param>
        public ContourArc(double xst, double yst, double xend, double yend, double R, EArcDir dir) : 
            this(new REXxyz(xst, yst), new REXxyz(xend, yend), R, dir)
        {            
        }
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="st"></param>
        /// <param name="end"></param>
        /// <param name="r"></param>
        /// <param name="dir"></param>
        public ContourArc(REXxyz st, REXxyz end, double R, EArcDir dir) : this(st, end, new REXxyz())
        {
            REXxyz p1 = new REXxyz((this.End.x + this.Start.x) / 2.0, (this.End.y + this.Start.y) / 2.0);
            double[] dif = new double[] { this.End.x - this.Start.x, this.End.y - this.Start.y, 0 };
            double h = REXGeometry.GetLength(dif) / 2.0;
            double[] dir2 = REXGeometry.RotateXYAntiClockwise(REXGeometry.GetUnitVector(dif), 0.5 * Math.PI);
            double rr = Math.Abs(R);
            double he = Math.Sqrt(rr * rr - h * h);
            double hsag = rr - he;
            if (dir == EArcDir.clockwise)
            {
                hsag *= -1;
            }
            REXxyz vec2 = new REXxyz(dir2[0] * hsag, dir2[1] * hsag, dir2[2] * hsag);
            REXxyz mid = new REXxyz(p1.x + vec2.x, p1.y + vec2.y, 0);
            this.Middle = this.GetFlatPointInCoords(mid, ECoords.XY);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourArc(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// vrati stred oblouku jako bod v rovine urcene systemem point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetCenter(ECoords coords)
        {
            REXGeometry.SaveEpsilon();
            REXGeometry.EpsilonLength = 0.00000000001;
            REXxyz ret;
            double R;
            REXGeometry.CalculateCircle2D(this.Start, this.Middle, this.End, out ret, out R);
            REXGeometry.RestoreEpsilon();
            return this.GetFlatPointInCoords(ret, coords);
        }

        /// <summary>
        /// vrati stred oblouku zadaneho body start, middle a end
        /// </summary>
        /// <param name="start">pocatecni bod</param>
        /// <param name="middle">stredni bod</param>
        /// <param name="end">koncovy bod</param>
        /// <returns>stred oblouku</returns>
        public REXxyz GetCenter(REXxyz start, REXxyz middle, REXxyz end)
        {
            REXGeometry.SaveEpsilon();
            REXGeometry.EpsilonLength = 0.00000000001;
            REXxyz ret;
            double R;
            REXGeometry.CalculateCircle2D(start, middle, end, out ret, out R);
            REXGeometry.RestoreEpsilon();
            return ret;
        }

        /// <summary>
        /// vrati z bodu, rovine urceny bod Mid v danem systemu point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetMiddlePoint(ECoords coords)
        {
            return this.GetFlatPointInCoords(this.Middle, coords);
        }

        /// <summary>
        /// vrati z bodu, rovine urceny bod Start v danem systemu point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetStart(ECoords coords)
        {
            return this.GetFlatPointInCoords(this.Start, coords);
        }

        /// <summary>
        /// vrati z bodu, rovine urceny bod End v danem systemu point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetEnd(ECoords coords)
        {
            return this.GetFlatPointInCoords(this.End, coords);
        }
        
        /// <summary>
        /// vynasobeni stejnymi koeficienty velikosti vsech zakladnich rozmeru, ktere se ma zmenit
        /// </summary>
        /// <param name="coeff">skalovaci koeficient pro rozmery</param>
        public override void MultiplyLengthDim(double coeff)
        {
            this.Start.x *= coeff; this.Start.y *= coeff; this.Start.z *= coeff;
            this.End.x *= coeff; this.End.y *= coeff; this.End.z *= coeff;
            this.Middle.x *= coeff; this.Middle.y *= coeff; this.Middle.z *= coeff;
        }

        /// <summary>
        /// Posuvani o x,y
        /// </summary>
        public override void Translate(double x, double y)
        {
            this.Start.x += x; this.Start.y += y;
            this.End.x += x; this.End.y += y;
            this.Middle.x += x; this.Middle.y += y;
        }

        /// <summary>
        /// vrati seznam vsech REXxyz, ktere popisuji tento prvek kontury
        /// </summary>
        public override List<REXxyz> GetPointList(bool end)
        {
            REXxyz u = this.Start - this.Middle;
            REXxyz v = this.End - this.Middle;
            REXxyz nn = u.CrossProduct(v);
            nn = nn.GetUnitVector();

            REXxyz start, endPt, mid, center;
            
            TransformREXxyz trans = null;
            if (nn.GetLength() > 0)
            {
                trans = REXGeometry.GetAnyTransformOfPlane(this.Start, nn);
                start = REXGeometry.TransformSinglePt2Local(this.Start, trans);
                endPt = REXGeometry.TransformSinglePt2Local(this.End, trans);
                mid = REXGeometry.TransformSinglePt2Local(this.Middle, trans);
                center = this.GetCenter(start, mid, endPt);
            }
            else
            {
                start = this.GetStart(ECoords.XY);
                endPt = this.GetEnd(ECoords.XY);
                mid = this.GetMiddlePoint(ECoords.XY); ;
                center = this.GetCenter(ECoords.XY);
            }            
            
            REXxyz v1 = start - center;
            REXxyz v2 = endPt - center;
            REXxyz vstr = mid - center;
            double a = REXGeometry.AngleBetween(v1.getDblArray(), v2.getDblArray());
            double turn = (mid - start).CrossProduct(endPt - mid).z;
            if (turn * v1.CrossProduct(v2).z < 0)
            {
                a = 2.0 * Math.PI - a;
            }
            List<REXxyz> ret = new List<REXxyz>();
            int max = 10;
            if (Math.Abs(a) > 0.5 * Math.PI)
            {
                max = max * Convert.ToInt32(Math.Abs(a) / (0.5 * Math.PI));
            }
            double step = a / (double)max;
            if (turn > 0)
            {
                step *= -1;
            }
            REXxyz vec = new REXxyz(start.x - center.x, start.y - center.y);
            ret.Add(vec);
            for (int i = 0; i < max - 1; i++)
            {
                vec = new REXxyz(REXGeometry.RotateXYClockwise(vec.getDblArray(), step));
                ret.Add(vec);
            }
            foreach (REXxyz point in ret)
            {
                point.x = point.x + center.x;
                point.y = point.y + center.y;
            }
            if (end)
            {
                ret.Add(new REXxyz(endPt));
            }

            if (trans != null)
            {
                for (int i = 0; i < ret.Count; i++)
                {
                    ret[i] = REXGeometry.TransformSinglePt2Global(ret[i], trans);
                }
            }
            return ret;
        }

        /// <summary>
        /// Transformuje bod
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="toLocal"></param>
        public override void Transform(TransformDbl trans, bool toLocal)
        {
            this.Start = this.Transform(this.Start, trans, toLocal);
            this.End = this.Transform(this.End, trans, toLocal);
            this.Middle = this.Transform(this.Middle, trans, toLocal);
        }

        protected override List<String> GetPropertyStringList(long Version)
        {
            return new List<String>(new string[] { "Start", "End", "Middle" });
        }
	}
}
