/*
 * Describes a beam's cross-section and longitudinal layout: section type, width, height, length
 * and slab height, plus ordered lists of span lengths and supports. Spans and supports are
 * addressed by zero-based index. AddSpan and AddSupport append to the lists, while the Get and Set
 * methods only touch existing indexes and report a miss with a neutral value or false. The two
 * lists are independent, so the support count is not tied to the span count.
 */
using System.Collections.Generic;

namespace REX.API.Reinforcement.Beam
{
    /// <summary>
    /// Beam reinforcement geometry.
    /// </summary>
    public class Geometry
    {
        #region private fields

        private SectionType m_Type;
		private double m_B;
		private double m_H;		
		private double m_L;		
		private double m_Hs;
		/// <summary>
		/// Span lengths in the order they were added; index 0 is the first span added.
		/// </summary>
		private List<double> m_Span;
		private List<Support> m_Supp;
        #endregion

        #region Constructors

        /// <summary>
        /// Creates object Geometry.
        /// </summary>
        public Geometry()
        {
            m_Type = SectionType.Other;
            m_B = 0;
            m_H = 0;
            m_Hs = 0;
            m_Span = new List<double>();
            m_Supp = new List<Support>();
        }
        #endregion

        #region public properties

        public int CountSpan
        {
            get { return m_Span.Count; }
        }

        public int CountSupport
        {
            get { return m_Supp.Count; }
        }
        #endregion

        #region public functions
        public void AddSpan(double length)
        {
            m_Span.Add(length);
        }

        public void AddSupport(Support support)
        {
            m_Supp.Add(support);
        }

        /// <summary>
        /// An out-of-range index returns 0 instead of throwing. Example: with two spans added,
        /// GetSpanLength(1) returns the second length and GetSpanLength(2) returns 0.
        /// </summary>
        public double GetSpanLength(int noSpan)
        {
            if (noSpan >= 0 && noSpan < CountSpan)
            {
                return m_Span[noSpan];
            }
            else
                return 0;
        }
        /// <summary>
        /// Returns null for any index outside 0 to CountSupport - 1.
        /// </summary>
        public Support GetSupport(int noSupp)
        {
            if (noSupp >= 0 && noSupp < CountSupport)
                return m_Supp[noSupp];
            else
                return null;
        }

        /// <summary>
        /// Overwrites an existing span only; an index at or past CountSpan returns false and does
        /// not grow the list, so new spans must go through AddSpan.
        /// </summary>
        public bool SetSpanLength(int noSpan, double length)
        {
            if (noSpan >= 0 && noSpan < CountSpan)
            {
                m_Span[noSpan] = length;
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool SetSupport(int noSupp, Support support)
        {
            if (noSupp >= 0 && noSupp < CountSupport)
            {
                m_Supp[noSupp] = support;
                return true;
            }
            else
            {
                return false;
            }
        }

        public SectionType Type
        {
            get { return m_Type; }
            set { m_Type = value; }
        }

        public double WidthBeam
        {
            get { return m_B; }
            set { m_B = value; }
        }
        public double HeightBeam
        {
            get { return m_H; }
            set { m_H = value; }
        }

        public double LengthBeam
        {
            get { return m_L; }
            set { m_L = value; }
        }

        public double HeightSlab
        {
            get { return m_Hs; }
            set { m_Hs = value; }
        }

        /// <summary>
        /// Resets the dimensions to 0 and the type to Other, and empties both lists in place.
        /// </summary>
        public void Clear()
        {
            m_Type = SectionType.Other;
            m_B = 0;
            m_H = 0;
            m_L = 0;
            m_Hs = 0;
            m_Span.Clear();
            m_Supp.Clear();
        }
        #endregion
    }
}
