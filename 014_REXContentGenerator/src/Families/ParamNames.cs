/*
 * Holds the string keys shared across the content generator: parameter names written into
 * REXDBParams and property names matched by reflection in the description classes. They are
 * grouped by region for sections, materials, rebar, bolts and custom types. These are compile-time
 * constants, so changing a value changes the key that every caller reads or writes. Several values
 * repeat under different identifiers, such as "NAME", "Symbol", "angle" and the P1_L to P4_T
 * group, so two constants can name the same key.
 */
namespace REX.ContentGenerator.Families
{
  /// <summary>
  /// Each constant's value, not its identifier, is the key text that gets stored or looked up, and
  /// lookups such as Type.GetProperty are case-sensitive.
  /// </summary>
  internal class ParamNames
  {
    public const string UNKNOWN = "UNKNOWN";
    public const string signature = "signature";
    public const string custom = "custom";

    /// <summary>
    /// Differs from DBName in both text and case, so the two are separate keys.
    /// </summary>
    public const string db = "db";
    /// <summary>
    /// REXCustomDescription.FillDBParams writes the database name under this key when identity is
    /// requested. The text also equals the DBName property of REXDBDescription, so the reflection
    /// walk in REXDescription.FillDBParams produces the same key.
    /// </summary>
    public const string DBName = "DBName";
    public const string lang = "lang";

    /// <summary>
    /// The identifier says Version, but the stored key is the short text "ver".
    /// </summary>
    public const string Version = "ver";
    /// <summary>
    /// ESIdentity and Identity hold different text, so they are not interchangeable keys.
    /// </summary>
    public const string ESIdentity = "Identity";
    /// <summary>
    /// This key contains dots. REXDescription.GetValue and SetValue split a name at every '.', so
    /// passing this text there would be read as a path through nested descriptions rather than as
    /// one property.
    /// </summary>
    public const string Identity = "REX.Content.Identity";
    public const string IdentityRebarType = "REX.Content.Identity.RebarTypes";
    public const string IdentityRebarShape = "REX.Content.Identity.RebarShapes";
    public const string IdentityRebarHook = "REX.Content.Identity.RebarHooks";
    /// <summary>
    /// Unique identifier of data
    /// </summary>
    public const string UID = "UID";

    #region Section params
    /// <summary>
    /// Contains a space, so it can never match a C# property name through the reflection lookups in
    /// REXDescription.
    /// </summary>
    public const string Section_Material = "Structural Material";
    /// <summary>
    /// Upper-case table keys in this group must keep their exact case to match by name.
    /// </summary>
    public const string SectionDB_ID = "ID";
    public const string SectionDB_NAME = "NAME";
    public const string SectionDB_DIM1 = "DIM1";
    public const string SectionDB_DIM2 = "DIM2";
    public const string SectionDB_DIM3 = "DIM3";
    public const string SectionDB_SHAPE_TYPE = "SHAPE_TYPE";
    public const string SectionDB_MASS = "MASS";
    public const string SectionDB_SURF = "SURF";
    public const string SectionDB_H = "H";
    public const string SectionDB_B = "B";
    public const string SectionDB_EA = "EA";
    public const string SectionDB_ES = "ES";
    public const string SectionDB_RA = "RA";
    public const string SectionDB_RS = "RS";
    public const string SectionDB_GAP = "GAP";
    public const string SectionDB_SX = "SX";
    public const string SectionDB_SY = "SY";
    public const string SectionDB_SZ = "SZ";
    public const string SectionDB_IX = "IX";
    public const string SectionDB_IY = "IY";
    public const string SectionDB_IZ = "IZ";
    public const string SectionDB_IOMEGA = "IOMEGA";
    public const string SectionDB_VY = "VY";
    public const string SectionDB_VPY = "VPY";
    public const string SectionDB_VZ = "VZ";
    public const string SectionDB_VPZ = "VPZ";
    public const string SectionDB_MSY = "MSY";
    public const string SectionDB_MSZ = "MSZ";
    public const string SectionDB_TORS = "TORS";
    public const string SectionDB_SHEAR_QY = "SHEAR_QY";
    public const string SectionDB_SHEAR_QZ = "SHEAR_QZ";
    public const string SectionDB_GAMMA = "GAMMA";
    public const string SectionDB_SYMBOL = "SYMBOL";
    public const string SectionDB_A_1 = "A_1";
    public const string SectionDB_A_2 = "A_2";
    public const string SectionDB_HAS_MATS = "HAS_MATS";
    public const string SectionDB_MATERIALS = "MATERIALS";
    public const string SectionDB_POINTS = "POINTS";
    public const string SectionDB_IS_THIN = "IS_THIN";
    public const string SectionDB_B_2 = "B_2";
    public const string SectionDB_ES_2 = "ES_2";
    public const string SectionDB_P1_L = "P1_L";
    public const string SectionDB_P1_T = "P1_T";
    public const string SectionDB_P2_L = "P2_L";
    public const string SectionDB_P2_T = "P2_T";
    public const string SectionDB_P3_L = "P3_L";
    public const string SectionDB_P3_T = "P3_T";
    public const string SectionDB_P4_L = "P4_L";
    public const string SectionDB_P4_T = "P4_T";
    public const string SectionDB_NAME1 = "NAME1";
    public const string SectionDB_NAME_REVIT = "NAME_REVIT";
    /// <summary>
    /// The mixed case is part of the key; changing it would break case-sensitive lookups by name.
    /// </summary>
    public const string SectionDB_IYn = "IYn";
    public const string SectionDB_IYb = "IYb";
    /// <summary>
    /// Lower-case "material" and the upper-case "MATERIALS" above are distinct keys.
    /// </summary>
    public const string SectionDB_material = "material";

    /// <summary>
    /// Another dotted key, subject to the same path splitting in REXDescription.GetValue and
    /// SetValue as the identity keys.
    /// </summary>
    public const string SectionParam_Contour = "REX.Content.Contour";
    /// <summary>
    /// Lower-case keys here are distinct from the upper-case table keys above even where the
    /// letters match, for example "h" against "H".
    /// </summary>
    public const string SectionParam_Tapered = "Tapered";
    public const string SectionParam_turned = "turned";
    public const string SectionParam_angle = "angle";
    public const string SectionParam_code = "code";
    public const string SectionParam_b = "b";
    public const string SectionParam_bf = "bf";
    public const string SectionParam_h = "h";
    public const string SectionParam_hf = "hf";
    public const string SectionParam_h1 = "h1";
    public const string SectionParam_h2 = "h2";
    public const string SectionParam_hf1 = "hf1";
    public const string SectionParam_hf2 = "hf2";
    public const string SectionParam_t = "t";
    public const string SectionParam_d = "d";
    public const string SectionParam_tw = "tw";
    public const string SectionParam_tf = "tf";
    public const string SectionParam_b1 = "b1";
    public const string SectionParam_b2 = "b2";
    public const string SectionParam_tf2 = "tf2";
    public const string SectionParam_tf1 = "tf1";
    /// <summary>
    /// These four pairs reuse the exact text of SectionDB_P1_L through SectionDB_P4_T, so either
    /// constant reaches the same key.
    /// </summary>
    public const string SectionParam_p1l = "P1_L";
    public const string SectionParam_p1t = "P1_T";
    public const string SectionParam_p2l = "P2_L";
    public const string SectionParam_p2t = "P2_T";
    public const string SectionParam_p3l = "P3_L";
    public const string SectionParam_p3t = "P3_T";
    public const string SectionParam_p4l = "P4_L";
    public const string SectionParam_p4t = "P4_T";
    public const string SectionParam_l1 = "l1";
    public const string SectionParam_l2 = "l2";
    public const string SectionParam_de = "de";
    #endregion Section params


    #region Material params
    /// <summary>
    /// Same text as SectionDB_NAME. It also matches the NAME member that
    /// REXFamilyType_Material.CompareTo reads from its description.
    /// </summary>
    public const string Material_NAME = "NAME";
    public const string Material_E = "E";
    public const string Material_NU = "NU";
    public const string Material_LX = "LX";
    public const string Material_RO = "RO";
    public const string Material_RE = "RE";
    public const string Material_RE_AXCOMP = "RE_AXCOMP";
    public const string Material_CS = "CS";
    public const string Material_RT = "RT";
    public const string Material_RE_BENDING = "RE_BENDING";
    public const string Material_RE_AXTENS = "RE_AXTENS";
    public const string Material_RE_TRTENS = "RE_TRTENS";
    public const string Material_RE_TRCOMPR = "RE_TRCOMPR";
    public const string Material_RE_SHEAR = "RE_SHEAR";
    public const string Material_DAMPCOEF = "DAMPCOEF";
    public const string Material_GMEAN = "GMEAN";
    public const string Material_KIRCHOFF = "KIRCHOFF";
    public const string Material_RE_CODE = "RE_CODE";
    public const string Material_SECOND_NAME = "SECOND_NAME";
    public const string Material_DESCRIPTION = "DESCRIPTION";
    public const string Material_TYPE = "TYPE";
    public const string Material_THERM = "THERM";
    #endregion Material params


    #region RebarShape params
    /// <summary>
    /// Capitalised "Code" is a separate key from the lower-case SectionParam_code.
    /// </summary>
    public const string RebarShape_Code = "Code";
    #endregion RebarShape params


    #region RebarBarType params
    public const string RebarBarType_STEEL = "Steel";
    public const string RebarBarType_SIZE = "Rebar_size";
    public const string RebarBarType_STANDARD_BEND_DIAM = "stand_bend_diam";
    public const string RebarBarType_STIRRUP_BEND_DIAM = "stirr_bend_diam";
    public const string RebarBarType_BAR_DIAM = "bar_diam";
    /// <summary>
    /// The identifier reads PLANE_BAR, while callers get the key text "PlainBar".
    /// </summary>
    public const string RebarBarType_PLANE_BAR = "PlainBar";
    #endregion RebarBarType params


    #region RebarHooktype params
    public const string RebarHook_Seis = "seis";
    /// <summary>
    /// Same text as SectionParam_angle, so both constants name one key.
    /// </summary>
    public const string RebarHook_Angle = "angle";
    #endregion RebarHooktype params


    #region Bolt params
    public const string Bolt_Symbol = "Symbol";
    public const string Bolt_Diameter = "Diameter";
    public const string Bolt_HeadDiag = "HeadDiag";
    public const string Bolt_HeadHeight = "HeadHeight";
    public const string Bolt_Key = "Key";
    public const string Bolt_ThreadPitch = "ThreadPitch";
    public const string Bolt_SectionEff = "SectionEff";
    public const string Bolt_IsPreStressed = "IsPreStressed";

    public const string BoltDescription_Field = "Field";
    public const string BoltDescription_Table = "Table";
    public const string BoltDescription_Unit = "Unit";

    /// <summary>
    /// Holds the same "Symbol" text as Bolt_Symbol.
    /// </summary>
    public const string BoltClass_Symbol = "Symbol";
    public const string BoltClass_TensRes = "TensRes";
    public const string BoltClass_ElastLim = "ElastLim";
    public const string BoltClass_PlastLim = "PlastLim";
    public const string BoltClass_IsHR = "IsHR";
    #endregion Bolt params

    #region Custom
    public const string Custom_CustomType = "CustomType";
    #endregion Custom
  }
}
