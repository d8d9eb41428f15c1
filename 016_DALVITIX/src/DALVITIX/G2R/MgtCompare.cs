/*
 * Reads one named command block, either from MGT text lines or from a JSON object, into an
 * Originals table or a Reviseds list through virtual hooks that each subclass overrides. The
 * FindChanges methods then match revised entries to originals by key and return them flagged New,
 * Edit or Delete. Each subclass sets its command name in its constructor, and the read methods
 * rely on that name. Static unit state is shared across all comparers: MgtCompareUnit sets it and
 * MgtCompareStory reads it, so the unit block has to be read before stories.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json.Linq;

using DALVITIX.DB;


using System.Windows.Forms;

namespace DALVITIX.G2R
{
  internal class MgtCompareBase
  {
    #region Members
    /// <summary>
    /// Keyed by whatever each subclass derives (material number, rounded level, force unit name);
    /// FindChanges removes matched keys from this same table.
    /// </summary>
    internal Hashtable Originals = new Hashtable();
    internal Hashtable revitMatl = new Hashtable();
    internal ArrayList Reviseds = new ArrayList();
    internal Hashtable OrgDeepCopy = new Hashtable();
    protected string m_cmdName = "";
    #endregion
    /// <summary>
    /// Static and shared by every comparer: MgtCompareUnit sets UnitFactor and RmgUnit while
    /// parsing, and MgtCompareStory divides levels by UnitFactor.LengthRatio.
    /// </summary>
    public static UnitConvFactors UnitFactor;
    public static MgtUnit MgtUnit;
    public static MgtUnit RmgUnit;
    public static bool UnitChanged = false;

    /// <summary>
    /// Skips lines until one starts with m_cmdName, then passes each later non-blank line not
    /// starting with ';' to AddToOriginals, until a line starting with '*' opens another block. For
    /// example, with "*MATERIAL", the lines "*MATERIAL", "1, CONC", "; note" and "*SECTION" pass
    /// only "1, CONC".
    /// </summary>
    public Hashtable ReadMgtOriginal(ref string[] strArr)
    {
      // Cleared first, so each call replaces the table rather than appending to it.
      Originals.Clear();

      bool bFoundCmd = false;
      try
      {
        foreach (string row in strArr)
        {
          if (row.Trim().Length == 0)
            continue;
          if (row.Trim().StartsWith(m_cmdName))
          {
            bFoundCmd = true;
          }
          else if (bFoundCmd && row.Trim().Length != 0 &&
                  !row.Trim().StartsWith(";"))  // ignore comment
          {
            if (bFoundCmd == true && row.Trim().StartsWith("*"))
            {
              break;
            }
            else if (bFoundCmd)
            {
              AddToOriginals(row, ref Originals);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // An exception ends the scan early; entries added before it are kept and returned.
        ex.ToString();
        Console.WriteLine(ex);
      }

      return Originals;
    }

    /// <summary>
    /// The JSON key is the command name without '*', so "*STORY" is looked up as "STORY". An array
    /// value adds each element; any other value is added as one item; a missing key leaves
    /// Originals empty.
    /// </summary>
    public Hashtable ReadJsonOriginal(ref JObject jobj)
    {
      Originals.Clear();

      try
      {
        string cmdName = m_cmdName.Replace("*", "");
        var val = jobj.GetValue(cmdName);
        if (val != null)
        {
          if (val.Type == JTokenType.Array)
          {
            foreach (var item in val)
            {
              // Each element has its own catch, so one bad element (for example an unknown
              // material TYPE or a repeated key) is logged and skipped while the rest are still
              // added.
              try
              {
                AddToOriginalsJson(item, ref Originals);
              }
              catch (Exception ex)
              {
                Console.WriteLine(ex);
              }
            }
          }
          else
          {
            AddToOriginalsJson(val, ref Originals);
          }
        }
      }
      catch (Exception ex)
      {
        ex.ToString();
        Console.WriteLine(ex);
      }

      return Originals;
    }

    /// <summary>
    /// Uses the same block scan as ReadMgtOriginal, but rows go to AddToReviseds and collect in
    /// Reviseds.
    /// </summary>
    public ArrayList ReadMgtRevised(ref string[] strArr)
    {
      Reviseds.Clear();

      bool bFoundCmd = false;
      try
      {
        foreach (string row in strArr)
        {
          if (row.Trim().Length == 0)
            continue;
          if (row.Trim().StartsWith(m_cmdName))
          {
            bFoundCmd = true;
          }
          else if (bFoundCmd && row.Trim().Length != 0 &&
                  !row.Trim().StartsWith(";"))  // ignore comment
          {
            if (bFoundCmd == true && row.Trim().StartsWith("*"))
            {
              break;
            }
            else if (bFoundCmd)
            {
              AddToReviseds(row, ref Reviseds);
            }
          }
        }
      }
      catch (Exception ex)
      {
        ex.ToString();
        Console.WriteLine(ex);
      }

      return Reviseds;
    }

    public ArrayList ReadJsonRevised(ref JObject jobj)
    {
      Reviseds.Clear();

      try
      {
        string cmdName = m_cmdName.Replace("*", "");
        var val = jobj.GetValue(cmdName);
        if (val != null)
        {
          if (val.Type == JTokenType.Array)
          {
            // There is no per-element catch here, so one failing element ends the loop through the
            // outer catch and keeps only the elements before it.
            foreach (var item in val)
            {
              AddToReviseds(item, ref Reviseds);
            }
          }
          else
          {
            AddToReviseds(val, ref Reviseds);
          }
        }
      }
      catch (Exception ex)
      {
        ex.ToString();
        Console.WriteLine(ex);
      }

      return Reviseds;
    }

    /// <summary>
    /// Returns an empty string when the key is absent or holds null, so callers never get null.
    /// </summary>
    public string GetValueFromJson(JToken token, string key)
    {
      return token.Value<string>(key) == null ? "" : token.Value<string>(key);
    }

    /// <summary>
    /// The default hooks add nothing and return true; each subclass overrides only the forms it
    /// reads.
    /// </summary>
    protected virtual bool AddToOriginals(string row, ref Hashtable origiHashtable) { return true; }

    protected virtual bool AddToOriginalsJson(
      JToken token,
      ref Hashtable origiHashtable
    ) { return true; }

    protected virtual bool AddToReviseds(
      string row,
      ref ArrayList origiArraylist
    ) { return true; }

    protected virtual bool AddToReviseds(
      JToken token,
      ref ArrayList origiArraylist
      ) { return true; }

    protected virtual bool DeepCopy() { return true; }

  }   // end class type MgtCompareBase
  internal class MgtCompareMaterial : MgtCompareBase
  {
    public MgtCompareMaterial()
    {
      m_cmdName = "*MATERIAL";
    }

    /// <summary>
    /// Matches each revised material to an original by iMAT. A match that differs is flagged Edit,
    /// an identical match is left out, and no match is flagged New. Matched keys are removed, so
    /// what remains are deletions, added as new objects flagged Delete. For example, originals
    /// {1,2} and reviseds {1 changed, 3} give Edit 1, New 3 and Delete 2.
    /// </summary>
    public ArrayList FindChanges()
    {
      ArrayList cMat = new ArrayList();
      // hs refers to the same table as Originals, so the removals below also empty Originals, and
      // a second call would report every revised entry as New.
      Hashtable hs = Originals;
      for (int i = 0; i < Reviseds.Count; i++)
      {
        Gen.Material mat = ((Gen.Material)Reviseds[i]);

        if (hs.Contains(mat.iMAT))
        {
          if (mat.CompareTo(hs[mat.iMAT]) != 0)
          {
            mat.Flag = MemberStatus.Edit;
            cMat.Add(mat);
          }
          hs.Remove(mat.iMAT);
        }
        else //new member
        {
          mat.Flag = MemberStatus.New;
          cMat.Add(mat);
        }
      }

      if (hs.Count != 0)  // has deleted members
      {
        foreach (DictionaryEntry entry in hs)
        {
          Gen.Material mat = new Gen.Material((Gen.Material)entry.Value);
          mat.Flag = MemberStatus.Delete;
          cMat.Add(mat);
        }
      }


      return cMat;
    }

    protected override bool AddToOriginalsJson(
      JToken token,
      ref Hashtable origiHashtable
    )
    {
      var mat = new Gen.Material();
      mat.iMAT = JsonUtil.ParseInt(token, "iMAT", ExCmdNgen2Rvt.Culture);
      // This is only the starting value: any TYPE other than the four listed throws, and
      // ReadJsonOriginal logs that element and skips it.
      mat.type = Gen.MaterialType.CONC;
      switch (token.Value<string>("TYPE"))
      {
        case "CONC":
          mat.type = Gen.MaterialType.CONC;
          break;
        case "SRC":
          mat.type = Gen.MaterialType.SRC;
          break;
        case "STEEL":
          mat.type = Gen.MaterialType.STEEL;
          break;
        case "USER":
          mat.type = Gen.MaterialType.USER;
          break;
        default:
          throw new Exception("MatrialType " + token.Value<string>("TYPE") + " does not exist");
      }
      mat.mName = token.Value<string>("MNAME");
      mat.spHeat = JsonUtil.ParseDouble(token, "SPHEAT", ExCmdNgen2Rvt.Culture);
      mat.heatCo = JsonUtil.ParseDouble(token, "HEATCO", ExCmdNgen2Rvt.Culture);
      mat.Plast = token.Value<string>("PLAST");
      mat.tUnit = token.Value<char>("TUNIT");
      mat.bMass = token.Value<bool>("bMASS");

      // The "[DATA1]" object's DATA1 field selects the layout. With 1, a named database standard
      // is read; with 2, single elastic, Poisson, thermal, density and mass values; with any other
      // value, per-direction values.
      var data1 = token["[DATA1]"];
      mat.dataOption = JsonUtil.ParseInt(data1, "DATA1", ExCmdNgen2Rvt.Culture);
      if (mat.dataOption == 1)
      {
        // STANDARD is cut at its first '(', so "KS01(RC)" becomes "KS01"; with no '(' IndexOf
        // gives -1 and Substring throws, dropping the element.
        var standardFull = data1.Value<string>("STANDARD");
        var standard = standardFull.Substring(0, standardFull.IndexOf("("));
        var code = data1.Value<string>("CODE/PRODUCT");

        // Here the name comes from DB instead of MNAME; if DB is absent, the null check below
        // restores MNAME.
        mat.mName = data1.Value<string>("DB");

        // For the two KS01 RC standards the code is appended in parentheses, defaulting to
        // KCI-2003 when blank: "KS01(RC)" with an empty code becomes "KS01(KCI-2003)".
        if (standardFull.Equals("KS01(RC)") || standardFull.Equals("KS01-Civil(RC)"))
        {
          if (string.IsNullOrWhiteSpace(code))
          {
            code = "KCI-2003";
          }
          standard = standard + "(" + code + ")";
        }
        else if (standard.Equals("KSCE - LSD12"))
        {
          standard = "KSCE - LSD15";
        }
        else if (standard.Equals("NTC12"))
        {
          standard = "NTC18";
        }

        mat.DB = standard;
      }
      else if (mat.dataOption == 2)
      {
        mat.elast = JsonUtil.ParseDouble(data1, "ELAST", ExCmdNgen2Rvt.Culture);
        mat.poisn = JsonUtil.ParseDouble(data1, "POISN", ExCmdNgen2Rvt.Culture);
        mat.thermal = JsonUtil.ParseDouble(data1, "THERMAL", ExCmdNgen2Rvt.Culture);
        mat.den = JsonUtil.ParseDouble(data1, "DEN", ExCmdNgen2Rvt.Culture);
        mat.mass = JsonUtil.ParseDouble(data1, "MASS", ExCmdNgen2Rvt.Culture);
      }
      else
      {
        mat.Ex = JsonUtil.ParseDouble(data1, "Ex", ExCmdNgen2Rvt.Culture);
        mat.Ey = JsonUtil.ParseDouble(data1, "Ey", ExCmdNgen2Rvt.Culture);
        mat.Ez = JsonUtil.ParseDouble(data1, "Ez", ExCmdNgen2Rvt.Culture);
        mat.Tx = JsonUtil.ParseDouble(data1, "Tx", ExCmdNgen2Rvt.Culture);
        mat.Ty = JsonUtil.ParseDouble(data1, "Ty", ExCmdNgen2Rvt.Culture);
        mat.Tz = JsonUtil.ParseDouble(data1, "Tz", ExCmdNgen2Rvt.Culture);
        mat.Sxy = JsonUtil.ParseDouble(data1, "Sxy", ExCmdNgen2Rvt.Culture);
        mat.Sxz = JsonUtil.ParseDouble(data1, "Sxz", ExCmdNgen2Rvt.Culture);
        mat.Syz = JsonUtil.ParseDouble(data1, "Syz", ExCmdNgen2Rvt.Culture);
        mat.Pxy = JsonUtil.ParseDouble(data1, "Pxy", ExCmdNgen2Rvt.Culture);
        mat.Pxz = JsonUtil.ParseDouble(data1, "Pxz", ExCmdNgen2Rvt.Culture);
        mat.Pyz = JsonUtil.ParseDouble(data1, "Pyz", ExCmdNgen2Rvt.Culture);
        mat.den = JsonUtil.ParseDouble(data1, "DEN", ExCmdNgen2Rvt.Culture);
        mat.mass = JsonUtil.ParseDouble(data1, "MASS", ExCmdNgen2Rvt.Culture);
      }

      if (mat.mName == null)
      {
        mat.mName = token.Value<string>("MNAME");
      }

      // Hashtable.Add throws on a repeated iMAT, so a duplicate is dropped by the caller's
      // per-element catch and the first one is kept.
      origiHashtable.Add(mat.iMAT, mat);

      return true;
    }

    protected override bool AddToReviseds(
      string row,
      ref ArrayList origiArraylist
      )
    {

      return true;
    }

    protected override bool AddToReviseds(
      JToken token,
      ref ArrayList origiArraylist
    )
    {

      return true;
    }
  }  // end of class MgtCompareMaterial
  internal class MgtCompareStory : MgtCompareBase
  {
    public MgtCompareStory()
    {
      m_cmdName = "*STORY";
    }
    /// <summary>
    /// Uses the same diff as the material comparer, keyed by the story level rounded to an integer,
    /// which matches the key used when originals are read. A level of 3.6 is keyed 4, so two levels
    /// that round alike share one key.
    /// </summary>
    public ArrayList FindChanges()
    {
      ArrayList cStory = new ArrayList();
      Hashtable hs = Originals;
      for (int i = 0; i < Reviseds.Count; i++)
      {
        MStory mat = ((MStory)Reviseds[i]);
        int levelKey = (int)Math.Round(mat.level);

        if (hs.Contains(levelKey))
        {
          if (mat.CompareTo(hs[levelKey]) != 0)
          {
            mat.Flag = MemberStatus.Edit;
            cStory.Add(mat);
          }
          hs.Remove(levelKey);
        }
        else //new member
        {
          mat.Flag = MemberStatus.New;
          cStory.Add(mat);
        }
      }

      if (hs.Count != 0)  // has deleted members
      {
        foreach (DictionaryEntry entry in hs)
        {
          MStory mat = new MStory((MStory)entry.Value);
          mat.Flag = MemberStatus.Delete;
          cStory.Add(mat);
        }
      }


      return cStory;
    }

    protected override bool AddToOriginalsJson(
      JToken token,
      ref Hashtable origiHashtable
    )
    {
      var story = new MStory();
      story.sName = token.Value<string>("NAME");
      // UnitFactor must already be set by MgtCompareUnit, or this throws. For example, LEVEL
      // "7000" with a LengthRatio of 1000 gives 7, keyed 7.
      story.level = double.Parse(token.Value<string>("LEVEL"), ExCmdNgen2Rvt.Culture) / UnitFactor.LengthRatio;
      story.bFLDIAP = token.Value<bool>("bFLDIAP");

      // A second story with the same rounded level is ignored rather than thrown, so the first one
      // read wins.
      if (!origiHashtable.ContainsKey((int)Math.Round(story.level)))
      {
        origiHashtable.Add((int)Math.Round(story.level), story);
      }

      return true;
    }
  }
  internal struct MgtUnit
  {
    public string ForceUnit;
    public string LengthUnit;

    public MgtUnit(string force, string length)
    {
      ForceUnit = force;
      LengthUnit = length;
    }
  }
  internal class MgtCompareUnit : MgtCompareBase
  {
    public MgtCompareUnit()
    {
      m_cmdName = "*UNIT";
    }

    /// <summary>
    /// Stores the units in three places: the static RmgUnit, the model info's numeric codes (filled
    /// by ConvertUnit through unitVal, index 0 for force and 1 for length), and the static
    /// UnitFactor used by story parsing. Adding to the table keyed by force name throws if a second
    /// entry repeats that force unit.
    /// </summary>
    protected override bool AddToOriginalsJson(
      JToken token,
      ref Hashtable origiHashtable
    )
    {
      MgtUnit unit = new MgtUnit();
      unit.ForceUnit = token.Value<string>("FORCE");
      unit.LengthUnit = token.Value<string>("LENGTH");
      RmgUnit = unit;
      origiHashtable.Add(unit.ForceUnit, unit);

      string[] strUnits = new string[2];
      int[] unitVal = new int[2];
      strUnits[0] = unit.ForceUnit;
      strUnits[1] = unit.LengthUnit;
      ExCmdRvt2DALVITIX.Instance.ConvertUnit(strUnits, unitVal);

      ExCmdRvt2DALVITIX.Instance.modelInfo.nUnitForce = unitVal[0];
      ExCmdRvt2DALVITIX.Instance.modelInfo.nUnitLength = unitVal[1];

      UnitFactor = new UnitConvFactors(unit.LengthUnit, unit.ForceUnit);

      return true;
    }
  }
}
