/*
 * Collects the mapping dialog options for one ContentMapper and owns one
 * REXContentMapCategorySettings per supported category, each pointing back here so it can reach
 * the mapper.
 */
using System;
using System.Collections.Generic;

using REX.ContentGenerator.Families;
using REX.ContentGenerator.Converters;

namespace REX.ContentGenerator.Map
{
    public class REXContentMapDialogSettings
    {
        private Dictionary<ECategoryType, REXContentMapCategorySettings> _Categories;

        private bool _Menu;
        private bool _CheckIfAllMappedBeforeLeave;
        private String _NotAllMappedText;

        public ContentMapper Mapper { get; private set; }

        /// <summary>
        /// SectionSettings and MaterialSettings index the dictionary directly; the constructor
        /// always adds both keys.
        /// </summary>
        public REXContentMapCategorySettings SectionSettings
        {
            get
            {
                return _Categories[ECategoryType.SECTION_DB];
            }
        }
        public REXContentMapCategorySettings MaterialSettings
        {
            get
            {
                return _Categories[ECategoryType.MATERIAL];
            }
        }

        public bool Menu
        {
            get
            {
                return _Menu;
            }
            set
            {
                _Menu = value;
            }
        }

        public bool List { get; set; }

        public bool ShowWhenNoElementsToMap { get; set; }

        public bool CheckIfAllMappedBeforeLeave
        {
            get
            {
                return _CheckIfAllMappedBeforeLeave;
            }
            set
            {
                _CheckIfAllMappedBeforeLeave = value;
            }
        }

        public string NotAllMappedText
        {
            get
            {
                return _NotAllMappedText;
            }
            set
            {
                _NotAllMappedText = value;
            }
        }
        /// <summary>
        /// Only SECTION_DB and MATERIAL get settings. The category settings are built before Mapper
        /// is assigned, which works because they reach the mapper only through Settings when labels
        /// are read. Defaults: menu and list shown, check for unmapped elements before leaving with
        /// empty text, and hide when there is nothing to map.
        /// </summary>
        public REXContentMapDialogSettings(ContentMapper mapper)
        {
            _Categories = new Dictionary<ECategoryType, REXContentMapCategorySettings>();

            _Categories.Add(ECategoryType.SECTION_DB, new REXContentMapCategorySettings(ECategoryType.SECTION_DB, this));
            _Categories.Add(ECategoryType.MATERIAL, new REXContentMapCategorySettings(ECategoryType.MATERIAL, this));

            Mapper = mapper;

            _Menu = true;
            _NotAllMappedText = "";
            _CheckIfAllMappedBeforeLeave = true;
            List = true;
            ShowWhenNoElementsToMap = false;
        }

        /// <summary>
        /// Returns null for any other category, which makes ContentMapper.SetDefaults do nothing
        /// for it.
        /// </summary>
        public REXContentMapCategorySettings GetSettings(ECategoryType category)
        {
            if (_Categories.ContainsKey(category))
                return _Categories[category];
            else
                return null;
        }

    }
}
