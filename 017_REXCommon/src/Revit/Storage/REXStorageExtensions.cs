/*
 * Defines four element-attached schema records with fixed schema ids: the name-to-GUID map of
 * extensions, project information with dynamic-update flags, a regional-settings XML string, and
 * common data holding an element id and a string parameter map. All four follow the same
 * lifecycle. The constructor either loads or removes the record on the element, ReadOnly starts
 * true, and Dispose saves only after a caller sets ReadOnly to false and when remove was not
 * requested. Changes are therefore persisted by opening the record in a using block with ReadOnly
 * = false.
 */
using System;
using System.Collections.Generic;

using Autodesk.Revit;
using REX.Common;
using REX.Common.Revit;

namespace REX.Common.Revit.Storage
{
  /// <summary>
  /// Index per element from extension name to the GUID of its data and header records; REXStorage
  /// reads and writes it before touching those records.
  /// </summary>
  [REXSchema("{75133086-509F-4AF8-A1AB-9B7C7D6B8142}", "REXStorageExtensions")]
  public class REXStorageExtensions : REXSchemaClass, IDisposable
  {
    #region Members

    bool remove = false;

    #endregion

    #region Constructor and Properties

    public REXStorageExtensions(Autodesk.Revit.DB.Element element, bool remove = false)
      : base()
    {
      this.remove = remove;
      ReadOnly = true;

      if (remove)
        Remove(element);
      else
        Load(element);
    }

    public bool ReadOnly { get; set; }

    #endregion

    #region Custom Methods

    /// <summary>
    /// Opens the map read-only and returns the GUID registered for name, or "" when the name is
    /// missing; TryGetValue returns false on a miss, so its null output is never returned.
    /// </summary>
    public static string GetExtensionGuid(Autodesk.Revit.DB.Element element, string name)
    {
      using (var extensions = new REXStorageExtensions(element, false))
      {
        string guid = "";

        if (extensions.Extensions.TryGetValue(name, out guid))
          return guid;
      }

      return "";
    }

    #endregion

    #region Schema Properties
    /// <summary>
    /// Backing field of Extensions; the property carries the schema attribute with the key and
    /// value types used for storage.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, string> extensions = new System.Collections.Generic.Dictionary<string, string>();
    
    [REXSchemaProperty(typeof(string), typeof(string))]
    public System.Collections.Generic.Dictionary<string, string> Extensions
    {
      get { return extensions; }
      set { extensions = value; }
    }

    #endregion

    #region IDispose

    public void Dispose()
    {
      if (!ReadOnly && !remove)
        Save();
    }

    #endregion
  };


  [REXSchema("{A374C6A6-0384-41A3-B052-7947262D222F}", "REXStorageProjectInformation")]
  public class REXStorageProjectInformation : REXSchemaClass, IDisposable
  {
    #region Members

    bool remove = false;

    #endregion

    #region Constructor and Properties

    public REXStorageProjectInformation(Autodesk.Revit.DB.Element element, bool remove = false)
      : base()
    {
      this.remove = remove;
      ReadOnly = true;
      // Defaults assigned before Load or Remove, so they are the starting values that a load can
      // replace; a record created and saved without changes stores dynamic update as enabled.
      EnableDynamicUpdate = true;
      Version = "";

      if (remove)
        Remove(element);
      else
        Load(element);
    }

    public bool ReadOnly { get; set; }

    #endregion

    #region Schema Properties

    [REXSchemaProperty]
    public string Version { get; set; }

    [REXSchemaProperty]
    public bool EnableDynamicUpdate { get; set; }

    /// <summary>
    /// Per-extension dynamic-update flags keyed by name, stored alongside the document-wide
    /// EnableDynamicUpdate flag.
    /// </summary>
    public System.Collections.Generic.Dictionary<string, bool> dynamicUpdateExtensions = new System.Collections.Generic.Dictionary<string, bool>();

    [REXSchemaProperty(typeof(string), typeof(bool))]
    public System.Collections.Generic.Dictionary<string, bool> DynamicUpdateExtensions
    {
      get { return dynamicUpdateExtensions; }
      set { dynamicUpdateExtensions = value; }
    }

    #endregion

    #region IDispose

    public void Dispose()
    {
      if (!ReadOnly && !remove)
        Save();
    }

    #endregion
  };

  [REXSchema("{F747CE28-BC41-4B69-AC3E-7A1422262D1B}", "REXStorageRegionalSettings")]
  public class REXStorageRegionalSettings : REXSchemaClass, IDisposable
  {
    #region Members

    bool remove = false;

    #endregion

    #region Constructor and Properties

    public REXStorageRegionalSettings(Autodesk.Revit.DB.Element element, bool remove = false)
      : base()
    {
      this.remove = remove;
      ReadOnly = true;
      // Starts as an empty string rather than null before the element is loaded.
      RegionalSettingsXML = "";

      if (remove)
        Remove(element);
      else
        Load(element);
    }

    public bool ReadOnly { get; set; }

    #endregion

    #region Schema Properties

    [REXSchemaProperty]
    public string RegionalSettingsXML { get; set; }

    #endregion

    #region IDispose

    public void Dispose()
    {
      if (!ReadOnly && !remove)
        Save();
    }

    #endregion
  };

  [REXSchema("{BFC73773-67AF-4958-A723-1FEBE5D6E712}", "REXStorageCommon")]
  public class REXStorageCommon : REXSchemaClass, IDisposable
  {
    #region Members

    bool remove = false;

    #endregion

    #region Constructor and Properties

    public REXStorageCommon(Autodesk.Revit.DB.Element element, bool remove = false)
      : base()
    {
      this.remove = remove;
      ReadOnly = true;
      // -1 until a save writes element.Id.IntegerValue, as REXStorage.SaveToElement does.
      ElementId = -1;

      if (remove)
        Remove(element);
      else
        Load(element);
    }

    public bool ReadOnly { get; set; }

    #endregion

    #region Schema Properties

    [REXSchemaProperty]
    public int ElementId { get; set; }

    public System.Collections.Generic.Dictionary<string, string> parameters = new System.Collections.Generic.Dictionary<string, string>();

    [REXSchemaProperty(typeof(string), typeof(string))]
    public System.Collections.Generic.Dictionary<string, string> Parameters
    {
      get { return parameters; }
      set { parameters = value; }
    }

    /// <summary>
    /// Inserts a new parameter or overwrites an existing one, so repeated calls with one name keep
    /// a single entry; the change is stored only if the record is writable when disposed.
    /// </summary>
    public void SetParameter(string name, string value)
    {
      if (Parameters.ContainsKey(name))
        Parameters[name] = value;
      else
        Parameters.Add(name, value);
    }

    /// <summary>
    /// A missing name returns "", so an absent parameter and one stored as empty read the same.
    /// </summary>
    public string GetParameter(string name)
    {
      if (Parameters.ContainsKey(name))
        return Parameters[name];
      return "";
    }

    /// <summary>
    /// Does nothing when the name is not present.
    /// </summary>
    public void RemoveParameter(string name)
    {
      if (Parameters.ContainsKey(name))
        Parameters.Remove(name);
    }

    #endregion

    #region IDispose

    public void Dispose()
    {
      if (!ReadOnly && !remove)
        Save();
    }

    #endregion
  };
}
