using System;
using System.Drawing;

namespace REX.Common.Geometry
{
	/// <summary>
	/// Description of SlabLayer.
	/// </summary>
	public class REXSlabLayer
	{
		#region Attributes
		/// <summary>
		/// Gets or Set the Layer Name
		/// </summary>
		public string LayerName { get; set; }
		/// <summary>
		/// Gets or Set the Material Name
		/// </summary>
		public string MaterialName { get; set; }
		/// <summary>
		/// Gets or Set the Material associated to the Layer
		/// </summary>
		public object MaterialObject { get; set; }
        public double Thickness { get; set; }
        public bool IsStructure { get; set; }
        public double TopOffset { get; set; }
        public Color LayerColor { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Default constructor
        /// </summary>
        public REXSlabLayer()
		{
		}
		/// <summary>
		/// Custom Constructor: 
		/// </summary>
		/// <param name="name">Layer Name</param>
		/// <param name="materialName">Material Name</param>
		/// <param name="material">Material Object</param>
		/// <param name="thickness">Layer Thickness</param>
		/// <param name="structure">Is structure</param>
		/// <param name="topOffset">Top offset of the layer</param>
		/// <param name="col">Layer color</param>
		public REXSlabLayer(string name, string materialName, object material, double thickness, bool structure, double topOffset, Color col)
		{
			MaterialName = materialName;
			MaterialObject = material;
			Thickness = thickness;
			IsStructure = structure;
            TopOffset = topOffset;
            LayerName = name;
            LayerColor = col;

        }
        #endregion
    }
}
