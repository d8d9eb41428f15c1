/*
 * Keeps the materials collected for export in a SortedList keyed by Material objects. Lookups and
 * duplicate rejection therefore go through Material.CompareTo rather than reference identity, and
 * each entry's value is the 1-based number it received when added. The addMaterial overloads build
 * or take a Material, number it Count + 1, and return -1 when an equal key is already stored;
 * getMaterial and getMaterialNumber find numbers through the same comparison. writeCmd and
 * writeDgnMatlCmd re-sort entries by that number and, where needed, scale a copy through
 * convertRevitMaterialToDisplayUnit. They then emit a JSON array of material records or text rows,
 * and each material's dataOption selects which property block goes into the JSON.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.IFC;
using Autodesk.Revit.UI;
using DALVITIX;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Syncfusion.Windows.Forms.Grid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Gen
{
  /// <summary>
  /// Material object used in MgtCmdMaterial
  /// </summary>
  class Material : IComparable
  {
    #region Definitions
    /// <summary>
    /// Selects the property block writeCmd emits: DATA1 writes standard and code references,
    /// DATA2_3 isotropic constants, and DATA4 directional constants; addMaterial(Material) also
    /// uses DATA4 to trigger a name-and-DB duplicate check.
    /// </summary>
    public enum DATA_OPTION
    {
      DEFAULT_MATERIAL_DATA = 0,
      DATA1 = 1,
      DATA2_3 = 2,
      DATA4 = 3
    };

    /// <summary>
    /// Tolerance for the numeric steps of CompareTo: values that differ by 1e-10 or less count as
    /// equal, so poisn 0.3 and 0.30000000005 give the same key.
    /// </summary>
    private const double PRECISION = 0.0000000001;
    #endregion

    #region Parameter
    /// <summary>
    /// The addMaterial overloads set this to the same number stored as the list value, and
    /// getMaterialNumber(MaterialType) returns it.
    /// </summary>
    public int iMAT;
    public MaterialType type;
    public string mName;
    public double spHeat;
    public double heatCo;
    public string Plast;
    public char tUnit;
    public bool bMass;
    public int dataOption;
    /// <summary>
    /// Takes part in CompareTo; when it is empty, CompareTo falls back to comparing mName and every
    /// numeric property.
    /// </summary>
    public string DB;
    public string name;
    public double elast;
    public double poisn;
    public double thermal;
    public double den;
    public double mass;
    public double Ex;
    public double Ey;
    public double Ez;
    public double Tx;
    public double Ty;
    public double Tz;
    public double Sxy;
    public double Sxz;
    public double Syz;
    public double Pxy;
    public double Pxz;
    public double Pyz;
    public double fu;
    public double fy;
    public double fc;
    public DALVITIX.DB.MemberStatus m_flag;
    /// <summary>
    /// Only the parameterless constructor sets 0.05; the other constructors set 0.0, and writeCmd
    /// writes DAMPRATIO as 0.0 regardless.
    /// </summary>
    public double damp;
    #endregion

    /// <summary>
    /// Defaults to a concrete DATA2_3 material with all numbers zero.
    /// </summary>
    public Material()
    {
      iMAT = 0;
      type = MaterialType.CONC;
      mName = "";
      spHeat = 0.0; heatCo = 0.0;
      bMass = false;
      DB = ""; name = "";
      Plast = ""; tUnit = 'C';
      dataOption = (int)DATA_OPTION.DATA2_3;
      elast = 0.0; poisn = 0.0; thermal = 0.0;
      den = 0.0; mass = 0.0;
      Ex = 0.0; Ey = 0.0; Ez = 0.0;
      Tx = 0.0; Ty = 0.0; Tz = 0.0;
      Sxy = 0.0; Sxz = 0.0; Syz = 0.0;
      Pxy = 0.0; Pxz = 0.0; Pyz = 0.0;
      fu = 0.0; fy = 0.0; fc = 0.0;
      m_flag = DALVITIX.DB.MemberStatus.Original;
      damp = 0.05;
    }

    /// <summary>
    /// Builds a database-referenced DATA1 material; the directional fields Ex to Pyz keep their
    /// default of 0.
    /// </summary>
    public Material(int iMAT, MaterialType type, string mName, double spHeat, double heatCo, bool bMass, string DB, string name)
    {
      this.iMAT = iMAT;
      this.type = type;
      this.mName = mName;
      this.spHeat = spHeat; this.heatCo = heatCo;
      this.bMass = bMass;
      this.DB = DB; this.name = name;
      Plast = ""; tUnit = 'C';
      dataOption = (int)DATA_OPTION.DATA1;
      elast = 0.0; poisn = 0.0; thermal = 0.0;
      den = 0.0; mass = 0.0;
      fu = 0.0; fy = 0.0; fc = 0.0;
      m_flag = DALVITIX.DB.MemberStatus.Original;
      damp = 0.0;
    }

    /// <summary>
    /// Builds a DATA2_3 material from isotropic constants and strengths with an empty DB, so
    /// CompareTo matches it by name and numbers.
    /// </summary>
    public Material(int iMAT, MaterialType type, string mName, bool bMass, double elast, double poisn, double thermal, double den, double fu, double fy, double fc)
    {
      this.iMAT = iMAT;
      this.type = type;
      this.mName = mName;
      this.elast = elast; this.poisn = poisn; this.thermal = thermal;
      this.den = den;
      spHeat = 0.0; heatCo = 0.0;
      this.bMass = bMass;
      DB = ""; name = "";
      this.fu = fu; this.fy = fy; this.fc = fc;
      Plast = ""; tUnit = 'C';
      dataOption = (int)DATA_OPTION.DATA2_3;
      mass = 0.0;
      m_flag = DALVITIX.DB.MemberStatus.Original;
      damp = 0.0;
    }

    /// <summary>
    /// Copies every property but resets m_flag to Original and damp to 0.0;
    /// convertRevitMaterialToDisplayUnit relies on it to scale a copy rather than the stored key.
    /// </summary>
    public Material(Material mat)
    {
      iMAT = mat.iMAT;
      type = mat.type;
      mName = mat.mName;
      spHeat = mat.spHeat; heatCo = mat.heatCo;
      bMass = mat.bMass;
      DB = mat.DB; name = mat.name;
      elast = mat.elast; poisn = mat.poisn; thermal = mat.thermal;
      den = mat.den; mass = mat.mass;
      fu = mat.fu; fy = mat.fy; fc = mat.fc;
      Ex = mat.Ex; Ey = mat.Ey; Ez = mat.Ez;
      Tx = mat.Tx; Ty = mat.Ty; Tz = mat.Tz;
      Sxy = mat.Sxy; Sxz = mat.Sxz; Syz = mat.Syz;
      Pxy = mat.Pxy; Pxz = mat.Pxz; Pyz = mat.Pyz;
      Plast = mat.Plast;
      tUnit = mat.tUnit;
      dataOption = mat.dataOption;
      m_flag = DALVITIX.DB.MemberStatus.Original;
      damp = 0.0;
    }

    #region Override Method
    /// <summary>
    /// Defines both order and equality for the SortedList: by type, then DB ordinally; with a
    /// non-empty DB only mName decides, so equal type, DB and name collide even if numbers differ.
    /// spHeat, heatCo, bMass, name and dataOption never take part, and obj must be a Material or
    /// the cast throws.
    /// </summary>
    public int CompareTo(object obj)
    {
      Material mat = (Material)obj;
      if(type != mat.type)
      {
        return type.CompareTo(mat.type);
      }
      int dbCompare = string.CompareOrdinal(DB, mat.DB);
      if(dbCompare != 0) return dbCompare;
      // Both DB strings are equal at this point, so this tests whether both are empty.
      if(mat.DB == "")
      {
        int nameCompare = string.CompareOrdinal(mName, mat.mName);
        if(nameCompare != 0) return nameCompare;
        // Example: elast 30000 against 25000 returns 1 at once; each later field is consulted only
        // when every earlier one lies within PRECISION.
        if(elast - mat.elast > PRECISION) return 1;
        if(elast - mat.elast < -PRECISION) return -1;
        if(poisn - mat.poisn > PRECISION) return 1;
        if(poisn - mat.poisn < -PRECISION) return -1;
        if(thermal - mat.thermal > PRECISION) return 1;
        if(thermal - mat.thermal < -PRECISION) return -1;
        if(den - mat.den > PRECISION) return 1;
        if(den - mat.den < -PRECISION) return -1;
        if(fu - mat.fu > PRECISION) return 1;
        if(fu - mat.fu < -PRECISION) return -1;
        if(fy - mat.fy > PRECISION) return 1;
        if(fy - mat.fy < -PRECISION) return -1;
        if(fc - mat.fc > PRECISION) return 1;
        if(fc - mat.fc < -PRECISION) return -1;
        if(Ex - mat.Ex > PRECISION) return 1;
        if(Ex - mat.Ex < -PRECISION) return -1;
        if(Ey - mat.Ey > PRECISION) return 1;
        if(Ey - mat.Ey < -PRECISION) return -1;
        if(Ez - mat.Ez > PRECISION) return 1;
        if(Ez - mat.Ez < -PRECISION) return -1;
        if(Tx - mat.Tx > PRECISION) return 1;
        if(Tx - mat.Tx < -PRECISION) return -1;
        if(Ty - mat.Ty > PRECISION) return 1;
        if(Ty - mat.Ty < -PRECISION) return -1;
        if(Tz - mat.Tz > PRECISION) return 1;
        if(Tz - mat.Tz < -PRECISION) return -1;
        if(Sxy - mat.Sxy > PRECISION) return 1;
        if(Sxy - mat.Sxy < -PRECISION) return -1;
        if(Sxz - mat.Sxz > PRECISION) return 1;
        if(Sxz - mat.Sxz < -PRECISION) return -1;
        if(Syz - mat.Syz > PRECISION) return 1;
        if(Syz - mat.Syz < -PRECISION) return -1;
        if(Pxy - mat.Pxy > PRECISION) return 1;
        if(Pxy - mat.Pxy < -PRECISION) return -1;
        if(Pxz - mat.Pxz > PRECISION) return 1;
        if(Pxz - mat.Pxz < -PRECISION) return -1;
        if(Pyz - mat.Pyz > PRECISION) return 1;
        if(Pyz - mat.Pyz < -PRECISION) return -1;
      
        return 0;
      }
      else
      {
        return string.CompareOrdinal(mName, mat.mName);
      }
    }
    #endregion

    #region Property Method
    public DALVITIX.DB.MemberStatus Flag
    {
      get
      {
        return m_flag;
      }
      set
      {
        m_flag = value;
      }
    }
    #endregion
  }



  class MgtCmdMaterial : MgtCmdBase
  {
    #region Data
    /// <summary>
    /// Key is the Material, value its boxed int number; materials that compare equal cannot both be
    /// stored.
    /// </summary>
    protected SortedList m_cmdData;
    public int materialsCount => m_cmdData.Count;
    #endregion

    public MgtCmdMaterial(string cmdName) : base(cmdName)
    {
      m_cmdData = new SortedList();
    }

    /// <summary>
    /// Returns name if no stored material has that mName, otherwise the first free name(i) for i =
    /// 1, 2, and so on; with Beam and Beam(1) stored it returns Beam(2). Matching is exact string
    /// equality over all entries, ignoring type and DB.
    /// </summary>
    public string GetUniqueName(string name)
    {
      string output = null;
      string temp = string.Copy(name);
      for(int i = 0; output == null; i++)
      {
        if(i != 0) temp = string.Format("{0}({1})", name, i);
        if((from e in m_cmdData.GetKeyList().Cast<Material>().ToList().Where(e => e.mName == temp) select e).Any() == false)
        {
          output = string.Copy(temp);
          break;
        }
      }
      return output;
    }

    /// <summary>
    /// Emptying the list also restarts numbering, since new numbers are Count + 1.
    /// </summary>
    public void ClearCmdData()
    {
      m_cmdData.Clear();
    }



    #region Material Command
    #region NORBEVIA/Gen > Basic
    /// <summary>
    /// Entries added to an empty list get 1, 2, 3 in turn; a rejected add leaves Count unchanged,
    /// so the next call reuses that number. Returns the new number, or -1 when the SortedList
    /// rejects m as equal to an existing key.
    /// </summary>
    public int addMaterial(Material m)
    {
      int keyNumber = m_cmdData.Count + 1;
      if(m.dataOption == (int)Material.DATA_OPTION.DATA4)
      {
        try
        {
          // For DATA4 materials, an existing entry with the same mName and DB is reused and its
          // iMAT returned, without adding m or changing its iMAT.
          foreach(Material key in m_cmdData.Keys)
          {
            if(key.mName.Equals(m.mName) && key.DB.Equals(m.DB)) return key.iMAT;
          }
          m_cmdData.Add(m, keyNumber);
          // Set only after Add succeeds, so a rejected m keeps its previous iMAT.
          m.iMAT = keyNumber;
          return keyNumber;
        }
        catch(ArgumentException)
        {
          return -1;
        }
      }
      else
      {
        try
        {
          m_cmdData.Add(m, keyNumber);
          m.iMAT = keyNumber;
          return keyNumber;
        }
        catch(ArgumentException)
        {
          return -1;
        }
      }

    }

    /// <summary>
    /// Returns the number of an existing entry with the same mName and DB, whatever its type;
    /// otherwise stores a new DATA1 material whose iMAT equals the returned number.
    /// </summary>
    public int addMaterial(MaterialType type, string mName, double spHeat, double heatCo, bool bMass, string DB, string name)
    {
      int keyNumber = m_cmdData.Count + 1;
      try
      {
        foreach(Material key in m_cmdData.Keys)
        {
          if(key.mName.Equals(mName) && key.DB.Equals(DB)) return key.iMAT;
        }
        Material mat = new Material(keyNumber, type, mName, spHeat, heatCo, bMass, DB, name);
        m_cmdData.Add(mat, keyNumber);
        return keyNumber;
      }
      catch(ArgumentException)
      {
        return -1;
      }
    }

    /// <summary>
    /// No prior scan: a duplicate is caught only by CompareTo (same type, mName and all numbers
    /// within PRECISION) and yields -1 rather than the existing number.
    /// </summary>
    public int addMaterial(MaterialType type, string mName, 
      bool bMass, double elast, double poisn, double thermal, double den, 
      double fu, double fy, double fc)
    {
      int keyNumber = m_cmdData.Count + 1;
      try
      {
        Material mat = new Material(keyNumber, type, mName, bMass, elast, poisn, thermal, den, fu, fy, fc);
        m_cmdData.Add(mat, keyNumber);
        return keyNumber;
      }
      catch(ArgumentException)
      {
        return -1;
      }
    }

    /// <summary>
    /// Looks m up by CompareTo equality, not by reference; the non-generic SortedList indexer
    /// yields null for a missing key, mapped here to -1.
    /// </summary>
    public int getMaterial(Material m)
    {
      var keyNumber = m_cmdData[m];
      if(keyNumber == null)
      {
        return -1;
      }
      else
      {
        return (int)keyNumber;
      }
    }

    public int getMaterialNumber(MaterialType type, string mName, string DB)
    {
      // The probe has all numbers zero: with a non-empty DB only type, DB and mName decide, but
      // with an empty DB it matches only an entry whose compared numbers all lie within PRECISION
      // of zero.
      Material m = new Material(0, type, mName, 0.0, 0.0, false, DB, "");
      var keyNumber = m_cmdData[m];
      if(keyNumber == null)
      {
        return -1;
      }
      else
      {
        return (int)keyNumber;
      }
    }

    public int getMaterialNumber(MaterialType type, string mName,
      double elast, double poisn, double thermal, double den,
      double fu, double fy, double fc)
    {
      // The probe has an empty DB, so a match needs equal type, mName and numbers; its Ex to Pyz
      // are 0, so an entry with any non-zero directional value will not match.
      Material m = new Material(0, type, mName, false, elast, poisn, thermal, den, fu, fy, fc);
      var keyNumber = m_cmdData[m];
      if(keyNumber == null)
      {
        return -1;
      }
      else
      {
        return (int)keyNumber;
      }
    }

    public int getMaterialNumber(MaterialType type)
    {
      // Scans in sorted key order and returns the iMAT field of the first material of that type,
      // or -1 if there is none.
      foreach(Material material in m_cmdData.GetKeyList())
      {
        if(material.type == type)
        {
          return material.iMAT;
        }
      }

      return -1;
    }
    #endregion
    #endregion



    #region Methods (Overloaded Functions)
    /// <summary>
    /// Replaces mat with a copy before scaling, so the stored key, its sort position and later
    /// writes stay unaffected. elast, fu, fy and fc use StressRatio, den uses UnitWeightRatio, and
    /// Ex to Ez and Sxy to Syz use AreaLoadRatio; poisn, thermal, mass, Tx to Tz and Pxy to Pyz are
    /// left as they are. With a StressRatio of 0.001, elast 2.0e8 becomes 2.0e5.
    /// </summary>
    void convertRevitMaterialToDisplayUnit(ref Material mat)
    {
      mat = new Material(mat);
      mat.elast = mat.elast * ExCmdRvt2DALVITIX.UnitFactor.StressRatio;
      mat.den = mat.den * ExCmdRvt2DALVITIX.UnitFactor.UnitWeightRatio;
      mat.Ex = mat.Ex * ExCmdRvt2DALVITIX.UnitFactor.AreaLoadRatio;
      mat.Ey = mat.Ey * ExCmdRvt2DALVITIX.UnitFactor.AreaLoadRatio;
      mat.Ez = mat.Ez * ExCmdRvt2DALVITIX.UnitFactor.AreaLoadRatio;
      mat.Sxy = mat.Sxy * ExCmdRvt2DALVITIX.UnitFactor.AreaLoadRatio;
      mat.Sxz = mat.Sxz * ExCmdRvt2DALVITIX.UnitFactor.AreaLoadRatio;
      mat.Syz = mat.Syz * ExCmdRvt2DALVITIX.UnitFactor.AreaLoadRatio;
      mat.fu = mat.fu * ExCmdRvt2DALVITIX.UnitFactor.StressRatio;
      mat.fy = mat.fy * ExCmdRvt2DALVITIX.UnitFactor.StressRatio;
      mat.fc = mat.fc * ExCmdRvt2DALVITIX.UnitFactor.StressRatio;

    }
    public override void Convert(bool bMakeData) { }

    /// <summary>
    /// Writes nothing, not even an empty array, when no materials are stored. A second call on the
    /// same root would throw, because JObject.Add rejects a property name that already exists.
    /// </summary>
    public override void writeCmd(ref JObject root)
    {
      if(m_cmdData.Count == 0) return;
      JArray MATs = new JArray();

      // Inverts the list to number → Material so that output follows the assigned numbers rather
      // than CompareTo order.
      SortedList newSortList = new SortedList();
      IDictionaryEnumerator id = m_cmdData.GetEnumerator();

      while(id.MoveNext())
      {
        newSortList.Add(id.Value, id.Key);
      }


      IList list = newSortList.GetValueList();
      for(int i = 0; i < list.Count; ++i)
      {
        JObject mat = new JObject();
        Material m = (Material)list[i];

        if(m.dataOption == (int)Material.DATA_OPTION.DATA1)
        {
          #region DATA1 - code case
          // STANDARD is DB with spaces removed and a type suffix ensured: steel gets (S) appended
          // if absent, and concrete has (C) changed to (RC), or (RC) appended if neither is
          // present; other types are left as they are.
          string standard = m.DB;
          standard = standard.Replace(" ", string.Empty);
          if(m.type == MaterialType.STEEL)
          {
            if(!standard.Contains("(S)"))
            {
              standard += "(S)";
            }
          }
          else if(m.type == MaterialType.CONC)
          {
            if(standard.Contains("(C)"))
            {
              standard = standard.Replace("(C)", "(RC)");
            }
            else if(!standard.Contains("(RC)"))
            {
              standard += "(RC)";
            }
          }

          /// ConsDBCodeName에서 DB 이름, Code 이름, Concrete type 부분 구분하기
          string ConsDBCodeName = m.DB;
          // CODE/PRODUCT is the text between the first ( and the last ) of the original DB; a bare
          // C, RC or S yields no code, and any other code is removed from STANDARD. For steel DB
          // ABC(XY), STANDARD goes from ABC(XY)(S) to ABC(S), and CODE/PRODUCT is XY.
          if(ConsDBCodeName.Contains("("))
          {
            int codeStart = ConsDBCodeName.IndexOf("(") + 1;
            int codeEnd = ConsDBCodeName.LastIndexOf(")");
            ConsDBCodeName = ConsDBCodeName.Substring(codeStart, codeEnd - codeStart);
            if(ConsDBCodeName.Equals("C") || ConsDBCodeName.Equals("RC") || ConsDBCodeName.Equals("S")) ConsDBCodeName = string.Empty;
            if(!string.IsNullOrEmpty(ConsDBCodeName) && !string.IsNullOrWhiteSpace(ConsDBCodeName))
            {
              string codeNameInParentheses = string.Format("({0})", ConsDBCodeName);
              standard = standard.Replace(codeNameInParentheses, "");
            }
          }
          else
          {
            ConsDBCodeName = string.Empty;
          }

          mat.Add("iMAT", m.iMAT);
          mat.Add("TYPE", m.type.ToString());
          mat.Add("MNAME", m.mName);
          mat.Add("SPHEAT", m.spHeat);
          mat.Add("HEATCO", m.heatCo);
          mat.Add("PLAST", m.Plast);
          mat.Add("TUNIT", m.tUnit.ToString());
          mat.Add("bMASS", m.bMass);
          // The damp field is not read; every branch writes 0.0.
          mat.Add("DAMPRATIO", 0.0);

          JObject data1 = new JObject();
          data1.Add("DATA1", m.dataOption);
          data1.Add("STANDARD", standard ?? "");
          data1.Add("CODE/PRODUCT", ConsDBCodeName ?? "");
          // The DB property carries mName, not the DB field.
          data1.Add("DB", m.mName ?? "");
          mat.Add("[DATA1]", data1);
          #endregion
        }
        else if(m.dataOption == (int)Material.DATA_OPTION.DATA2_3)
        {
          #region DATA2_3
          // m now refers to a scaled copy; the stored key is unchanged.
          convertRevitMaterialToDisplayUnit(ref m);
          mat.Add("iMAT", m.iMAT);
          mat.Add("TYPE", m.type.ToString());
          mat.Add("MNAME", m.mName);
          mat.Add("SPHEAT", m.spHeat);
          mat.Add("HEATCO", m.heatCo);
          mat.Add("PLAST", m.Plast);
          mat.Add("TUNIT", m.tUnit.ToString());
          mat.Add("bMASS", m.bMass);
          mat.Add("DAMPRATIO", 0.0);

          JObject data2_3 = new JObject();
          data2_3.Add("DATA1", m.dataOption);
          data2_3.Add("ELAST", m.elast);
          data2_3.Add("POISN", m.poisn);
          data2_3.Add("THERMAL", m.thermal);
          data2_3.Add("DEN", m.den);
          data2_3.Add("MASS", m.mass);
          mat.Add("[DATA1]", data2_3);
          #endregion
        }
        else
        {
          #region DATA4
          // Every dataOption other than DATA1 and DATA2_3 lands here, including
          // DEFAULT_MATERIAL_DATA.
          convertRevitMaterialToDisplayUnit(ref m);
          mat.Add("iMAT", m.iMAT);
          mat.Add("TYPE", m.type.ToString());
          mat.Add("MNAME", m.mName);
          mat.Add("SPHEAT", m.spHeat);
          mat.Add("HEATCO", m.heatCo);
          mat.Add("PLAST", m.Plast);
          mat.Add("TUNIT", m.tUnit.ToString());
          mat.Add("bMASS", m.bMass);
          mat.Add("DAMPRATIO", 0.0);

          JObject data4 = new JObject();
          data4.Add("DATA1", m.dataOption);
          data4.Add("Ex", m.Ex);
          data4.Add("Ey", m.Ey);
          data4.Add("Ez", m.Ez);
          data4.Add("Tx", m.Tx);
          data4.Add("Ty", m.Ty);
          data4.Add("Tz", m.Tz);
          data4.Add("Sxy", m.Sxy);
          data4.Add("Sxz", m.Sxz);
          data4.Add("Syz", m.Syz);
          data4.Add("Pxy", m.Pxy);
          data4.Add("Pxz", m.Pxz);
          data4.Add("Pyz", m.Pyz);
          data4.Add("DEN", m.den);
          data4.Add("MASS", m.mass);
          mat.Add("[DATA1]", data4);
          #endregion
        }

        MATs.Add(mat);
      }

      root.Add(m_cmdName, MATs);
    }

    /// <summary>
    /// ### Prefer writeCmd JSON than this command ###
    /// *DGN-MATL    ; Modify Steel(Concrete) Material
    /// ; iMAT, TYPE, MNAME, [DATA1]                                    ; STEEL
    /// ; iMAT, TYPE, MNAME, [DATA2], [R-DATA], FCI, bSERV, SHORT, LONG ; CONC
    /// ; iMAT, TYPE, MNAME, [DATA3], [DATA2], [R-DATA]                 ; SRC
    /// ; iMAT, TYPE, MNAME, [DATA5]                                    ; STEEL(None) & KSCE-ASD05
    /// ; [DATA1] : 1, DB, CODE, NAME or 2, ELAST, POISN, FU, FY1, FY2, FY3, FY4
    /// ;           FY5, FY6, AFT, AFT2, AFT3, FY, AFV, AFV2, AFV3
    /// ; [DATA2] : 1, DB, CODE, NAME or 2, FC
    /// ; [DATA3] : 1, DB, CODE, NAME or 2, ELAST, FU, FY1, FY2, FY3, FY4
    /// ;              FY5, FY6, AFT, AFT2, AFT3, FY, AFV, AFV2, AFV3
    /// ; [DATA4] : 1, DB, CODE, NAME or 2, FC
    /// ; [DATA5] : 3, ELAST, POISN, AL1, AL2, AL3, AL4, AL5, AL6, AL7, AL8, AL9, AL10
    /// ;              MIN1, MIN2, MIN3
    /// ; [R-DATA]: RBCODE, RBMAIN, RBSUB, FY(R), FYS
    /// </summary>
    /// <param name="sw">File Writer</param>
    public void writeDgnMatlCmd(StreamWriter sw)
    {
      // No header is written when no materials are stored.
      if(m_cmdData.Count == 0) return;
      sw.WriteLine("*DGN-MATL    ; Modify Steel(Concrete) Material");
      sw.WriteLine("; iMAT, TYPE, MNAME, [DATA1]                                    ; STEEL");
      sw.WriteLine("; iMAT, TYPE, MNAME, [DATA2], [R-DATA], FCI, bSERV, SHORT, LONG ; CONC");
      sw.WriteLine("; iMAT, TYPE, MNAME, [DATA3], [DATA2], [R-DATA]                 ; SRC");
      sw.WriteLine("; iMAT, TYPE, MNAME, [DATA5]                                    ; STEEL(None) & KSCE-ASD05");
      sw.WriteLine("; [DATA1] : 1, DB, CODE, NAME or 2, ELAST, POISN, FU, FY1, FY2, FY3, FY4");
      sw.WriteLine(";           FY5, FY6, AFT, AFT2, AFT3, FY, AFV, AFV2, AFV3");
      sw.WriteLine("; [DATA2] : 1, DB, CODE, NAME or 2, FC");
      sw.WriteLine("; [DATA3] : 1, DB, CODE, NAME or 2, ELAST, FU, FY1, FY2, FY3, FY4");
      sw.WriteLine(";              FY5, FY6, AFT, AFT2, AFT3, FY, AFV, AFV2, AFV3");
      sw.WriteLine("; [DATA4] : 1, DB, CODE, NAME or 2, FC");
      sw.WriteLine("; [DATA5] : 3, ELAST, POISN, AL1, AL2, AL3, AL4, AL5, AL6, AL7, AL8, AL9, AL10");
      sw.WriteLine(";              MIN1, MIN2, MIN3");
      sw.WriteLine("; [R-DATA]: RBCODE, RBMAIN, RBSUB, FY(R), FYS");

      System.Collections.IDictionaryEnumerator id;
      id = m_cmdData.GetEnumerator();

      // Same inversion to number order as in writeCmd.
      System.Collections.SortedList newSortList = new System.Collections.SortedList();
      while(id.MoveNext())
      {
        newSortList.Add(id.Value, id.Key);
      }

      IList list = newSortList.GetValueList();
      for(int i = 0; i < list.Count; ++i)
      {
        Material m = (Material)list[i];
        // Only STEEL and CONC materials produce rows; every other type is skipped.
        if(m.type == MaterialType.STEEL)
        {
          // The row writes 1, DB, an empty code and mName as the name; the scaled copy matters
          // only for fc in concrete rows.
          convertRevitMaterialToDisplayUnit(ref m);
          sw.WriteLine(" {0},  {1},  {2}, 1, {3}, {4}, {5}",
          m.iMAT, m.type.ToString(), m.mName, m.DB, "", m.mName
          );
        }
        else if(m.type == MaterialType.CONC)
        {
          convertRevitMaterialToDisplayUnit(ref m);
          // Concrete rows add fc, scaled by StressRatio, and NO among fixed empty and zero fields.
          sw.WriteLine(" {0},  {1},  {2}, 1, {3}, {4}, {5}, , , , 0, 0, {6}, {7}, 0, 0",
          m.iMAT, m.type.ToString(), m.mName, m.DB, "", m.mName, m.fc, "NO"
          );
        }
      }
      // A line holding a single space follows the rows.
      sw.WriteLine(" ");
    }
    #endregion
  }
}
