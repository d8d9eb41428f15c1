using System;
using System.Collections.Generic;

namespace REX.Common.Geometry
{
	/// <summary>This class groups existing solids to act as one solid</summary>
	public class REXCompoundSolid : REXSolid
	{
		//Fields
		public List<REXSolid> _Solids;
		//Methods
		/// <summary> Constructor </summary>
		public REXCompoundSolid() : base(true, ESolidType.compound)
		{
			_Solids = new List<REXSolid>();
		}

		protected override REXContour CurrentContour
		{
			get
			{
				throw new Exception( "REXCompoundSolid doesn't support elements definition");
			}
			set
			{
				throw new Exception("REXCompoundSolid doesn't support elements definition");
			}
		}
		/// <summary>Add a solid to the grouping.</summary>
		public void AddSolid(REXSolid solid)
		{
			Solids.Add(solid);
		}
		/// <summary>Recalculate object (e.g. for scale)</summary>
		/// <param name="coeff">Scale coefficient</param>
		public override void Recalculate(double coeff)
		{
			foreach (REXSolid elem in Solids)
			{
				elem.Recalculate(coeff);
			}
		}
		/// <summary>Assign material to child elements</summary>
		/// <param name="material">Name of material</param>
		public override void SetMaterial(string material)
		{
			foreach (REXSolid elem in Solids)
			{
				elem.SetMaterial(material);
			}
		}
		//Properties
		/// <summary>The grouped solids. The last of the solids in the list is the combined result.</summary>
		public List<REXSolid> Solids { get { return _Solids; } set { _Solids = value; } }
	}
}
