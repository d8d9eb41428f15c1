namespace REX.ContentGenerator.Families
{
  internal class DBNames
  {
    #region Bars
    /// <summary>
    /// French database
    /// </summary>
    public const string barlib7_nf = "barlib7_nf";
    /// <summary>
    /// CIS database
    /// </summary>
    public const string barlib7_ns = "barlib7_ns";
    /// <summary>
    /// ISO database
    /// </summary>
    public const string barlib7_iso = "barlib7_iso";
    /// <summary>
    /// BS database
    /// </summary>
    public const string barlib7_bs = "barlib7_bs";
    /// <summary>
    /// US database
    /// </summary>
    public const string barlib7_aci = "barlib7_aci";
    /// <summary>
    /// SAR database
    /// </summary>
    public const string barlib7_sabs = "barlib7_sabs";
    #endregion Bars
    #region Sections
    /// <summary>
    /// Steel sections US database
    /// </summary>
    public const string section_AiscPro = "Aiscpro";
    /// <summary>
    /// Steel sections UK database
    /// </summary>
    public const string section_Aisc2Pro = "Aisc2Pro";
    #endregion Sections
  }

  internal class ShapeNames
  {
    /// <summary>
    /// ISO round rebar shapes
    /// </summary>
    public const string iso_Round = "Round";
    /// <summary>
    /// ISO spiral rebar shapes
    /// </summary>
    public const string iso_Spiral = "Spiral";

    /// <summary>
    /// ISO 00 rebar shape
    /// </summary>
    public const string iso_00 = "00";

    /// <summary>
    /// ISO 11 rebar shape
    /// </summary>
    public const string iso_11 = "11";

    /// <summary>
    /// ISO 12 rebar shape
    /// </summary>
    public const string iso_12 = "12";

    /// <summary>
    /// ISO 13 rebar shape
    /// </summary>
    public const string iso_13 = "13";

    /// <summary>
    /// ISO 15 rebar shape
    /// </summary>
    public const string iso_15 = "15";

    /// <summary>
    /// ISO 21 rebar shape
    /// </summary>
    public const string iso_21 = "21";
  }
}
