using System;
using REX.ContentGenerator.Families;
using System.Collections.Generic;
using System.Runtime.Serialization;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
	/// <summary>
	/// Objekt predstavujici geometrii profiloveho (rezu, prurezu) objektu
	/// </summary>
	[Serializable]
	public class ContourElem : SerializableObject
	{
        /// <summary>
        /// Typ prvku
        /// </summary>
        protected EContElemType _type;

        /// <summary>
        /// Pole pro zapsani libovolne informace (napr. pro zjednotne pristupu pripadnych potomku k geometrii zdenene v konstruktoru) 
        /// </summary>
        private object _Tag;
        /// <summary>
        /// Tag
        /// </summary>
        public object Tag
        {
            get { return _Tag; }
            set { _Tag = value; }
        }
 
        /// <summary>
        /// Typ prvku
        /// </summary>
        public EContElemType ElemType
        {
            get { return this._type; }
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourElem()
        {
        }
		
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ContourElem(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// vrati z bodu, rovine urceny bod point v danem systemu point = { ECoords.XY: (x,y), ECoords.XZ: (x,z), ECoords.YZ: (y,z) }
        /// </summary>
        /// <param name="pt">bod v prostoru</param>
        /// <param name="coords">roviny do kterych se vsechny body transformuji</param>
        /// <returns>bod v rovine</returns>
        public REXxyz GetFlatPointInCoords(REXxyz pt, ECoords coords)
        {
            switch (coords)
            {
                case ECoords.XY:
                    return new REXxyz(pt.x, pt.y);
                case ECoords.XZ:
                    return new REXxyz(pt.x, 0, pt.y);
                case ECoords.YZ:
                    return new REXxyz(0, pt.x, pt.y);
                default:
                    return new REXxyz(pt.x, pt.y, pt.z);
            }
        }

        /// <summary>
        /// vynasobeni stejnymi koeficienty velikosti vsech zakladnich rozmeru, ktere se ma zmenit
        /// </summary>
        /// <param name="coeff">skalovaci koeficient pro rozmery</param>
        public virtual void MultiplyLengthDim(double coeff)
        {

        }

        /// <summary>
        /// vrati seznam vsech REXxyz, ktere popisuji tento prvek kontury
        /// </summary>
        public virtual List<REXxyz> GetPointList(bool end)
        {
            return null;
        }

        /// <summary>
        /// Metoda provede transformaci REXxyz, v zavislosti na parametru 'toLocal' - transformuje z globalnich souradnic do lokalnich definovanych parametrem 'trans' ...nebo naopak..(tato metoda je "virtual", protoze by se melo transformovat kazde zvlast)
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="toLocal"></param>
        public virtual void Transform(TransformDbl trans, bool toLocal)
        {

        }

        public REXxyz Transform(REXxyz pt, TransformDbl trans, bool toLocal)
        {
            if (toLocal)
                return new REXxyz(REXGeometry.TransformSinglePt2Local(pt.getDblArray(), trans));
            else
                return new REXxyz(REXGeometry.TransformSinglePt2Global(pt.getDblArray(), trans));
        }

        public virtual void Translate(double x, double y)
        {

        }
    }
}
