/*
 * Serializable holders for the outcome of matching model materials and sections to Revit materials
 * and family symbols. They carry no logic beyond constructors that pre-create their lists and
 * entries, so callers can add to members and parameters without a null check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using System.Windows.Forms;



using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using Autodesk.Revit.ApplicationServices;

using DALVITIX.DB;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DALVITIX.G2R
{
  [Serializable]
  public class MaterialMappingResult
  {
    internal ArrayList members = null;

    internal MappedBy eMappedBy = MappedBy.Unmapped;
    internal GenExpt.GenMatlEntry GenMaterial = null;
    internal Autodesk.Revit.DB.Material RvtMaterial = null;

    internal Gen.MaterialType RvtMatlType = Gen.MaterialType.CONC;
    internal string RvtMatlName = string.Empty;



    /// <summary>
    /// Creates an empty members list and a blank material entry, so neither is null on a new
    /// result; RvtMaterial is left null here.
    /// </summary>
    internal MaterialMappingResult()
    {
      members = new ArrayList();
      eMappedBy = MappedBy.Unmapped;
      GenMaterial = new GenExpt.GenMatlEntry();
    }
  }
  [Serializable]
  public class SectionMappingKey
  {
    internal int GenSectionKey = 0;
    internal StructuralType type;
    internal bool bDiffFamily = false;

    public SectionMappingKey()
    {
    }

  }

  [Serializable]
  public class SectionMappingResult
  {
    /// <summary>
    /// Has the same value as the Unmapped default of eMappedBy, so a result that was never mapped
    /// cannot be told apart from one marked impossible by value alone.
    /// </summary>
    internal const MappedBy eMapImpossible = MappedBy.Unmapped;
    internal MappedBy eMappedBy = MappedBy.Unmapped;
    internal GenExpt.GenSectEntry GenSection = null;
    internal ArrayList members = new ArrayList();

    internal List<Tuple<string, string>> parameters { get; set; }

    /// <summary>
    /// Beam and column symbols are kept separately, each with its own flag, so one section can need
    /// either or both.
    /// </summary>
    internal bool bNeedBeam = false;
    internal FamilySymbol RvtSymbolBeam = null;
    internal bool bNeedColumn = false;
    internal FamilySymbol RvtSymbolColumn = null;

    internal string RvtFamName = "";
    internal string RvtTypeName = "";

    internal bool bNew = false;
    internal bool bNeedLoad = false;

    internal SectionMappingResult()
    {
      parameters = new List<Tuple<string, string>>();
      GenSection = new GenExpt.GenSectEntry();
    }
  }
}
