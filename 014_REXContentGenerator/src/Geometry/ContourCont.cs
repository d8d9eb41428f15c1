using System;
using System.Collections.Generic;
using REX.ContentGenerator.Families;
using REX.Common.Geometry;
using System.Runtime.Serialization;

namespace REX.ContentGenerator.Geometry
{
	[Serializable]
	public class ContourCont : ContourElem
	{
        /// <summary>
        /// obsah (pocet jeho hranicich objektu)
        /// </summary>
        private List<ContourElem> _ElemList;

        /// <summary>
        /// cont - soubezne a nezavisle ohraniceni
        /// </summary>
        private List<ContourCont> _ContList;

        /// <summary>
        /// flag pro vyznaceni typu oblasti (stenova nebo otvorova)
        /// </summary>        
        private bool _Hole;

        /// <summary>
        /// obsah (pocet jeho hranicich objektu)
        /// </summary>
        public List<ContourElem> ElemList
        {
            get { return _ElemList; }
            set { _ElemList = value; }
        }

        /// <summary>
        /// cont - soubezne a nezavisle ohraniceni
        /// </summary>
        public List<ContourCont> ContList
        {
            get { return _ContList; }
            set { _ContList = value; }
        }

        /// <summary>
        /// flag pro vyznaceni typu oblasti (stenova nebo otvorova)
        /// </summary>
        public bool Hole
        {
            get { return _Hole; }
            set { _Hole = value; }
        }

        internal ContourCont Parent = null;
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourCont(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        
        public ContourCont(bool isHole) : this (isHole, null) 
        {
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourCont(bool isHole, ContourCont parent)
        {
            this.ElemList = new List<ContourElem>();
            this.ContList = new List<ContourCont>();
            this.Hole = isHole;
            this._type = EContElemType.contour;
            this.Parent = parent;
        }

        public ContourCont(ContourCont pattern)
        {
            this.Hole = pattern.Hole;
            this.Parent = pattern.Parent;
            this.ElemList = new List<ContourElem>();
            this.ContList = new List<ContourCont>();
            this._type = EContElemType.contour;
            foreach (ContourElem obj in pattern.ElemList)
            {
                if (obj is ContourCircle)
                {
                    this.ElemList.Add(new ContourCircle(obj as ContourCircle));
                }
                else if (obj is ContourLine)
                {
                    this.ElemList.Add(new ContourLine(obj as ContourLine));
                }
                else if (obj is ContourArc)
                {
                    this.ElemList.Add(new ContourArc(obj as ContourArc));
                }
            }
            foreach (ContourCont child in pattern.ContList)
            {
                ContourCont childCopy = new ContourCont(child);
                childCopy.Parent = this;
                this.ContList.Add(childCopy);
            }
        }

        /// <summary>
        /// vynasobeni stejnymi koeficienty velikosti vsech zakladnich rozmeru, ktere se ma zmenit
        /// </summary>
        /// <param name="coeff">skalovaci koeficient pro rozmery</param>
        public override void MultiplyLengthDim(double coeff)
        {
            foreach (ContourElem obj in this.ElemList)
            {
                obj.MultiplyLengthDim(coeff);
            }
        }

        /// <summary>
        /// Posuvani o x,y
        /// </summary>
        public override void Translate(double x, double y)
        {
            foreach (ContourElem obj in this.ElemList)
            {
                obj.Translate(x, y);
            }
        }

        /// <summary>
        /// vrati seznam vsech REXxyz, ktere popisuji tento prvek kontury
        /// </summary>
        public override List<REXxyz> GetPointList(bool end)
        {
            List<REXxyz> ret = new List<REXxyz>();
            for (int i = 0; i < this.ElemList.Count; i++)
            {
                bool en1 = false;
                if (i == this.ElemList.Count - 1 && end)
                {
                    en1 = true;
                }
                List<REXxyz> lst1 = this.ElemList[i].GetPointList(en1);
                ret.AddRange(lst1);
            }
            return ret;
        }

        /// <summary>
        /// Metoda vraci information, jestli dana kontura je uvnitr me. Lze pouzit jen u CONTUR children!
        /// </summary>
        /// <param name="cont">Kontura</param>
        /// <returns>True, kdyz je "cont" uvnitr me</returns>
        public bool IsContourInsideMe(ContourCont cont)
        {
            return REXGeometry.InsideObjectXY(this.GetPointListDbl(false), cont.GetPointListDbl(false));
        }

        /// <summary>
        /// Metoda vrati geometricke parametry aktualni CONTOUR kontury.
        /// </summary>
        /// <param name="Ac">Obsah prurezu</param>
        /// <param name="Sy">Staticky moment prurezu k ose y</param>
        /// <param name="Sz">Staticky moment prurezu k ose z</param>
        /// <param name="yc">souradnice y teziste prurezu</param>
        /// <param name="zc">souradnice z teziste prurezu</param>
        /// <param name="Jy">moment setrvacnosti prurezu k ose y, vztazena k tezisti !!</param>
        /// <param name="Jz">moment setrvacnosti prurezu k ose z, vztazena k tezisti !! </param>
        /// <param name="Jy0">moment setrvacnosti prurezu k ose y, vztazena k pocatku umisteni kontury !!</param>
        /// <param name="Jz0">moment setrvacnosti prurezu k ose z, vztazena k pocatku umisteni kontury !!</param>
        public void GetGeometryParams(out double Ac, out double Sy, out double Sz, out double yc, out double zc, out double Jy, out double Jz, out double Jy0, out double Jz0)
        {
            REXGeometry.CalculateParamGeometry(this.GetPointListDbl(false), out Ac, out Sy, out Sz, out yc, out zc, out Jy, out Jz, out Jy0, out Jz0);
        }
        
        /// <summary>
        /// Transformuje vsechny prvky profiloveho objektu z globalnich souradnic do samostatnych a naopak..(d.p.podle parametru 'toLocal').
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="toLocal"></param>
        public override void Transform(TransformDbl trans, bool toLocal)
        {
            foreach (ContourElem obj in this.ElemList)
            {
                obj.Transform(trans, toLocal);
            }
        }

        /// <summary>
        /// Vrati sznam vsech bodu z objektu ContourElem, pro dane souradne systemy v XY.
        /// </summary>
        private double[] GetPointListDbl(bool end)
        {
            List<REXxyz> lst = this.GetPointList(end);
            double[] ret = new double[lst.Count * 3];
            for (int i = 0; i < lst.Count; i++)
            {
                int index = i * 3;
                ret[index] = lst[i].x;
                ret[index + 1] = lst[i].y;
            }
            return ret;
        }
        
		/// <summary>
        /// Prida element do obsahu konturu
        /// </summary>
        /// <param name="elem">Elem</param>
        internal void AddElement(ContourElem elem)
        {
            this.ElemList.Add(elem);
        }

        /// <summary>
        /// Prida podkonturu do kontury
        /// </summary>
        /// <param name="elem">child kontura</param>
        internal void AddContour(ContourCont elem)
        {
            this.ContList.Add(elem);
        }
		
        protected override List<String> GetPropertyStringList(long Version)
        {
            return new List<String>(new string[] { "Hole", "ContList", "ElemList" });
        }
	}
}
