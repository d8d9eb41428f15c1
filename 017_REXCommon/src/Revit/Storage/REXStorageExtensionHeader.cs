/*
 * Header record saved on an element for one extension, holding its name, guid, versions, save
 * times and run settings. Its schema id is derived from the extension's GUID through
 * REXGuid.SetDataToGuid, so each extension gets its own schema. The constructors either remove the
 * header or load it and pass it to the extension's data through LoadHeader. Dispose writes it
 * back, first to the extension data and then to the element, but only when ReadOnly was cleared
 * and the header was not opened for removal.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace REX.Common.Revit.Storage
{
	[REXSchemaAttribute("", "REXStorageExtensionHeader")]
	public class REXStorageExtensionHeader : REXSchemaClass, IDisposable
	{
		private REXExtension extension = null;
		private string extensionGuid = null;
		/// <summary>
		/// Set by the constructors that take an element; when true, Dispose skips saving.
		/// </summary>
		private bool remove = false;

		public bool ReadOnly { get; set; }
		/// <summary>
		/// Passed as the last argument to SetDataToGuid when the schema id is derived.
		/// </summary>
		private int version = 2;

		public REXStorageExtensionHeader()
		{
			// The strings start empty rather than null, so a header that was never loaded still
			// has values to store.
			this.Name = "";
			this.Guid = "";
			this.RunContext = "";
			this.RegionalSettingsXML = "";

			// ReadOnly defaults to true, so a caller must set it to false for Dispose to save.
			this.ReadOnly = true;
		}

		public REXStorageExtensionHeader(REXExtension extension)
			: this()
		{
			this.ReadOnly = true;

			this.extension = extension;
			// With no extension, schemaID stays null and the attribute's id is used.
			if (extension == null) return;

			this.extensionGuid = extension.ThisApplication.GetUniqueId().ToString();
			this.schemaID = REXGuid.SetDataToGuid(new Guid(this.extensionGuid), 2, 0, 0, this.version);
		}

		public REXStorageExtensionHeader(Autodesk.Revit.DB.Element element, REXExtension extension, bool remove = false, bool load = true)
			: this(extension)
		{
			this.remove = remove;

			this.element = element;
			// Removal takes precedence over loading, and with remove set, Dispose never saves.
			if (remove) Remove(element);
			else if (load) Load(element);

			// The extension's data receives the header only after a successful load.
			if (extension != null && this.IsLoaded && load)
				extension.GetData().LoadHeader(this);
		}

		public REXStorageExtensionHeader(Autodesk.Revit.DB.Element element, string extensionGuid, bool remove = false, bool load = true)
			: this()
		{
			this.extensionGuid = extensionGuid;

			this.element = element;
			// A null or empty guid returns before any load or removal, leaving IsLoaded false.
			if (string.IsNullOrEmpty(extensionGuid)) return;
			this.schemaID = REXGuid.SetDataToGuid(new Guid(extensionGuid), 2, 0, 0, this.version);
			if (remove) Remove(element);
			else if(load) Load(element);

			if (extension != null && this.IsLoaded && load)
				extension.GetData().LoadHeader(this);
		}

		public bool IsThisExtensionData
		{
			get
			{
				// Exact, case-sensitive string comparison between the stored Guid and the
				// extension's GUID string.
				return (this.Guid == this.extensionGuid);
			}
		}

		[REXSchemaPropertyAttribute]
		public string Name { get; set; }

		[REXSchemaPropertyAttribute]
		public string Guid { get; set; }

		[REXSchemaPropertyAttribute]
		public int InternalVersion { get; set; }

		[REXSchemaPropertyAttribute]
		public int Version { get; set; }

		/// <summary>
		/// The unit makes storage use the Set and Get overloads with DUT_CUSTOM.
		/// </summary>
		[REXSchemaPropertyAttribute(Unit = UnitType.UT_Custom, DisplayUnit = DisplayUnitType.DUT_CUSTOM)]
		public double DateTimeSave { get; set; }

		[REXSchemaPropertyAttribute(Unit = UnitType.UT_Custom, DisplayUnit = DisplayUnitType.DUT_CUSTOM)]
		public double DateTimeCreation { get; set; }

		[REXSchemaPropertyAttribute]
		public int InterfaceType { get; set; }

		[REXSchemaPropertyAttribute]
		public int StandardRunContext { get; set; }

		[REXSchemaPropertyAttribute]
		public string RunContext { get; set; }

		[REXSchemaPropertyAttribute]
		public bool IsRegionalSettings { get; set; }

		[REXSchemaPropertyAttribute]
		public string RegionalSettingsXML { get; set; }

		[REXSchemaPropertyAttribute]
		public bool DataSerialized { get; set; }

		[REXSchemaPropertyAttribute]
		public bool EnableDynamicUpdate { get; set; }

		public void Dispose()
		{
			if (!this.ReadOnly && !this.remove)
			{
				if (this.extension != null) this.extension.GetData().SaveHeader(this);
				this.Save();
			}
		}
	}
}
