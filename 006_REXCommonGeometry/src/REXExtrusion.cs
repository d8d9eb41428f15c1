namespace REX.Common.Geometry
{
	/// <summary>This class represents a geometric volume with one contour and a constant thickness</summary>
	public class REXExtrusion : REXSolid
	{
		//Fields
		private double thickness;
		//Methods
		/// <summary> Constructor </summary>
		public REXExtrusion( double t, bool hole) : base(hole, ESolidType.extrusion)
		{
			thickness = t;
		}
		//Properties
		/// <summary>Thickness of the extruded object. Can be negative.</summary>
		public double Thickness
		{
			get { return thickness; }
			set { thickness = value; }
		}
		/// <summary>Get the selected contour.</summary>
		/// <returns>the selected contour</returns>
		public REXContour GetContour()
		{
			return Contour;
		}
		protected override REXContour CurrentContour
		{
			get
			{
				return Contour;
			}
			set
			{
				Contour = value;
			}
		}

		/// <summary>Recalculate object (e.g. for scale)</summary>
		/// <param name="coeff">Scale coefficient</param>
		public override void Recalculate(double coeff)
		{
			if (Contour != null)
			{
				Contour.Recalculate(coeff);
			}
			thickness *= coeff;
		}
	}
}
