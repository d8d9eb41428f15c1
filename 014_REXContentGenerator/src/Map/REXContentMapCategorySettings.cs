/*
 * Holds the mapping options for one category: the databases to search, the elements to map, flags
 * read by the mapping dialog and by ContentMapper.SetDefaults, and a per-database cache of loaded
 * families. Labels are not stored here but are fetched from the owning dialog settings' mapper on
 * each read.
 */
using System;
using System.Collections.Generic;

using REX.Common;

using REX.ContentGenerator.Families;
using REX.ContentGenerator.Converters;

namespace REX.ContentGenerator.Map
{
	public class REXContentMapCategorySettings
	{
        private List<string> _Databases;
        private List<string> _DatabasesResult;
        private bool _Visible;
        private ECategoryType _Category;
        private List<object> _Elements;
        private bool _AddMappedDatabases;
        private bool _AllowToAddDatabases;
		private bool _MapCertifiedFamilies;
		private bool _SetDefaultsForUnknown;
        /// <summary>
        /// Keyed by database name and filled by SetDefaults as databases are first read. It is
        /// never cleared here, so families loaded once are reused.
        /// </summary>
        private Dictionary<string, List<REXFamilyType>> _Families;
        
        internal Dictionary<string, List<REXFamilyType>> Families
        {
            get
            {
                return _Families;
            }
        }

        public REXContentMapDialogSettings Settings { get; private set; }

        public List<string> Databases
        {
			get
			{
				return _Databases;
			}
			set
			{
				_Databases = value;
			}
		}

		public List<string> DatabasesResult
		{
			get
			{
				return _DatabasesResult;
			}
			set
			{
				_DatabasesResult = value;
			}
		}    
    
        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }
        public ECategoryType Category
        {
            get
            {
                return _Category;
            }
        }
        public List<object> Elements
        {
            get
            {
                return _Elements;
            }
        }
        /// <summary>
        /// When false, SetDefaults drops an existing mapping whose database is not in Databases.
        /// </summary>
        public bool AddMappedDatabases
        {
            get
            {
                return _AddMappedDatabases;
            }
            set
            {
                _AddMappedDatabases = value;
            }
        }
        public bool AllowToAddDatabases
        {
            get
            {
                return _AllowToAddDatabases;
            }
            set
            {
                _AllowToAddDatabases = value;
            }
        }

		public bool MapCertifiedFamilies
		{
			get
			{
				return _MapCertifiedFamilies;
			}
			set
			{
				_MapCertifiedFamilies = value;
			}
		}

		public bool SetDefaultsForUnknown
		{
			get
			{
				return _SetDefaultsForUnknown;
			}
			set
			{
				_SetDefaultsForUnknown = value;
			}
		}

    
        public string LabelCategoryName { get; set; }

        public List<REXFamilyType_Label> Labels
        {
            get
            {
                return Settings.Mapper.GetLabels(Category);
            }
        }

        /// <summary>
        /// Defaults: no databases, not visible and no elements; mapped databases are kept and
        /// adding databases is allowed; certified families are not mapped and no defaults are set
        /// for unknown elements.
        /// </summary>
        public REXContentMapCategorySettings(ECategoryType category, REXContentMapDialogSettings settings)
        {
            _Databases = new List<string>();
            _DatabasesResult = new List<string>();

            _Visible = false;

            _Category = category;
            _Elements = new List<object>();
            _AddMappedDatabases = true;
            _AllowToAddDatabases = true;
			_MapCertifiedFamilies = false;
			_SetDefaultsForUnknown = false;
            _Families = new Dictionary<string, List<REXFamilyType>>();

            Settings = settings;
        }

        /// <summary>
        /// Hooks for derived settings: SetDefaults passes each database's families through
        /// FilterFamilies before matching, and drops an existing mapping that FilterFamily rejects.
        /// The base versions keep everything.
        /// </summary>
        public virtual List<REXFamilyType> FilterFamilies(List<REXFamilyType> families)
        {
            return families;
        }

        public virtual bool FilterFamily(REXFamilyType family)
        {
            return true;
        }

        /// <summary>
        /// Matches through REXFamilyType_Label.CompareTo, which compares the label descriptions and
        /// returns 0 only when name and category are both equal.
        /// </summary>
        public virtual bool ContainsLabel(REXFamilyType_Label label)
        {
            foreach (REXFamilyType_Label l in Settings.Mapper.GetLabels(Category))
            {
                if (l.CompareTo(label) == 0)
                {
                    return true;
                }
            }
            return false;
        }
	}
}
