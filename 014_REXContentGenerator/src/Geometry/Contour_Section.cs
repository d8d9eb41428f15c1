using System;
using System.Linq;
using System.Runtime.Serialization;
using REX.ContentGenerator.Families;
using REX.Common.Geometry;

namespace REX.ContentGenerator.Geometry
{
    /// <summary>
    /// Outline of a section, of a parametric type or of a catalogue shape code: closed counter-clockwise loops, holes
    /// as child contours, the bounding box starting at (0,0) (the main axis parameters measure from there).
    /// Plain polygons: the catalogues carry no root radii.
    /// </summary>
    [Serializable]
    public class Contour_Section : Contour_Compound2D
    {
        protected Contour_Section(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Outline of a catalogue section: H height, B flange width, EA web and ES flange thickness.
        /// </summary>
        public Contour_Section(REXSectionDBDimensions d, int shapeType)
        {
            switch (REXSectionDBDescription.GetSectionType(shapeType))
            {
                case EDBSectionType.I_WIDE: case EDBSectionType.I_WIDE_WELDED: case EDBSectionType.I_PAR: case EDBSectionType.I_NORM:
                    I(d.B, d.ES, d.B, d.ES, d.H - 2 * d.ES, d.EA, 0); break;
                case EDBSectionType.I_ASYM: I(d.B, d.ES, d.B_2, d.ES_2, d.H - d.ES - d.ES_2, d.EA, 0); break;
                case EDBSectionType.T_WIDE: case EDBSectionType.T_PAR: case EDBSectionType.T_NORM: T(d.B, d.ES, d.H - d.ES, d.EA); break;
                case EDBSectionType.C_PAR: case EDBSectionType.C_NORM: case EDBSectionType.U: C(d.B, d.ES, d.H - 2 * d.ES, d.EA); break;
                case EDBSectionType.ANGLE_EQ_LEG: case EDBSectionType.ANGLE_UNEQ_LEG: case EDBSectionType.ANGLE_EQ_LEG_MAIN: case EDBSectionType.ANGLE_UNEQ_LEG_MAIN:
                    L(d.B, d.H, d.ES, d.EA); break;
                case EDBSectionType.RECT_PIPE: case EDBSectionType.RECT_PIPE_ROUND: Box(d.B, d.H, d.EA, d.EA); break;
                case EDBSectionType.HEX_PIPE: Hexagon(d.H, d.EA); break;
                case EDBSectionType.ROUND_PIPE: Round(d.H, d.EA); break;
                case EDBSectionType.ROUND: Round(d.H, 0); break;
                case EDBSectionType.RECT: Rect(null, 0, 0, d.B, d.H); break;
            }
            ToOrigin();
        }

        /// <summary>
        /// Outline of a parametric section from its start or end dimensions; an unknown type copies the description's contour.
        /// </summary>
        public Contour_Section(REXSectionParamDescription desc, bool start)
        {
            REXSectionParamDimensions d = start ? desc.Dimensions : desc.DimensionsEnd;
            switch (desc.SectionType)
            {
                case ESectionType.UNKNOWN: CreateContour(desc.Contour); return;
                case ESectionType.RECT: Rect(null, 0, 0, d.b, d.h); break;
                case ESectionType.RECT_HOLLOW: Box(d.b, d.h, d.t, d.t); break;
                case ESectionType.BOX1: Rect(Rect(null, 0, 0, d.b, d.h + 2 * d.tf), d.tw, d.tf, d.b - d.tw, d.h + d.tf); break;
                case ESectionType.BOX2: I(d.b, d.tf, d.b, d.tf, d.h, d.b1 + 2 * d.tw, d.b1); break;
                case ESectionType.BOX3: I(d.b2, d.tf2, d.b, d.tf, d.h, d.b1 + 2 * d.tw, d.b1); break;
                case ESectionType.I: I(d.b, d.tf, d.b, d.tf, d.h, d.tw, 0); break;
                case ESectionType.IASYM: I(d.b1, d.tf1, d.b2, d.tf2, d.h, d.tw, 0); break;
                case ESectionType.T: T(d.b, d.tf, d.h, d.tw); break;
                case ESectionType.L: L(d.b, d.h, d.tf, d.tw); break;
                case ESectionType.C: C(d.b, d.tf, d.h, d.tw); break;
                case ESectionType.Z:
                    Poly(null, 0, 0, d.b - d.l1, 0, d.b - d.l1, d.h1, d.b, d.h1, d.b, d.h, d.l2, d.h, d.l2, d.h - d.h2, 0, d.h - d.h2); break;
                case ESectionType.TASYM:
                    Poly(null, 0, 0, d.b, 0, d.b, d.h - d.h1, d.b - d.l1, d.h - d.h1, d.b - d.l1, d.h, d.l2, d.h, d.l2, d.h - d.h2, 0, d.h - d.h2); break;
                case ESectionType.DRECT: Rect(null, 0, 0, d.b, d.h); Rect(null, d.b + d.d, 0, 2 * d.b + d.d, d.h); break;
                case ESectionType.POLYG: Hexagon(d.d, 0); break;
                case ESectionType.POLYG_HOLLOW: Hexagon(d.d, d.t); break;
                case ESectionType.ROUND: case ESectionType.CABLE: Round(d.d, 0); break;
                case ESectionType.TUBE: Round(d.d, d.t); break;
                case ESectionType.ROUNDH: // flat side on the left, d high
                    StartContour(0, d.d); LineTo(0, 0); ArcTo(new REXxyz(0, d.d), new REXxyz(d.d / 2, d.d / 2)); break;
                case ESectionType.ROUNDQ: // quarter of a circle of radius d about (0,0)
                    StartContour(0, 0); LineTo(d.d, 0); ArcTo(new REXxyz(0, d.d), new REXxyz(d.d * Math.Sqrt(0.5), d.d * Math.Sqrt(0.5))); LineTo(0, 0); break;
                case ESectionType.CROSS: // an I (web P1, flanges P2) with a T (web P3, flange P4) on each side of its web
                    double hw = d.P1_T / 2, hl = d.P1_L / 2, hf = d.P2_L / 2, hn = d.P3_T / 2, e = hw + d.P3_L, f = e + d.P4_T, hp = d.P4_L / 2;
                    double[] half = { -hf, -hl - d.P2_T, hf, -hl - d.P2_T, hf, -hl, hw, -hl, hw, -hn, e, -hn, e, -hp, f, -hp, f, hp, e, hp, e, hn, hw, hn, hw, hl, hf, hl };
                    Poly(null, half.Concat(half.Select(v => -v)).ToArray()); break;
            }
            ToOrigin();
        }

        private ContourCont Poly(ContourCont parent, params double[] xy)
        {
            ContourCont cont = StartContour(xy[0], xy[1], parent != null, parent);
            for (int i = 2; i < xy.Length; i += 2)
                LineTo(xy[i], xy[i + 1]);
            LineTo(xy[0], xy[1]);
            return cont;
        }

        private ContourCont Rect(ContourCont parent, double x0, double y0, double x1, double y1)
        {
            return Poly(parent, x0, y0, x1, y0, x1, y1, x0, y1);
        }

        private void Box(double b, double h, double tw, double tf)
        {
            Rect(Rect(null, 0, 0, b, h), tw, tf, b - tw, h - tf);
        }

        /// <summary>
        /// I about x = 0: top flange bt x tt, bottom flange bb x tb, web h x tw, a hole as wide as 'hole' between the flanges.
        /// </summary>
        private void I(double bt, double tt, double bb, double tb, double h, double tw, double hole)
        {
            double y = tb + h;
            ContourCont cont = Poly(null, -bb / 2, 0, bb / 2, 0, bb / 2, tb, tw / 2, tb, tw / 2, y, bt / 2, y, bt / 2, y + tt,
                -bt / 2, y + tt, -bt / 2, y, -tw / 2, y, -tw / 2, tb, -bb / 2, tb);
            if (hole > 0)
                Rect(cont, -hole / 2, tb, hole / 2, y);
        }

        /// <summary>
        /// T: web h x tw, flange b x tf on top.
        /// </summary>
        private void T(double b, double tf, double h, double tw)
        {
            Poly(null, -tw / 2, 0, tw / 2, 0, tw / 2, h, b / 2, h, b / 2, h + tf, -b / 2, h + tf, -b / 2, h, -tw / 2, h);
        }

        /// <summary>
        /// Angle: leg b x tf at the bottom, leg h x tw on the left.
        /// </summary>
        private void L(double b, double h, double tf, double tw)
        {
            Poly(null, 0, 0, b, 0, b, tf, tw, tf, tw, h, 0, h);
        }

        /// <summary>
        /// Channel open to the right: flanges b x tf, web h x tw between them.
        /// </summary>
        private void C(double b, double tf, double h, double tw)
        {
            Poly(null, 0, 0, b, 0, b, tf, tw, tf, tw, tf + h, b, tf + h, b, h + 2 * tf, 0, h + 2 * tf);
        }

        /// <summary>
        /// Hexagon d across its flats (flats at top and bottom), a concentric hexagonal hole leaving walls t thick.
        /// </summary>
        private void Hexagon(double d, double t)
        {
            ContourCont cont = null;
            foreach (double a in t > 0 ? new[] { d, d - 2 * t } : new[] { d })
            {
                double s = a / Math.Sqrt(3), r = a / 2;
                cont = Poly(cont, -s / 2, -r, s / 2, -r, s, 0, s / 2, r, -s / 2, r, -s, 0);
            }
        }

        /// <summary>
        /// Circle of diameter d, a concentric hole leaving walls t thick.
        /// </summary>
        private void Round(double d, double t)
        {
            ContourCont cont = StartContour(0, 0);
            Circle(0, 0, d / 2);
            if (t > 0)
            {
                StartContour(0, 0, true, cont);
                Circle(0, 0, d / 2 - t);
            }
        }

        private void ToOrigin()
        {
            BoundingBoxREXxyz box = GetBoundingBox();
            Translate(-box.Min.x, -box.Min.y);
        }
    }
}
