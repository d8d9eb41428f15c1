/*
 * Describes one structural cross-section: its type code, turn flag, angle, taper flag, start and
 * end dimensions, start and end characteristics, a 2D contour, a material and an element category.
 * Constructors create it empty, copy it, wrap a compound profile, or map a REXSectionParams shape
 * onto typed dimensions. SetDimension and SetCharacteristics read a REXDBParams table, and
 * FillDBParams writes one back; a tapered section splits its columns into start and end sets by
 * name prefix. The Calculate methods build a Contour_Section from this object and store the axis
 * distances, area, inertias and mass it yields back into the start or end objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using REX.ContentGenerator.Converters;
using REX.ContentGenerator.Geometry;
using REX.Common.Geometry;
using REX.Common.ADO;

namespace REX.ContentGenerator.Families
{    
	[Serializable]
    public class REXSectionParamDescription : REXParamDescription
	{
        #region Properties
        /// <summary>
        /// Backs SectionType; UNKNOWN makes the main-axis step fall back to the contour's bounding
        /// box and keeps dimensions out of the database round trip.
        /// </summary>
        ESectionType _code;
        bool _turned; 
        double _angle;
        bool _Tapered;
        REXSectionParamDimensions _Dimensions;
        /// <summary>
        /// The end-side objects are read, written, calculated and compared only when _Tapered is
        /// true.
        /// </summary>
        REXSectionParamDimensions _DimensionsEnd;
        REXSectionParamCharacteristics _Characteristics;
        REXSectionParamCharacteristics _CharacteristicsEnd;
        Contour_Compound2D _Contour;
        /// <summary>
        /// Not exposed as a property; set only by constructors and FamilyTypePropertyChanged, and
        /// it picks the unit weight used for MASS.
        /// </summary>
        EMaterial Material;
        EElementType _Element;
        

        #region Movilidad de Secciones
        public REXSectionParamCharacteristics Characteristics
        {
            get { return _Characteristics; }
            set { this._Characteristics = value; }
        }

        public REXSectionParamCharacteristics CharacteristicsEnd
        {
            get { return _CharacteristicsEnd; }
            set { this._CharacteristicsEnd = value; }
        }

        public ESectionType SectionType
        {
            get { return _code; }
            set { this._code = value; }
        }
        public bool IsTurned
        {
            get { return _turned; }
            set { this._turned = value; }
        }
        public double Angle
        {
            get { return _angle; }
            set { this._angle = value; }
        }
        public bool Tapered
        {
            get { return _Tapered; }
            set { this._Tapered = value; }
        }

        public REXSectionParamDimensions Dimensions
        {
            get { return _Dimensions; }
            set { this._Dimensions = value; }
        }
        public REXSectionParamDimensions DimensionsEnd
        {
            get { return _DimensionsEnd; }
            set { this._DimensionsEnd = value; }
        }

        public Contour_Compound2D Contour { get => _Contour; set => _Contour = value; }
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Creates every nested object so later methods can use Dimensions, Characteristics and
        /// Contour without null checks.
        /// </summary>
        public REXSectionParamDescription()
		{
			Dimensions = new REXSectionParamDimensions();
			DimensionsEnd = new REXSectionParamDimensions();
			_Characteristics = new REXSectionParamCharacteristics();
			_CharacteristicsEnd = new REXSectionParamCharacteristics();
			Tapered = false;
			SectionType = ESectionType.UNKNOWN;
			Material = EMaterial.UNKNOWN;
			_Element = EElementType.UNKNOWN;
			_Contour = new Contour_Compound2D();
			
		}

        /// <summary>
        /// Assigns no fields in its own body, unlike the other constructors.
        /// </summary>
        protected REXSectionParamDescription(System.Runtime.Serialization.SerializationInfo info,System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{    
		}

		public REXSectionParamDescription(bool tapered)
		{
			Dimensions = new REXSectionParamDimensions();
			Tapered = tapered;
			DimensionsEnd = new REXSectionParamDimensions();
			_Characteristics = new REXSectionParamCharacteristics();
			_CharacteristicsEnd = new REXSectionParamCharacteristics();
			SectionType = ESectionType.UNKNOWN;
			Material = EMaterial.UNKNOWN;
			_Element = EElementType.UNKNOWN;
			_Contour = new Contour_Compound2D();
		}

		/// <summary>
		/// Builds new nested objects from the pattern's ones instead of sharing references; Clone
		/// relies on this.
		/// </summary>
		public REXSectionParamDescription(REXSectionParamDescription pattern)
		{
			Dimensions = new REXSectionParamDimensions(pattern.Dimensions);
			DimensionsEnd = new REXSectionParamDimensions(pattern.DimensionsEnd);
			_Characteristics = new REXSectionParamCharacteristics(pattern.Characteristics);
			_CharacteristicsEnd = new REXSectionParamCharacteristics(pattern.CharacteristicsEnd);
			SectionType = pattern.SectionType;
			IsTurned = pattern.IsTurned;
			Angle = pattern.Angle;
			Tapered = pattern.Tapered;
			_Contour = new Contour_Compound2D(pattern.Contour);
			this.Material = pattern.Material;
			this._Element = pattern._Element;
			
		}

		/// <summary>
		/// The type stays UNKNOWN, so the section is described only by the contour built from the
		/// profile.
		/// </summary>
		internal REXSectionParamDescription(REXCompoundSectionProfile profile, EMaterial mat, EElementType elemcat)
		{
			Dimensions = new REXSectionParamDimensions();
			DimensionsEnd = new REXSectionParamDimensions();
			_Contour = new Contour_Compound2D(profile);
			Material = mat;
			_Element = elemcat;
			SectionType = ESectionType.UNKNOWN;
			IsTurned = false;
			Angle = 0;
			Tapered = false;
			_Characteristics = new REXSectionParamCharacteristics();
			_CharacteristicsEnd = new REXSectionParamCharacteristics();
		}

		/// <summary>
		/// Copies contour, turn and angle from par, then converts par's shape dimensions into the
		/// typed Dimensions layout.
		/// </summary>
		public REXSectionParamDescription(REXSectionParams par, EMaterial mat, EElementType elemcat)
		{
			Dimensions = new REXSectionParamDimensions();
			DimensionsEnd = new REXSectionParamDimensions();
			_Contour = new Contour_Compound2D(par.Contour);
			Material = mat;
			_Element = elemcat;
			SectionType = ESectionType.UNKNOWN;
			IsTurned = par.turned;
			Angle = par.angle;
			Tapered = false;
			_Characteristics = new REXSectionParamCharacteristics();
			_CharacteristicsEnd = new REXSectionParamCharacteristics();
			
			// For any other material and element pair the switch is skipped and the type stays
			// UNKNOWN.
			if (mat == EMaterial.STEEL || mat == EMaterial.CONCRETE || mat == EMaterial.WOOD || elemcat == EElementType.BEAM || elemcat == EElementType.COLUMN)
				switch (par.type)
				{
					case REXSectionType.Ishape:
						if (System.Math.Abs(par.Dimens.bf2 - par.Dimens.bf) < Epsilon && System.Math.Abs(par.Dimens.tf - par.Dimens.tf2) < Epsilon)
						{
							SectionType = ESectionType.I;
							Dimensions.b = par.Dimens.bf;
							Dimensions.h = par.Dimens.h - 2 * par.Dimens.tf;
							Dimensions.tf = par.Dimens.tf;
							Dimensions.tw = par.Dimens.tw;
							Dimensions.vpz = par.Dimens.h / 2;
							Dimensions.vz = Dimensions.vpz;
							Dimensions.vpy = par.Dimens.bf / 2;
							Dimensions.vy = Dimensions.vpy;
						}
						else
						{
							// Unequal flanges: b1 and tf1 come from the second flange, b2 and tf2
							// from the first, and h becomes h minus both thicknesses, e.g. 300 -
							// 12 - 8 = 280.
							SectionType = ESectionType.IASYM;
							Dimensions.b1 = par.Dimens.bf2;
							Dimensions.b2 = par.Dimens.bf;
							Dimensions.h = par.Dimens.h - par.Dimens.tf - par.Dimens.tf2;
							Dimensions.tf1 = par.Dimens.tf2;
							Dimensions.tf2 = par.Dimens.tf;
							Dimensions.tw = par.Dimens.tw;
							Dimensions.vpz = par.Dimens.h / 2;
							Dimensions.vz = Dimensions.vpz;
							Dimensions.vpy = par.Dimens.bf / 2;
							Dimensions.vy = Dimensions.vpy;
						}
						break;
					case REXSectionType.Lshape:
						SectionType = ESectionType.L;
						// A turned angle takes the second flange's width and thickness.
						if (par.turned)
						{
							Dimensions.tw = par.Dimens.tw;
							Dimensions.tf = par.Dimens.tf2;
							Dimensions.b = par.Dimens.bf2;
							Dimensions.h = par.Dimens.h;
						}
						else
						{
							Dimensions.tw = par.Dimens.tw;
							Dimensions.tf = par.Dimens.tf;
							Dimensions.b = par.Dimens.bf;
							Dimensions.h = par.Dimens.h;
						}
						Dimensions.vpz = Dimensions.h / 2;
						Dimensions.vz = Dimensions.vpz;
						Dimensions.vpy = Dimensions.b / 2;
						Dimensions.vy = Dimensions.vpy;
						break;
					case REXSectionType.Rectangular:
						SectionType = ESectionType.RECT;
						Dimensions.b = par.Dimens.b;
						Dimensions.h = par.Dimens.h;
						Dimensions.vpz = Dimensions.h / 2;
						Dimensions.vz = Dimensions.vpz;
						Dimensions.vpy = Dimensions.b / 2;
						Dimensions.vy = Dimensions.vpy;
						break;
					case REXSectionType.RoundBar:
						SectionType = ESectionType.ROUND;
						// par gives a radius, so the diameter is twice it and every fibre distance
						// equals the radius.
						Dimensions.d = 2 * par.Dimens.rad;
						Dimensions.vpz = par.Dimens.rad;
						Dimensions.vz = par.Dimens.rad;
						Dimensions.vpy = par.Dimens.rad;
						Dimensions.vy = par.Dimens.rad;
						break;
					case REXSectionType.Tshape:
						SectionType = ESectionType.T;
						Dimensions.h = par.Dimens.h;
						Dimensions.tw = par.Dimens.tw;
						if (par.turned)
						{
							Dimensions.b = par.Dimens.bf2;
							Dimensions.tf = par.Dimens.tf2;
						}
						else
						{
							Dimensions.b = par.Dimens.bf;
							Dimensions.tf = par.Dimens.tf;
						}
						// The distances use the full height before h is cut to the web height
						// below; h 200 and tf 20 give vpz 100 and store h 180.
						Dimensions.vpz = Dimensions.h / 2;
						Dimensions.vz = Dimensions.vpz;
						Dimensions.vpy = Dimensions.b / 2;
						Dimensions.vy = Dimensions.vpy;
						Dimensions.h = (Dimensions.h - Dimensions.tf);
						break;
					case REXSectionType.Cshape:
						// Only equal flanges map to C; otherwise the type stays UNKNOWN and
						// Dimensions keep their defaults.
						if (System.Math.Abs(par.Dimens.bf2 - par.Dimens.bf) < Epsilon && System.Math.Abs(par.Dimens.tf - par.Dimens.tf2) < Epsilon)
						{
							SectionType = ESectionType.C;
							Dimensions.h = par.Dimens.h;
							Dimensions.b = par.Dimens.bf;
							Dimensions.tf = par.Dimens.tf;
							Dimensions.tw = par.Dimens.tw;
							// Adds two flange thicknesses to par's h: h 200 and tf 10 give vpz
							// 110, while h itself is stored unchanged.
							Dimensions.vpz = (par.Dimens.h + 2 * Dimensions.tf) / 2;
							Dimensions.vz = Dimensions.vpz;
							Dimensions.vpy = par.Dimens.bf / 2;
							Dimensions.vy = Dimensions.vpy;
						}
						break;
				}
		}

		/// <summary>
		/// Non-tapered sections read the whole table into Dimensions. Tapered ones send each column
		/// containing Bottom or Start to the start set and Top or End to the end set, keyed by the
		/// name with those words removed and trimmed: "Bottom b" becomes "b". Columns matching
		/// neither are dropped, and start words are tested first.
		/// </summary>
		internal void SetDimension(REXDBParams desc)
		{
			if (!Tapered)
				Dimensions = new REXSectionParamDimensions(desc);
			else
			{
				Dimensions = new REXSectionParamDimensions();
				DimensionsEnd = new REXSectionParamDimensions();
				foreach (DTableDataObject data in desc.ParamsCollection.DataList)
				{
					if (data.column.Contains("Bottom") || data.column.Contains("Start"))
					{
						string key = data.column.Replace("Bottom", " ");
						key = key.Replace("Start", " ");
						key = key.Trim();
						Dimensions.SetValue(key, data.data);
					}
					else if (data.column.Contains("Top") || data.column.Contains("End"))
					{
						string key = data.column.Replace("Top", " ");
						key = key.Replace("End", " ");
						key = key.Trim();
						DimensionsEnd.SetValue(key, data.data);
					}
				}
			}
		}

		/// <summary>
		/// Uses the same column routing as SetDimension, but fills the characteristics objects.
		/// </summary>
		internal void SetCharacteristics(REXDBParams desc)
		{
			if (!Tapered)
				Characteristics = new REXSectionParamCharacteristics(desc);
			else
			{
				Characteristics = new REXSectionParamCharacteristics();
				CharacteristicsEnd = new REXSectionParamCharacteristics();
				foreach (DTableDataObject data in desc.ParamsCollection.DataList)
				{
					if (data.column.Contains("Bottom") || data.column.Contains("Start"))
					{
						string key = data.column.Replace("Bottom", " ");
						key = key.Replace("Start", " ");
						key = key.Trim();
						Characteristics.SetValue(key, data.data);
					}
					else if (data.column.Contains("Top") || data.column.Contains("End"))
					{
						string key = data.column.Replace("Top", " ");
						key = key.Replace("End", " ");
						key = key.Trim();
						CharacteristicsEnd.SetValue(key, data.data);
					}
				}
			}
		}

		/// <summary>
		/// Tapered must be read before SetDimension and SetCharacteristics, since it decides
		/// whether columns are split. Missing keys leave the constructor defaults, and an UNKNOWN
		/// code skips loading dimensions and characteristics.
		/// </summary>
		internal static REXSectionParamDescription GetParamSectionFromParamCertified(REXDBParams desc)
		{
			REXSectionParamDescription settings = new REXSectionParamDescription();
			int par;
			if (desc.GetInt("code", out par))
				settings.SectionType = GeneralFunctions.GetSectionType(par);
			if (desc.GetInt("Tapered", out par))
				settings.Tapered = GeneralFunctions.GetBool(par);
			if (desc.GetInt("turned", out par))
				settings.IsTurned = GeneralFunctions.GetBool(par);
			if (settings.SectionType != ESectionType.UNKNOWN)
			{
				settings.SetDimension(desc);
				settings.SetCharacteristics(desc);
			}
			return settings;
		}
		
		#endregion

		#region Interface External Modification

		/// <summary>
		/// identity writes code, turned and Tapered; characteristic writes values. Tapered sections
		/// prefix start and end names with "Bottom "/"Top " for columns and "Start "/"End "
		/// otherwise, matching what SetDimension strips. UNKNOWN types write only the start
		/// characteristics; material and element are never written.
		/// </summary>
		internal override void FillDBParams(REXDBParams desc, bool identity, bool characteristic)
		{
			if (identity)
			{
				desc.SetParam("code", GeneralFunctions.GetSectionType(SectionType));
				desc.SetParam("turned", GeneralFunctions.SetBool(IsTurned));
				desc.SetParam("Tapered", GeneralFunctions.SetBool(Tapered));
			}
			if (characteristic)
			{
				if (SectionType != ESectionType.UNKNOWN)
				{
					if (!Tapered)
					{
						Dimensions.FillDBParams(desc, false, true);
						_Characteristics.FillDBParams(desc, false, true);
					}
					else
					{
						String start = "";
						String end = "";
						if (_Element == EElementType.COLUMN)
						{
							start = "Bottom ";
							end = "Top ";
						}
						else
						{
							start = "Start ";
							end = "End ";
						}
						_Dimensions.FillDBParams(desc,start, false, true);
						_Characteristics.FillDBParams(desc,start, false, true);
						_DimensionsEnd.FillDBParams(desc,end, false, true);
						_CharacteristicsEnd.FillDBParams(desc,end, false, true);
					}
				}
				else
				{
					_Characteristics.FillDBParams(desc, false, true);
				}
			}
		}

		/// <summary>
		/// Fills a new table, so nothing from earlier calls is carried over.
		/// </summary>
		internal override REXDBParams GetDBParams(bool identity, bool characteristic)
		{
			REXDBParams dataBaseParams = new REXDBParams();
			FillDBParams(dataBaseParams, identity, characteristic);
			return dataBaseParams;
		}

		/// <summary>
		/// Returns true only when the section type is listed for the given material; concrete also
		/// needs a column or beam element, while steel and wood ignore the element.
		/// </summary>
		public bool GetMaterialDependence(EMaterial mat, EElementType type)
		{
			if (mat == EMaterial.CONCRETE && type == EElementType.COLUMN)
				if (_code == ESectionType.RECT || _code == ESectionType.T || _code == ESectionType.TASYM || _code == ESectionType.L || _code == ESectionType.Z || _code == ESectionType.POLYG || _code == ESectionType.ROUND || _code == ESectionType.ROUNDH || _code == ESectionType.ROUNDQ)
				    return true;
			if (mat == EMaterial.CONCRETE && type == EElementType.BEAM)
				if (_code == ESectionType.RECT || _code == ESectionType.T || _code == ESectionType.IASYM)
				    return true;
			if (mat == EMaterial.STEEL)
				if (_code == ESectionType.RECT_HOLLOW || _code == ESectionType.TUBE || _code == ESectionType.BOX1 || _code == ESectionType.BOX2 || _code == ESectionType.BOX3 || _code == ESectionType.I || _code == ESectionType.IASYM || _code == ESectionType.T || _code == ESectionType.C || _code == ESectionType.CROSS || _code == ESectionType.POLYG_HOLLOW || _code == ESectionType.RECT || _code == ESectionType.ROUND)
				    return true;
			if (mat == EMaterial.WOOD)
				if (_code == ESectionType.DRECT || _code == ESectionType.ROUND || _code == ESectionType.RECT)
				    return true;
			return false;
		}

		/// <summary>
		/// Clears vpz and vpy on both ends first, since SetMainAxisParams leaves them untouched for
		/// unlisted types or an UNKNOWN type with an empty bounding box.
		/// </summary>
		public void CalculateMainAxisParams()
		{
			Dimensions.vpz = 0;
			Dimensions.vpy = 0;
			DimensionsEnd.vpz = 0;
			DimensionsEnd.vpy = 0;
			CalculateMainAxisParams(true);
			if (Tapered)
				CalculateMainAxisParams(false);
		}

		/// <summary>
		/// Runs the main-axis step before the characteristics step.
		/// </summary>
		public void CalculataMainAxisAndCharacteristics()
		{
			CalculateMainAxisParams();
			CalculateCharacteristics();
		}

		public void CalculateCharacteristics()
		{
			CalculateCharacteristics(true);
			if (Tapered)
				CalculateCharacteristics(false);
		}

		/// <summary>
		/// Here the sixth to ninth outputs are bound to Xg, Yg, Ix, Iy in that order; Ix is stored
		/// as IY and Iy as IZ. The local Characteristics shadows the property and points at the
		/// start or end object. Mass is unit weight times area over 9.82: steel with A 0.01 gives
		/// 77010 * 0.01 / 9.82, about 78.42.
		/// </summary>
		void CalculateCharacteristics(bool start)
		{		
			Contour_Section contour = new Contour_Section(this, start);
			double A = 0;
			double Asx = 0;
			double Asy = 0;
			double Vpx = 0;
			double Vpy = 0;
			double Ix = 0;
			double Iy = 0;
			double Xg = 0;
			double Yg = 0;
			contour.GetGeometryParams(out A, out Asx, out Asy, out Vpx, out Vpy, out Xg, out Yg, out Ix, out Iy);
			REXSectionParamCharacteristics Characteristics  = start ? this.Characteristics : this.CharacteristicsEnd;
			Characteristics.A = A;
			Characteristics.IY = Ix;
			Characteristics.IZ = Iy;
			Characteristics.MASS = (GetUnitWeight() * Characteristics.A) / 9.82;
		}

		/// <summary>
		/// Here the outputs are bound in the order Ix, Iy, Xg, Yg; only Vpx and Vpy are used.
		/// </summary>
		void CalculateMainAxisParams(bool start)
		{
			Contour_Section contour = new Contour_Section(this, start);
			double A = 0;
			double Asx = 0;
			double Asy = 0;
			double Vpx = 0;
			double Vpy = 0;
			double Ix = 0;
			double Iy = 0;
			double Xg = 0;
			double Yg = 0;
			contour.GetGeometryParams(out A, out Asx, out Asy, out Vpx, out Vpy, out Ix, out Iy, out Xg, out Yg);
			if (start)
				SetMainAxisParams(Vpx, Vpy, this.Dimensions);
			else
				SetMainAxisParams(Vpx, Vpy, this.DimensionsEnd);

		}

		/// <summary>
		/// Materials not listed return 0, which makes MASS 0.
		/// </summary>
		private double GetUnitWeight()
		{
			switch (Material)
			{
				case EMaterial.STEEL:
					return 77010.0;
				case EMaterial.WOOD:
					return 4707.192;
				case EMaterial.CONCRETE:
					return 24530.0;
				default:
					return 0.0;
			}
		}
		/// <summary>
		/// x and y are the section's own distances from the contour; vpy and vpz take them directly
		/// and vy and vz are the remainder of the width or depth. Doubly symmetric types set both
		/// sides equal. For T, h is the web height, so depth is tf + h: b 200, x 80 gives vy 120.
		/// Types not listed leave Dim unchanged.
		/// </summary>
		private void SetMainAxisParams(double x, double y, REXSectionParamDimensions Dim)
		{
			switch (SectionType)
			{
				case ESectionType.RECT_HOLLOW:
				case ESectionType.RECT:
				case ESectionType.TUBE:
				case ESectionType.ROUND:
				case ESectionType.BOX1:
				case ESectionType.BOX2:
				case ESectionType.I:
				case ESectionType.CROSS:
				case ESectionType.POLYG:
				case ESectionType.POLYG_HOLLOW:
				case ESectionType.DRECT:
					Dim.vpy = x;
					Dim.vy = Dim.vpy;
					Dim.vpz = y;
					Dim.vz = y;
					break;
				case ESectionType.T:
					Dim.vpy = x;
					Dim.vy = Dim.b - x;
					Dim.vpz = y;
					Dim.vz = Dim.tf + Dim.h - y;
					break;
				case ESectionType.Z:
				case ESectionType.L:
				case ESectionType.TASYM:
					Dim.vpy = x;
					Dim.vy = Dim.b - x;
					Dim.vpz = y;
					Dim.vz = Dim.h - y;
					break;
				case ESectionType.BOX3:
					Dim.vpy = x;
					Dim.vy = Dim.b - x;
					Dim.vpz = y;
					Dim.vz = Dim.h + Dim.tf + Dim.tf2 - y;
					break;
				case ESectionType.ROUNDH:
					Dim.vpy = x;
					Dim.vy = Dim.d / 2 - x;
					Dim.vpz = y;
					Dim.vz = Dim.d - y;
					break;
				case ESectionType.ROUNDQ:
					Dim.vpy = x;
					Dim.vy = Dim.d - x;
					Dim.vpz = y;
					Dim.vz = Dim.d - y;
					break;
				case ESectionType.IASYM:
					Dim.vpy = x;
					Dim.vy = Dim.b2 - x;
					Dim.vpz = y;
					Dim.vz = Dim.h + Dim.tf1 + Dim.tf2 - y;
					break;
				case ESectionType.C:
					Dim.vpy = x;
					Dim.vy = Dim.b - x;
					Dim.vpz = y;
					Dim.vz = Dim.h + Dim.tf + Dim.tf - y;
					break;
				// Always measures against the start contour's bounding box, even when Dim is the
				// end set, and does nothing if the box has no corners.
				case ESectionType.UNKNOWN:
					var BB = GetBoundingBox(true);
					if (BB.Min !=null && BB.Max != null)
					{
                                Dim.vpy =( x - BB.Min.x);
						Dim.vy = (BB.Max.x - x);
						Dim.vpz = (y - BB.Min.y);
						Dim.vz = BB.Max.y - y;
					}
					break;	
			}
		}
		/// <summary>
		/// Grows the box over every point that each curve of the contour returns from
		/// GetPointList(false).
		/// </summary>
		private BoundingBoxREXxyz GetBoundingBox(bool start)
		{
			REX.Common.Geometry.BoundingBoxREXxyz BB = new REX.Common.Geometry.BoundingBoxREXxyz();
			foreach(var curva in GetContour(start).Shape)
			{
				foreach(var pt in curva.GetPointList(false))
				{
					BB.AddPoint(pt);
				}
			}
			return BB;
		}
		#endregion

		/// <summary>
		/// Reacts only to "Material" and "ElementType", casting the value directly; other property
		/// names are ignored.
		/// </summary>
		internal override void FamilyTypePropertyChanged(string property, object value)
		{
			if(property == "Material")
                Material = (EMaterial)value;
			else if(property == "ElementType")
               _Element = (EElementType)value;
		}
		public Contour_Section GetContour(bool start)
		{
			return new Contour_Section(this, start);

        }
		/// <summary>
		/// Appends this class's serialisable property names to the base list; Version is only
		/// passed on to the base.
		/// </summary>
		protected override List<string> GetPropertyStringList(long Version)
		{ 
			List<string> listStrings = base.GetPropertyStringList(Version);
			listStrings.AddRange(new string[] { "Characteristics" , "CharacteristicsEnd" ,"SectionType" , "IsTurned" , "Angle" , "Tapered" , "Dimensions" , "DimensionsEnd" , "Contour" });
            return listStrings;
        }
        /// <summary>
        /// Returns 1 for any difference and 0 for a match, never a negative value, so it serves as
        /// an equality test only. Angle is compared exactly, end dimensions only when tapered,
        /// UNKNOWN contours only by shape count; characteristics, material and element are not
        /// compared.
        /// </summary>
        public override int CompareTo(object obj)
        {
            REXSectionParamDescription sp = obj as REXSectionParamDescription;
            if (sp == null) return 1;
            if (this._code != sp._code) return 1;
            if (this._turned != sp._turned) return 1;
            if (this._angle != sp._angle) return 1;
            if (this._Tapered != sp._Tapered) return 1;

            if (this.Dimensions.CompareTo(sp.Dimensions) != 0) return 1;
            if (this._Tapered && this.DimensionsEnd.CompareTo(sp.DimensionsEnd) != 0) return 1;

            if (this._code == ESectionType.UNKNOWN)
                if (this._Contour.Shape.Count != sp.Contour.Shape.Count)
                {
                    return 1;
                }

            return 0;
        }
        public override object Clone()
        {
            return new REXSectionParamDescription(this);
        }
    }
}
