using System;
using System.Linq;
using System.Collections.Generic;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
    public class Contour_3D : ContourCont
    {
        private REXxyz CurrentPoint;

        public Contour_3D() : base(false) { }

        public Contour_3D(Contour_3D pattern) : base(pattern) { }
                
        public Contour_3D(List<REXxyz> points) : base(false)
        {
            this.CreateContour(points);
        }


        protected void CreateContour(List<REXxyz> points)
        {
            this.StartContour(points[0]);

            for (int i = 1; i < points.Count; i++)
            {
                this.LineTo(points[i]);
            }
        }

        #region Metody geometricke definice tvaru kontury
        /// <summary>
        /// zacatek definice kontury
        /// </summary>
        /// <param name="pt"></param>
        public void StartContour(REXxyz pt)
        {
            CurrentPoint = new REXxyz(pt);
        }
        
        /// <summary>
        /// prida kreslici akci k LineTo, nezapise koncouvy bod do seznamu bodu kontury
        /// </summary>
        /// <param name="pt">zadany cilovy bod (i po transformaci!)</param>
        public void LineTo(REXxyz pt)
        {
            this.LineTo(pt, false);
        }

        /// <summary>
        /// prida kreslici akci k LineTo
        /// <param name="pt">zadany cilovy (koncovy) bod v definici</param>
        /// <param name="trans">pokud je nastaveno na true, tak se cil definuje vuci minulemu bodu definice(R_VECTOR: RX,RY), prizpusobuje tomu i kreslici prikaz  kdyz je false, tak se cil definuje absolutni souradnici(R_POINT: X,Y)</param>
        /// </summary>
        public void LineTo(REXxyz pt, bool trans)
        {
            REXxyz end;
            if (!trans)
            {
                end = new REXxyz(pt);
            }
            else
            {
                end = new REXxyz(CurrentPoint.x + pt.x, CurrentPoint.y + pt.y, CurrentPoint.z + pt.z);
            }
            ContourLine line = new ContourLine(new REXxyz(this.CurrentPoint), end);
            AddElement(line);
            CurrentPoint = end;
        }

        public void ArcTo(REXxyz pt, REXxyz middle)
        {
            ContourArc arc = new ContourArc(new REXxyz(CurrentPoint), new REXxyz(pt), new REXxyz(middle));
            AddElement(arc);
            CurrentPoint = new REXxyz(pt);
        }
        #endregion

        #region zakladni pomocne metody
        
        /// <summary>
        /// prevraceni smeru vsech prvku
        /// </summary>
        public void Reverse()
        {
            ElemList.Reverse();
            foreach (ContourElem elem in ElemList)
            {
                REXxyz st;
                switch (elem.ElemType)
                {
                    case EContElemType.line:
                        ContourLine line = elem as ContourLine;
                        st = line.Start;
                        line.Start = line.End;
                        line.End = st;
                        break;

                    case EContElemType.arc:
                        ContourArc arc = elem as ContourArc;
                        st = arc.Start;
                        arc.Start = arc.End;
                        arc.End = st;
                        break;
                }
            }
        }
        #endregion
    }
}
