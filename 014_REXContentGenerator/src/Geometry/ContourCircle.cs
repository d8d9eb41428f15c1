using System;
using REX.ContentGenerator.Families;
using System.Collections.Generic;
using System.Runtime.Serialization;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
	[System.Serializable]
	public class ContourCircle : ContourElem
	{
        /// <summary>
        /// Centre point
        /// </summary>
        private REXxyz _Start;

        /// <summary>
        /// Radius
        /// </summary>
        private double _R;

        /// <summary>
        /// Centre point
        /// </summary>
        public REXxyz Center
        {
            get { return _Start; }
            set { _Start = value; }
        }

        /// <summary>
        /// Radius
        /// </summary>
        public double R
        {
            get { return _R; }
            set { _R = value; }
        }

        /// <summary>
        /// vrati z bodu, rovine urceny bod start v danem systemu point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetStart(ECoords coords)
        {
            return this.GetFlatPointInCoords(this.Center, coords);
        }
       
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="st"></param>
        /// <param name="end"></param>
        public ContourCircle(REXxyz st, double r)
        {
            this.Center = st;
            this.R = r;
            this._type = EContElemType.circle;
        }
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourCircle(double xst, double yst, double r)
        {
            this.Center = new REXxyz(xst, yst);
            this.R = r;
            this._type = EContElemType.circle;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pattern">Vzor</param>
        public ContourCircle(ContourCircle pattern) : this(pattern.Center.x, pattern.Center.y, pattern.R)
        {
        }
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourCircle(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// vynasobeni stejnymi koeficienty velikosti vsech zakladnich rozmeru, ktere se ma zmenit
        /// </summary>
        /// <param name="coeff">skalovaci koeficient pro rozmery</param>
        public override void MultiplyLengthDim(double coeff)
        {
            this.Center.x *= coeff; this.Center.y *= coeff;
            this.R *= coeff;
        }

        /// <summary>
        /// Posuvani o x,y
        /// </summary>
        public override void Translate(double x, double y)
        {
            this.Center.x += x; this.Center.y += y;
        }

        /// <summary>
        /// vrati seznam vsech REXxyz, ktere popisuji tento prvek kontury
        /// </summary>
        public override List<REXxyz> GetPointList(bool end)
        {
            List<REXxyz> ret = new List<REXxyz>();
            int max = 40;
            double step = Math.PI * 2.0 / (double)max;
            if (end)
            {
                max++;
            }
            for (int i = 0; i < max; i++)
            {
                double x = this.Center.x + this.R * Math.Cos(((double)i) * step);
                double y = this.Center.y + this.R * Math.Sin(((double)i) * step);
                ret.Add(new REXxyz(x, y));
            }
            return ret;
        }

        protected override List<String> GetPropertyStringList(long Version)
        {
            return new List<String>(new string[] { "Center", "R" });
        }
	}
}
