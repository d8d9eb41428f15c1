namespace REX.Common.Geometry
{
	/// <summary>This class represents a geometric volume with two profiles of the same shape</summary>
	public class REXBlend : REXSolid
	{
		//Fields
		private ESectionPosition _CurrentSection;
		private REXContour ContourEnd;
		//Methods
		/// <summary> Constructor </summary>
		public REXBlend( bool hole ): base(hole, ESolidType.blend)
		{
		}
		//Properties
		/// <summary>Determines which of the two profiles is being defined at the moment.</summary>
		public ESectionPosition CurrentSection
		{
			get { return _CurrentSection; }
			set { _CurrentSection = value; }
		}
		protected override REXContour CurrentContour
		{
			get
			{
				if (CurrentSection == ESectionPosition.start )
					return Contour;
				else
					return ContourEnd;
			}
			set
			{
				if (CurrentSection == ESectionPosition.start)
					Contour = value;
				else
					ContourEnd = value;
			}
		}

		/// <summary>Recalculate object (e.g. for scale)</summary>
		/// <param name="coeff">Scale coefficient</param>
		public override void Recalculate(double coeff)
		{
			Contour.Recalculate(coeff);
			ContourEnd.Recalculate(coeff);
		}
		/// <summary>Get the selected contour.</summary>
		/// <param name="position">The position of the selected contour.</param>
		/// <returns>the selected contour</returns>
		public REXContour GetContour(ESectionPosition position)
		{
			if (position == ESectionPosition.start)
				return Contour;
			else
				return ContourEnd;
		}
	}
}
