/*
 * Stores and reads an extension's serialized state on Revit elements: the main path uses the
 * per-element schema records, and an optional REXParameters object is used as a fallback store. A
 * Setup overload must run before use, because it fills generalStorage and decides whether that
 * fallback exists. For each element, a name-to-GUID map in REXStorageExtensions gives the GUID of
 * the data and header records for each extension name. Saves register the name in that map, then
 * write the buffer, the header and the element id. Loads read the header first and then the data,
 * and fall back to parameters when nothing is stored there. Selection, value and global
 * dynamic-update queries are forwarded unchanged to generalStorage.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using REX.Common;
using REX.Common.Revit;

namespace REX.Common.Revit.Storage
{
  using DelegateGetExt = REX.Common.Parameters.DelegateGetExtensionName;
  using REXParameters = REX.Common.Revit.Parameters.REXParameters;

#pragma warning disable 612, 618 // Suppressed REX obsolete warning.

  /// <summary>
  /// Element-based storage for an extension, which is either bound to a REXExtension
  /// (ThisExtension) or driven by a name delegate supplied in Setup. When a delegate is present,
  /// ids and names come from the delegate instead of from the extension.
  /// </summary>
  public class REXStorage : REXExtensionObject, IREXStorage<Autodesk.Revit.DB.Element>, IREXStorageGeneral<Autodesk.Revit.DB.Element>
  {
    #region Members

    /// <summary>
    /// Name delegate from Setup; when set, it takes priority over ThisExtension in GetExtensionId,
    /// GetExtensionName and RemoveFromElement.
    /// </summary>
    DelegateGetExt extensionName = null;

    /// <summary>
    /// Filled by Setup or lazily by Valid from ThisExtension; project-level operations fail while
    /// it stays null.
    /// </summary>
    Autodesk.Revit.ApplicationServices.Application revitApp = null;

    /// <summary>
    /// Created once in Valid from revitApp and reused to reach the active document.
    /// </summary>
    Autodesk.Revit.UI.UIApplication revitAppUI = null;

    /// <summary>
    /// Fallback storage, created only when generalStorage reports that parameters exist (or always
    /// by the parameterless constructor); while it is null, every fallback branch is skipped.
    /// </summary>
    REXParameters parameters = null;

    /// <summary>
    /// Shared helper for selection queries, values, regional settings and dynamic-update flags; it
    /// is usable only after one of the Setup overloads has called its Setup.
    /// </summary>
    REXStorageGeneral generalStorage = null;

    /// <summary>
    /// Set by LoadFromElement when the data came from the parameter fallback. The next successful
    /// SaveToElement then deletes the parameter copy and clears the flag, so the data ends up in
    /// one store only.
    /// </summary>
    bool remove = false;

    #endregion

    #region Constructors and Setup

    /// <summary>
    /// Unlike the extension constructor, this one creates the fallback parameters object up front,
    /// although it is not set up until Setup runs.
    /// </summary>
    public REXStorage() : base(null)
    {
      parameters = new REXParameters();
      generalStorage = new REXStorageGeneral();
    }

    public REXStorage(REXExtension extension)
      : base(extension)
    {
      generalStorage = new REXStorageGeneral();
    }

    /// <summary>
    /// Binds the storage to an extension. The parameter fallback is created only when parameters
    /// exist, and regional settings are then loaded from the engine preferences. The preferences
    /// are cast with as, so a preferences object that is not IREXPreferences2 is passed on as null.
    /// </summary>
    public bool Setup(REXExtension extension)
    {
      ThisExtension = extension;

      generalStorage.Setup(extension.Revit.Application());

      if (generalStorage.ParametersExists())
      {
        parameters = new REXParameters();
        parameters.Setup(extension);
      }

      LoadRegionalSettings(extension.Context.Engine.Preferences as Autodesk.REX.Framework.IREXPreferences2);

      return true;
    }


    /// <summary>
    /// Delegate-free setup: with no ThisExtension and no delegate, GetExtensionId and
    /// GetExtensionName return empty, so the element save and load paths return false.
    /// </summary>
    public bool Setup(Autodesk.Revit.ApplicationServices.Application revitApp)
    {
      this.revitApp = revitApp;

      generalStorage.Setup(revitApp);

      if (generalStorage.ParametersExists())
      {
        parameters = new REXParameters();
        parameters.Setup(revitApp);
      }

      return true;
    }

    /// <summary>
    /// Once the delegate is stored, ids come from the element's own name map or from the delegate's
    /// UniqueId instead of from ThisExtension.
    /// </summary>
    public bool Setup(Autodesk.Revit.ApplicationServices.Application revitApp, DelegateGetExt getExtensionName)
    {
      this.revitApp = revitApp;

      generalStorage.Setup(revitApp);

      extensionName = getExtensionName;

      if (generalStorage.ParametersExists())
      {
        parameters = new REXParameters();
        parameters.Setup(revitApp, getExtensionName);
      }

      return true;
    }

    /// <summary>
    /// The remove argument is passed only to the parameters object; the remove field of this class
    /// is not changed here.
    /// </summary>
    public bool Setup(Autodesk.Revit.ApplicationServices.Application revitApp, DelegateGetExt getExtensionName, bool remove)
    {
      this.revitApp = revitApp;

      generalStorage.Setup(revitApp);

      extensionName = getExtensionName;

      if (generalStorage.ParametersExists())
      {
        parameters = new REXParameters();
        parameters.Setup(revitApp, getExtensionName, remove);
      }

      return true;
    }


    /// <summary>
    /// Checks that an active UI document with a Document exists, and lazily takes revitApp from
    /// ThisExtension when Setup did not provide it. Project-level methods depend on this before
    /// they touch ProjectInformation.
    /// </summary>
    private bool Valid()
    {
      if (revitApp == null)
      {
        if (ThisExtension != null)
          revitApp = ThisExtension.Revit.Application();

        if (revitApp == null)
          return false;
      }

      if (revitAppUI == null)
        revitAppUI = new Autodesk.Revit.UI.UIApplication(revitApp);

      if (revitAppUI == null)
        return false;

      if (revitAppUI.ActiveUIDocument == null)
        return false;

      if (revitAppUI.ActiveUIDocument.Document == null)
        return false;

      return true;
    }


    /// <summary>
    /// Resolves the record GUID in this order: the application's unique id when bound to an
    /// extension without a delegate; then the GUID already registered for the delegate's
    /// serialization name in the element's map; then the delegate's UniqueId. Otherwise it returns
    /// empty, and callers treat empty as failure.
    /// </summary>
    private string GetExtensionId(Autodesk.Revit.DB.Element element = null)
    {
      if (ThisExtension != null && extensionName == null)
        return ThisApplication.GetUniqueId().ToString();

      if (element != null && extensionName != null)
      {
        using (var extensions = new REXStorageExtensions(element))
        {
          string id = "";
          extensions.Extensions.TryGetValue(extensionName(REXExtensionNameContext.DataSerialization), out id);
          if (!string.IsNullOrEmpty(id))
            return id;
        }
      }

      if (extensionName != null)
      {
        string id = extensionName(REXExtensionNameContext.UniqueId);
        // Accepts only a GUID-shaped id: for example, "1b4e28ba-2fa1-11d2-883f-0016d3cca427"
        // splits on '-' into 5 parts and is returned, while a plain name gives 1 part and falls
        // through to "".
        if (!string.IsNullOrEmpty(id) && (id.Split('-').Length == 5))
          return id;
      }

      return "";
    }


    /// <summary>
    /// Key under which the extension is registered in the element's name map. With a delegate, an
    /// element must be supplied or the result is empty.
    /// </summary>
    private string GetExtensionName(Autodesk.Revit.DB.Element element = null)
    {
      if (ThisExtension != null && extensionName == null)
        return ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization);

      if (element != null && extensionName != null)
        return extensionName(REXExtensionNameContext.DataSerialization);

      return "";
    }
    #endregion
    #region Public virtual methods

    /// <summary>
    /// Writes the host element's id into this extension's data record (ReadOnly false, so Dispose
    /// saves it). It then registers name to id in the element's map if the name is missing. The id
    /// is computed before registration, so with a delegate and no existing entry it comes from the
    /// delegate's UniqueId.
    /// </summary>
    public virtual bool SetHostId(Autodesk.Revit.DB.Element hostElement, Autodesk.Revit.DB.Element element)
    {
      using (var data = new REXStorageExtensionData(element, GetExtensionId(element), false) { ReadOnly = false })
      {
        data.HostElementId = hostElement.Id;
        data.HostId = hostElement.Id.IntegerValue;
      }

      string name = GetExtensionName(element);

      if (!string.IsNullOrEmpty(name))
      {
        using (var extensions = new REXStorageExtensions(element) { ReadOnly = false })
        {
          if (!extensions.Extensions.ContainsKey(name))
            extensions.Extensions.Add(name, GetExtensionId(element));
        }
      }

      return true;
    }

    /// <summary>
    /// Returns -1 when neither the data record nor the parameter fallback has a host. The record is
    /// opened read-only, so nothing is written back.
    /// </summary>
    public virtual int GetHostId(Autodesk.Revit.DB.Element element)
    {
      using (var data = new REXStorageExtensionData(element, GetExtensionId(element), false))
        if (data.IsLoaded)
          return data.HostId;
        else if (parameters != null)
          return parameters.GetHostId(element);

      return -1;
    }

    /// <summary>
    /// A -1 host id is treated as "no host" and gives null; any other id is resolved in the
    /// element's own document.
    /// </summary>
    public virtual Autodesk.Revit.DB.Element GetHost(Autodesk.Revit.DB.Element element)
    {
      if (element == null)
        return null;

      int id = GetHostId(element);

      if (id != -1)
      {
        Autodesk.Revit.DB.ElementId oid = new Autodesk.Revit.DB.ElementId(id);
        return element.Document.GetElement(oid);
      }

      return null;
    }

    /// <summary>
    /// Deletes the header and data records of every registered extension, then the name map and the
    /// common record itself, so that no extension data is left on the element. The map is opened
    /// writable and is saved on Dispose, which happens before it is removed at the line after the
    /// block.
    /// </summary>
    public virtual bool ClearHost(Autodesk.Revit.DB.Element element)
    {
      using (var extensions = new REXStorageExtensions(element) { ReadOnly = false })
      {
        foreach (string name in extensions.Extensions.Keys)
        {
          // Objects constructed in remove mode call Remove in their constructor and skip Save in
          // Dispose, so they are not disposed here.
          new REXStorageExtensionHeader(element, extensions.Extensions[name], true, true);
          new REXStorageExtensionData(element, extensions.Extensions[name], true);
        }
      }

      new REXStorageExtensions(element, true);
      new REXStorageCommon(element, true);

      if (parameters != null)
        parameters.ClearHost(element);

      return true;
    }

    /// <summary>
    /// Project-level data is kept on the document's ProjectInformation element, using ModeProject
    /// instead of the ModeObject used for host elements.
    /// </summary>
    public virtual bool SaveToProject(REXSystem.DataOperationType operationType)
    {
      if (!Valid())
        return false;

      if (ThisExtension == null)
        return false;

      Autodesk.Revit.DB.Element projectInformation = revitAppUI.ActiveUIDocument.Document.ProjectInformation;

      return SaveToElement(projectInformation, operationType,
        REXExtensionData.DataMode.ModeProject);
    }

    public virtual bool LoadFromProject(REXSystem.DataOperationType operationType)
    {
      if (!Valid())
        return false;

      if (ThisExtension == null)
        return false;

      Autodesk.Revit.DB.Element projectInformation = revitAppUI.ActiveUIDocument.Document.ProjectInformation;

      return LoadFromElement(projectInformation, operationType,
        REXExtensionData.DataMode.ModeProject);
    }

    public virtual bool RemoveFromProject(REXSystem.DataOperationType operationType)
    {
      if (!Valid())
        return false;

      if (ThisExtension == null)
        return false;

      Autodesk.Revit.DB.Element projectInformation = revitAppUI.ActiveUIDocument.Document.ProjectInformation;

      return RemoveFromElement(projectInformation);
    }

    /// <summary>
    /// Removes only the named entry: its data and header records go, and the name leaves the map,
    /// which is saved when the writable map is disposed. The parameter fallback is asked to remove
    /// the same name.
    /// </summary>
    public virtual bool RemoveFromHost(Autodesk.Revit.DB.Element element, string name)
    {
      if (element == null)
        return false;

      using (var extensions = new REXStorageExtensions(element) { ReadOnly = false })
        if (extensions.Extensions.ContainsKey(name))
        {
          new REXStorageExtensionData(element, extensions.Extensions[name], true);
          new REXStorageExtensionHeader(element, extensions.Extensions[name], true, true);

          extensions.Extensions.Remove(name);
        }

      if (parameters != null)
        parameters.RemoveFromHost(element, name);

      return true;
    }

    /// <summary>
    /// Counterpart of SaveToHost(element, name, object): it loads the raw bytes and deserializes
    /// them with BinaryFormatter. It returns null when nothing was stored.
    /// </summary>
    public virtual object LoadFromHost(Autodesk.Revit.DB.Element element, string name)
    {
      using (System.IO.MemoryStream data = new System.IO.MemoryStream())
        if (LoadFromHost(element, name, data))
        {
          System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
          // LoadFromHost leaves the stream position at the end of the written bytes, so it must be
          // rewound before Deserialize.
          data.Seek(0, System.IO.SeekOrigin.Begin);
          return bf.Deserialize(data);
        }

      return null;
    }

    /// <summary>
    /// Serializes obj with BinaryFormatter into memory, then stores the bytes under name. A null
    /// object is refused with false.
    /// </summary>
    public virtual bool SaveToHost(Autodesk.Revit.DB.Element element, string name, object obj)
    {
      if (obj == null)
        return false;

      using (System.IO.MemoryStream data = new System.IO.MemoryStream())
      {
        System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
        bf.Serialize(data, obj);
        // Rewound so that the stream overload reads the serialized bytes from the start.
        data.Seek(0, System.IO.SeekOrigin.Begin);
        return SaveToHost(element, name, data);
      }
    }


    /// <summary>
    /// Converts the stream to strings through REXSerialization and stores only the first string as
    /// the data buffer. A fresh GUID is used only when name is not yet registered; otherwise the
    /// existing GUID is reused, so saving twice under one name overwrites the same record.
    /// </summary>
    public virtual bool SaveToHost(Autodesk.Revit.DB.Element element, string name, System.IO.Stream data)
    {
      string[] Strings = null;

      System.IO.BinaryWriter writer = new System.IO.BinaryWriter(data);

      if (REXSerialization.SaveToString(ref Strings, writer))
      {
        Guid guid = REXGuid.NewGuid(Guid.NewGuid());
        string guidId = guid.ToString();

        if (Strings != null && Strings.Length > 0)
        {
          using (var extensions = new REXStorageExtensions(element) { ReadOnly = false })
            if (!extensions.Extensions.ContainsKey(name))
              extensions.Extensions.Add(name, guidId);
            else
              guidId = extensions.Extensions[name];

          using (var extension = new REXStorageExtensionData(element, guidId) { ReadOnly = false })
            extension.Buffer = Strings[0];

          // The empty writable using block makes Dispose save the header record next to the data.
          using (var header = new REXStorageExtensionHeader(element, guidId, false, false) { ReadOnly = false }) { }

          return true;
        }
      }

      return false;
    }


    /// <summary>
    /// Looks up the record GUID for name, turns the stored buffer back into bytes and appends them
    /// to data at its current position. It falls back to the parameters store when the name is
    /// unknown or no reader can be built.
    /// </summary>
    public virtual bool LoadFromHost(Autodesk.Revit.DB.Element element, string name, System.IO.Stream data)
    {
      string extensionId = REXStorageExtensions.GetExtensionGuid(element, name);

      if (!string.IsNullOrEmpty(extensionId))
      {
        using (new REXStorageExtensionHeader(element, extensionId, false, true)) { }

        using (var extensionData = new REXStorageExtensionData(element, extensionId))
        {
          string[] strings = new string[1] { extensionData.Buffer };

          System.IO.BinaryReader reader = REXSerialization.CreateBinaryReader(ref strings);

          if (reader != null)
          {
            // Reads the whole reader stream in one call, so the int cast limits it to buffers
            // under 2 GB.
            Byte[] bytes = reader.ReadBytes((int)reader.BaseStream.Length);

            data.Write(bytes, 0, bytes.Length);

            return true;
          }
        }
      }

      if (parameters != null)
        return parameters.LoadFromHost(element, name, data);

      return false;
    }


    /// <summary>
    /// The ModeObject wrappers below route host elements through SaveToElement and LoadFromElement;
    /// the parameterless LoadFromHost uses operation Data, while SaveToHost uses All.
    /// </summary>
    public virtual bool SaveToHost(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType operationType)
    {
      return SaveToElement(element, operationType,
        REXExtensionData.DataMode.ModeObject);
    }

    public virtual bool SaveToHost(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType operationType, bool saveData)
    {
      return SaveToElement(element, operationType,
        REXExtensionData.DataMode.ModeObject, saveData);
    }
    
    public virtual bool LoadFromHost(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType operationType)
    {
      return LoadFromElement(element, operationType,
        REXExtensionData.DataMode.ModeObject);
    }

    public virtual bool LoadFromHost(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType operationType, bool header)
    {
      return LoadFromElement(element, operationType,
        REXExtensionData.DataMode.ModeObject, header);
    }

    public virtual bool RemoveFromHost(Autodesk.Revit.DB.Element element)
    {
      return RemoveFromElement(element);
    }

    public virtual REXParameter.ParameterState State(Autodesk.Revit.DB.Element element)
    {
      return generalStorage.State(element);
    }

    /// <summary>
    /// With a delegate, the entry is found by the delegate's serialization name; without one, the
    /// computed id is matched against the map's values and the first key holding it is removed.
    /// Both records are deleted, the map is saved on Dispose, and the parameter copy is then
    /// removed.
    /// </summary>
    public virtual bool RemoveFromElement(Autodesk.Revit.DB.Element element)
    {
      if (element == null)
        return false;

      using (var extensions = new REXStorageExtensions(element) { ReadOnly = false })
      {
        if (extensionName != null)
        {
          string name = extensionName(REXExtensionNameContext.DataSerialization);

          if (extensions.Extensions.ContainsKey(name))
          {
            new REXStorageExtensionData(element, extensions.Extensions[name], true);
            new REXStorageExtensionHeader(element, extensions.Extensions[name], true, true);

            extensions.Extensions.Remove(name);
          }
        }
        else
        {
          string id = GetExtensionId(element);

          if (!string.IsNullOrEmpty(id) && extensions.Extensions.ContainsValue(id))
          {
            new REXStorageExtensionData(element, id, true);
            new REXStorageExtensionHeader(element, id, true, true);

            string name = "";
            foreach (string key in extensions.Extensions.Keys)
              if (extensions.Extensions[key] == id)
              {
                name = key;
                break;
              }

            extensions.Extensions.Remove(name);
          }
        }
      }

      if (parameters != null)
        parameters.RemoveFromHost(element);

      return true;
    }


    /// <summary>
    /// Needs both a non-empty id and a non-empty name. With saveData false it writes only the
    /// header and the element id. Otherwise it serializes through the extension, or through the
    /// OnSaveToString hook when there is no extension, and writes map, buffer, header and element
    /// id in that order.
    /// </summary>
    public virtual bool SaveToElement(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType operation,
      REXExtensionData.DataMode dataModeSet, bool saveData = true)
    {
      string id = GetExtensionId(element);

      if (string.IsNullOrEmpty(id))
        return false;

      string name = GetExtensionName(element);

      if (string.IsNullOrEmpty(name))
        return false;

      if (!saveData)
      {
        using (var header = new REXStorageExtensionHeader(element, id, false, false) { ReadOnly = false })
          if (ThisExtension != null)
            ThisExtension.GetData().SaveHeader(header);

        using (var common = new REXStorageCommon(element) { ReadOnly = false })
          common.ElementId = element.Id.IntegerValue;

        return true;
      }

      string[] Strings = null;

      if (ThisExtension != null)
      {
        // NoHeader is raised around serialization because the header is written separately into
        // its own record below; it is reset afterwards so that other serialization includes the
        // header again.
        ThisExtension.GetData().NoHeader = true;
        ThisExtension.System.SaveToStringEx(ref Strings, operation, dataModeSet);
        ThisExtension.GetData().NoHeader = false;
      }
      else
        OnSaveToString(ref Strings, REXSystem.DataOperationType.All);

      if (Strings != null && Strings.Length > 0)
      {
        using (var extensions = new REXStorageExtensions(element) { ReadOnly = false })
          if (!extensions.Extensions.ContainsKey(name))
            extensions.Extensions.Add(name, id);

        using (var extension = new REXStorageExtensionData(element, id) { ReadOnly = false })
          extension.Buffer = Strings[0];

        using (var header = new REXStorageExtensionHeader(element, id, false, false) { ReadOnly = false })
          if (ThisExtension != null)
            ThisExtension.GetData().SaveHeader(header);

        using (var common = new REXStorageCommon(element) { ReadOnly = false })
          common.ElementId = element.Id.IntegerValue;

        // Completes the move from the parameter store: after data loaded from parameters has been
        // written here, the parameter copy is deleted once.
        if (parameters != null && remove)
        {
          parameters.RemoveFromHost(element);
          remove = false;
        }

        return true;
      }

      return false;
    }


    public virtual bool LoadFromElement(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType operation,
      REXExtensionData.DataMode dataModeSet)
    {
      return LoadFromElement(element, operation, dataModeSet, false);
    }


    /// <summary>
    /// The header is read first and passed to the extension. With header true the method stops
    /// there, and falls back to parameters if no header is stored. The data buffer is then
    /// deserialized with NoHeader raised, or handed to OnLoadFromString when there is no extension.
    /// </summary>
    public virtual bool LoadFromElement(Autodesk.Revit.DB.Element element, REXSystem.DataOperationType operation,
      REXExtensionData.DataMode dataModeSet, bool header)
    {
      string id = GetExtensionId(element);

      if (string.IsNullOrEmpty(id))
        return false;

      string name = GetExtensionName(element);

      if (string.IsNullOrEmpty(name))
        return false;

      using (var extensionHeader = new REXStorageExtensionHeader(element, id, false, true))
        if (extensionHeader.IsLoaded)
        {
          if (ThisExtension != null)
            ThisExtension.GetData().LoadHeader(extensionHeader);

          if (header)
            return true;
        }
        else if (header && parameters != null)
          return parameters.LoadFromHost(element, operation, header);

      using (var extensionData = new REXStorageExtensionData(element, id))
        if (extensionData.IsLoaded)
        {
          if (ThisExtension != null)
          {
            ThisExtension.GetData().NoHeader = true;
            string[] strings = new string[] { extensionData.Buffer };
            bool ok = ThisExtension.System.LoadFromStringEx(ref strings, operation, dataModeSet);
            ThisExtension.GetData().NoHeader = false;

            return ok;
          }

          string[] stringsAlt = new string[] { extensionData.Buffer };

          return OnLoadFromString(ref stringsAlt, REXSystem.DataOperationType.All);
        }
        else if (parameters != null)
        {
          remove = true;
          return parameters.LoadFromHost(element, operation, header);
        }
      return false;
    }


    public virtual bool LoadFromHost(Autodesk.Revit.DB.Element element)
    {
      return LoadFromElement(element, REXSystem.DataOperationType.Data,
        REXExtensionData.DataMode.ModeObject);
    }


    public virtual bool SaveToHost(Autodesk.Revit.DB.Element element)
    {
      return SaveToElement(element, REXSystem.DataOperationType.All,
        REXExtensionData.DataMode.ModeObject);
    }

    /// <summary>
    /// The selection, value, regional-settings and element-list members down to GetElements forward
    /// unchanged to generalStorage.
    /// </summary>
    public virtual bool Multiselection()
    {
      return generalStorage.Multiselection();
    }

    public Autodesk.Revit.DB.Element GetHostElement(Autodesk.Revit.DB.Element element)
    {
      return generalStorage.GetHostElement(element);
    }

    public virtual bool Multiselection(bool hostsOnly)
    {
      return generalStorage.Multiselection(hostsOnly);
    }

    public virtual bool IsExtensionsData(Autodesk.Revit.DB.Element element)
    {
      return generalStorage.IsExtensionsData(element);
    }

    public virtual bool NoSelection()
    {
      return generalStorage.NoSelection();
    }

    public virtual string GetExtensionIdFromSelection()
    {
      return generalStorage.GetExtensionIdFromSelection();
    }

    public virtual string GetExtensionIdFromSelection(ref Autodesk.Revit.DB.Element hostElementRet)
    {
      return generalStorage.GetExtensionIdFromSelection(ref hostElementRet);
    }

    public virtual string GetExtensionIdFromElement(Autodesk.Revit.DB.Element element,
      ref Autodesk.Revit.DB.Element hostElementRet)
    {
      return generalStorage.GetExtensionIdFromElement(element, ref hostElementRet);
    }

    public virtual string GetExtensionIdFromElement(Autodesk.Revit.DB.Element element,
      ref Autodesk.Revit.DB.Element hostElementRet, bool recognizeHost)
    {
      return generalStorage.GetExtensionIdFromElement(element, ref hostElementRet, recognizeHost);
    }

    public virtual string[] GetExtensionsIdFromSelection()
    {
      return generalStorage.GetExtensionsIdFromSelection();
    }

    public virtual string[] GetExtensionsIdFromSelection(ref Autodesk.Revit.DB.Element hostElementRet)
    {
      return generalStorage.GetExtensionsIdFromSelection(ref hostElementRet);
    }

    public virtual List<string> GetExtensionsListIdFromSelection(ref Autodesk.Revit.DB.Element hostElementRet)
    {
      return generalStorage.GetExtensionsListIdFromSelection(ref hostElementRet);
    }

    public virtual List<string> GetExtensionsListIdFromSelection(ref List<Autodesk.Revit.DB.Element> hostElementsRet)
    {
      return generalStorage.GetExtensionsListIdFromSelection(ref hostElementsRet);
    }

    public virtual List<string> GetExtensionsListIdFromSelection(ref List<Autodesk.Revit.DB.Element> hostElementsRet,
      bool explicite)
    {
      return generalStorage.GetExtensionsListIdFromSelection(ref hostElementsRet, explicite);
    }

    public virtual List<string> GetExtensionsIdFromElement(Autodesk.Revit.DB.Element element,
      ref List<Autodesk.Revit.DB.Element> hostElementsRet)
    {
      return generalStorage.GetExtensionsIdFromElement(element, ref hostElementsRet);
    }

    public virtual List<string> GetExtensionsIdFromElement(Autodesk.Revit.DB.Element element,
      ref List<Autodesk.Revit.DB.Element> hostElementsRet, bool recognizeHost)
    {
      return generalStorage.GetExtensionsIdFromElement(element, ref hostElementsRet, recognizeHost);
    }

    public virtual bool SetValue(Autodesk.Revit.DB.Element element, REXParameter.ParameterType type, ref string value)
    {
      return generalStorage.SetValue(element, type, ref value);
    }

    public virtual string GetValue(Autodesk.Revit.DB.Element element, REXParameter.ParameterType type)
    {
      return generalStorage.GetValue(element, type);
    }

    public virtual bool SaveRegionalSettings(Autodesk.REX.Framework.IREXPreferences2 preferences)
    {
      return generalStorage.SaveRegionalSettings(preferences);
    }

    public virtual bool LoadRegionalSettings(Autodesk.REX.Framework.IREXPreferences2 preferences)
    {
      return generalStorage.LoadRegionalSettings(preferences);
    }

    public IList<Autodesk.Revit.DB.Element> GetElements()
    {
      return generalStorage.GetElements();
    }
    #endregion

    #region Dynamic Update Methods

    /// <summary>
    /// Per-element flag kept in this extension's header record; the enable variant opens the header
    /// writable so that Dispose saves the change.
    /// </summary>
    public bool IsDynamicUpdateEnabled(Autodesk.Revit.DB.Element element)
    {
      using (var header = new REXStorageExtensionHeader(element, ThisExtension, false, true))
        return header.EnableDynamicUpdate;
    }

    public void EnableDynamicUpdate(Autodesk.Revit.DB.Element element, bool enable)
    {
      using (var header = new REXStorageExtensionHeader(element, ThisExtension, false, true) { ReadOnly = false })
        header.EnableDynamicUpdate = enable;
    }

    /// <summary>
    /// Module-level flag keyed by the extension's serialization name in the global store; it
    /// dereferences ThisExtension, so it needs the extension-bound setup.
    /// </summary>
    public bool IsModuleDynamicUpdateEnabled()
    {
      return generalStorage.IsGlobalDynamicUpdateEnabled(ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization));
    }

    public void EnableModuleDynamicUpdate(bool enable)
    {
      generalStorage.EnableGlobalDynamicUpdate(ThisExtension.OnGetExtensionName(REXExtensionNameContext.DataSerialization), enable);
    }

    public bool IsGlobalDynamicUpdateEnabled(Autodesk.Revit.DB.Document document = null, bool defaultValue = true)
    {
      return generalStorage.IsGlobalDynamicUpdateEnabled(document, defaultValue);
    }

    public bool IsGlobalDynamicUpdateEnabled(String name, Autodesk.Revit.DB.Document document = null, bool defaultValue = true)
    {
      return generalStorage.IsGlobalDynamicUpdateEnabled(name, document, defaultValue);
    }

    public void EnableGlobalDynamicUpdate(bool enable, Autodesk.Revit.DB.Document document = null)
    {
      generalStorage.EnableGlobalDynamicUpdate(enable, document);
    }

    public void EnableGlobalDynamicUpdate(String name ,bool enable, Autodesk.Revit.DB.Document document = null)
    {
      generalStorage.EnableGlobalDynamicUpdate(name, enable, document);
    }

    #endregion

    #region Virtual methods

    /// <summary>
    /// Hook for storage used without ThisExtension; the base returns false, so loads and saves on
    /// that path fail unless a subclass overrides it.
    /// </summary>
    public virtual bool OnLoadFromString(ref string[] Strings, REXSystem.DataOperationType OperationType)
    {
      return false;
    }


    public virtual bool OnSaveToString(ref string[] Strings, REXSystem.DataOperationType OperationType)
    {
      return false;
    }

    #endregion
  };
}
