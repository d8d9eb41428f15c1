namespace REX.Common.Geometry
{
	/// <summary>This class represents a geometric volume with one contour and a second contour, which isn't closed</summary>
	public class REXSweep : REXSolid
	{
		//Fields
		private ESweepElem _CurrentElement;
		private REXContour ContourLine;
		//Methods
		/// <summary> Constructor </summary>
		public REXSweep( bool hole ) : base (hole, ESolidType.sweep)
		{
		}
		//Properties
		/// <summary>Determines which of the two contours is being defined at the moment.</summary>
		public ESweepElem CurrentElement
		{
			get { return _CurrentElement; }
			set { _CurrentElement = value; }
		}
		protected override REXContour CurrentContour
		{
			get
			{
				if (CurrentElement == ESweepElem.shape) return Contour;
				return ContourLine;
			}
			set
			{
				if (CurrentElement == ESweepElem.shape) Contour = value;
				else ContourLine = value;
			}
		}
		/// <summary>Recalculate object (e.g. for scale)</summary>
		/// <param name="coeff">Scale coefficient</param>
		public override void Recalculate(double coeff)
		{
			Contour.Recalculate(coeff);
			ContourLine.Recalculate(coeff);
		}
		/// <summary>Get the selected contour.</summary>
		/// <param name="elem">The element of the sweep object that has to be retrieved</param>
		/// <returns>the selected contour</returns>
		public REXContour GetContour(ESweepElem elem)
		{
			if (elem == ESweepElem.shape) return Contour;
			return ContourLine;
		}
	}
}
