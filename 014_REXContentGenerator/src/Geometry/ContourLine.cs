using System;
using REX.ContentGenerator.Families;
using System.Collections.Generic;
using System.Runtime.Serialization;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
	[System.Serializable]
	public class ContourLine : ContourElem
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
        /// vrati z bodu, rovine urceny bod start v danem systemu point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetStart(ECoords coords)
        {
            return this.GetFlatPointInCoords(this.Start, coords);
        }

        /// <summary>
        /// vrati z bodu, rovine urceny bod end v danem systemu point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetEnd(ECoords coords)
        {
            return this.GetFlatPointInCoords(this.End, coords);
        }       

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="st"></param>
        /// <param name="end"></param>
        public ContourLine(REXxyz st, REXxyz end)
        {
            this.Start = st;
            this.End = end;
            this._type = EContElemType.line;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourLine(double xst, double yst, double xend, double yend)
        {
            this.Start = new REXxyz(xst, yst);
            this.End = new REXxyz(xend, yend);
            this._type = EContElemType.line;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourLine(double xst, double yst, double zst, double xend, double yend, double zend)
        {
            this.Start = new REXxyz(xst, yst, zst);
            this.End = new REXxyz(xend, yend, zend);
            this._type = EContElemType.line;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourLine(ContourLine pattern)
        {
            this.Start = new REXxyz(pattern.Start);
            this.End = new REXxyz(pattern.End);
            this._type = EContElemType.line;
        }
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourLine(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// vynasobeni stejnymi koeficienty velikosti vsech zakladnich rozmeru, ktere se ma zmenit
        /// </summary>
        /// <param name="coeff">skalovaci koeficient pro rozmery</param>
        public override void MultiplyLengthDim(double coeff)
        {
            this.Start.x *= coeff; this.Start.y *= coeff; this.Start.z *= coeff;
            this.End.x *= coeff; this.End.y *= coeff; this.End.z *= coeff;
        }

        /// <summary>
        /// Posunuti bodu
        /// </summary>
        public override void Translate(double x, double y)
        {
            this.Start.x += x; this.Start.y += y;
            this.End.x += x; this.End.y += y;
        }

        /// <summary>
        /// vrati seznam vsech REXxyz, ktere popisuji tento prvek kontury
        /// </summary>
        public override List<REXxyz> GetPointList(bool end)
        {
            List<REXxyz> lst = new List<REXxyz>();
            lst.Add(this.Start);
            if (end)
            {
                lst.Add(this.End);
            }
            return lst;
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
        }

        protected override List<String> GetPropertyStringList(long Version)
        {
            return new List<String>(new string[] { "Start", "End" });
        }
	}
}
