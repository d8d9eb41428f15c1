using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

using REX.ContentGenerator.Families;

using REX.ContentGenerator;
using REX.ContentGenerator.Converters;
using REX.Common;
using REX.Common.ADO;

namespace REX.ContentGenerator.Converters
{
    internal class REXFamilyRvtFamily<T>
    {
        public T RvtElement { get; set; }
        public REXFamilyType FamilyREX { get; set; }

        public REXFamilyRvtFamily(T RvtElement, REXFamilyType FamilyREX)
        {
            this.RvtElement = RvtElement;
            this.FamilyREX = FamilyREX;
        }
    }

    internal class RVTFamilyCompositeLevel<T> : CompositeLevel
    {
        public REXFamilyRvtFamily<T> FamilyRvtREX { get; set; }

        public RVTFamilyCompositeLevel(CompositeLevel in_parent, string in_level, string in_name, REXFamilyRvtFamily<T> in_fam) : base(in_parent, in_level, in_name)
        {
            this.FamilyRvtREX = in_fam;
        }


    }

    internal class RVTCustomFactory<T_REXFamilyType, T_REXDescription> : RVTFamilyFactory
        where T_REXFamilyType : new()
        where T_REXDescription : new()
    {
        #region Members
        protected CompositeLevel m_Families;
        private BuiltInCategory m_RevitCategory;
        
        protected CompositeLevel m_Templates;    //reference to last template used for each compositelevel 
        
        protected string m_CategoryName;        //represents the category for whick the factory is build (primarily represents the category name)
        #endregion

        public RVTCustomFactory(BuiltInCategory rvtCategory, string categoryName, RvtConversionSettings Settings)
            : base(Settings)
        {
            m_Families = new CompositeLevel(null, "", "");
            m_RevitCategory = rvtCategory;
            m_Templates = new CompositeLevel(null, "", "");
            m_CategoryName = categoryName;
        }

        public override Type[] GetRevitTypesForInit()
        {
            return new Type[] { typeof(FamilySymbol), typeof(Family) };
        }
        public override bool AddElement2FamList(Element el)
        {
            Family family = el as Family;
            if (family != null)
            {
                AddFamily2List(family);
                return true;
            }

            FamilySymbol symbol = el as FamilySymbol;
            if (symbol == null)
                return false;
            if (symbol.Category == null)
                return false;

            if (symbol.Category.Id.IntegerValue == (int) m_RevitCategory)
            {
                // Get the type of the family of the family member
                ECategoryType eCategoryType = this.GetCategory(symbol);
                REXFamilyType rexFamilyType = null;

                if (eCategoryType == ECategoryType.CUSTOM)
                {
                    rexFamilyType = this.GetFamily(symbol, eCategoryType, true);

                    if (rexFamilyType != null)
                    {
                        CompositeLevel family2 = m_Families.GetChildOfName(symbol.Family.Name);
                        if (family2 == null)
                            family2 = AddFamily2List(symbol.Family);
                        if (family2 != null)
                        {
                            RVTFamilyCompositeLevel<FamilySymbol> newF = new RVTFamilyCompositeLevel<FamilySymbol>(family2, "", symbol.Name, new REXFamilyRvtFamily<FamilySymbol>(symbol, rexFamilyType));
                            family2.AddChild(newF);
                            if (rexFamilyType != null)
                                AddFamily2ProjectDictionary(el, el, rexFamilyType);
                        }
                    }
                }
                return true;
            }

            return false;
        }
        /// <summary>
        /// Add new element that needs no conversion to used families list
        /// </summary>
        /// <param name="el"></param>
        /// <param name="ft"></param>
        /// <returns></returns>
        public override bool AddElement2FamList(Element el, REXFamilyType ft, bool addToDict)
        {
            FamilySymbol symbol = el as FamilySymbol;
            if (symbol != null)
            {
                CompositeLevel family = m_Families.GetChildOfName(symbol.Family.Name);
                if (family == null)
                {
                    family = new CompositeLevel(m_Families, "", symbol.Family.Name);
                    m_Families.AddChild(family);
                }

                RVTFamilyCompositeLevel<FamilySymbol> newF = new RVTFamilyCompositeLevel<FamilySymbol>(family, "", symbol.Name, new REXFamilyRvtFamily<FamilySymbol>(symbol, ft));
                family.AddChild(newF);
                if (addToDict)
                    AddFamily2ProjectDictionary(el, el, ft);
                return true;
            }
            return false;
        }

        protected override string GetFamilyName(Element obj)
        {
            FamilySymbol fs = obj as FamilySymbol;
            if (fs != null)
                return fs.Family.Name;

            return "";
        }

        /// <summary>
        /// Virtual method for creating a new family
        /// </summary>
        /// <returns>The new created description</returns>
        protected override REXFamilyType CreateNewREXFamily()
        {
            return new T_REXFamilyType() as REXFamilyType;
        }

        /// <summary>
        /// Get the category type for the factory
        /// </summary>
        /// <returns></returns>
        protected override ECategoryType GetCategory()
        {
            return ECategoryType.CUSTOM;
        }

        protected override EMaterial GetMaterial(Element re)
        {
            FamilySymbol fs = re as FamilySymbol;
            var eStructuralMaterialType = StructuralMaterialType.Steel;

            if (fs != null)
            {
                var par = fs.Family.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE);

                if (par != null)
                    eStructuralMaterialType = (StructuralMaterialType)par.AsInteger();
                else
                {
                    return EMaterial.UNKNOWN;
                }
            }

            return GeneralFunctions.GetMaterial(eStructuralMaterialType);
        }

        /// <summary>
        /// Retrieves a native internal description from a family type
        /// </summary>
        /// <param name="fs">The Family type from witch the description will be retrieved</param>
        /// <returns>The retrieved description</returns>
        protected override REXDescription GetCertifiedDescription(REXDBParams source, Element el)
        {
            object val = source.GetObject("signature");
            if (val != null && GeneralFunctions.GetDescType(Convert.ToInt32(val)) == ECategoryType.CUSTOM)
            {
                object identity = source.GetObject("custom");
                //make sure custom category name is the same
                if (identity == null || identity.ToString() != m_CategoryName)
                    return null;

                REXDescription des = new T_REXDescription() as REXDescription;

                foreach (DTableDataObject obj in source.ParamsCollection.DataList)
                {
                    des.SetValue(obj.column, obj.data);
                }

                return des;
            }
            return null;
        }

        /// <summary>
        /// Retrieves a setting unspecific description from a family type
        /// </summary>
        /// <param name="re">The element from wich we retrieve the description</param>
        /// <returns></returns>
        protected override REXDescription GetUnCertifiedDescription(Element el)
        {
            //we can not parse anything from custom object
            return null;
        }

        /// <summary>
        /// Creates a recalculated description starting form an already recalculated one
        /// </summary>
        /// <param name="description">The description to be recalculated</param>
        /// <param name="fromInterface">Recalculation direction</param>
        /// <returns>The recalulated description</returns>
        public override REXDescription Recalculate(REXDescription description, bool fromInterface, ECategoryType category, bool create_new)
        {
            return Recalculate(description, fromInterface, category, create_new, "");
        }

        public REXDescription Recalculate(REXDescription description, bool fromInterface, ECategoryType category, bool create_new, string root)
        {
            REXDescription objDescription;
            if (create_new)
                objDescription = (REXDescription)description.Clone();
            else
                objDescription = description;
            foreach (object p in objDescription)
            {
                PropertyInfo pi = p as PropertyInfo;
                string paramPath;
                if (!string.IsNullOrEmpty(root))
                    paramPath = root + "." + pi.Name;
                else
                    paramPath = pi.Name;
                REXDescription childDesc = pi.GetValue(objDescription, null) as REXDescription;
                if (childDesc != null)
                {
                    //get the object path from current level
                    string newRoot = root;
                    if (!string.IsNullOrEmpty(root))
                        newRoot += ".";
                    newRoot += pi.Name;
                    //get the recalculated child
                    REXDescription recalculated = Recalculate(childDesc, fromInterface, category, create_new, newRoot);

                    try
                    {
                        //assign the recalculated array to the parent
                        pi.SetValue(objDescription, recalculated, null);
                    }
                    catch { }
                }
                else
                {
                    FieldParams fp = _Settings.GetParamsForField(paramPath, m_CategoryName);
                    if (fp == null)
                        continue;
                    if (GeneralFunctions.GetDataType(fp.unitName) == EnumDataTypes.eDbl)
                    {
                        object objval = description.GetValue(pi.Name);
                        if (objval != null)
                        {
                            double val = (double)objval;

                            //in case of custom families, no converting from rex units is needed. we are reading a double type that have to be converted according to Revit architecture
                            if (fromInterface)
                                val = _Settings.GetBaseFromInterface(val, (double)fp.power, fp.unitName);
                            else
                                val = _Settings.GetInterfaceFromBase(val, (double)fp.power, fp.unitName);

                            pi.SetValue(objDescription, val, null);
                        }
                    }
                }
            }

            return objDescription;
        }
        #region CreateElement methods
        /// <summary>
        /// Creates a new element in the project based on a REXFamilyType description
        /// </summary>
        /// <param name="obj">The native Revit Family Type description</param>
        /// <returns>The newly created Element</returns>
        protected override Element CreateElementInProject(REXFamilyType obj, Element pattern)
        {
            REXFamilyType_Custom xObj = obj as REXFamilyType_Custom;
            if (xObj == null)
                return null;

            bool loaded = false;
            string typeName = obj.TypeName;
            if (obj.TypeName == "")
                typeName = GetTypeName(xObj);
            if (string.IsNullOrEmpty(typeName))
                return null;

            //setting the description
            REXDBParams dbDescription = obj.Description.GetDBParams(false, true);
            //setting the loaded identity
            REXDBParams loadedIdentity = obj.Description.GetDBParams(true, false);

            //get the list of identities to store in the description
            SetIdentityParams(obj.Description, loadedIdentity, "");
            FamilySymbol templ = CreateTemplateElementInProject(xObj, pattern, out loaded);
            if (templ != null)
            {
                obj.templateValid = true;
                typeName = GetUniqueTypeName(typeName, templ.Family);
                FamilySymbol newSymbol;
                //check if template was loaded from file at this moment
                if (loaded)
                {
                    newSymbol = templ;//we already have it
                    newSymbol.Name = typeName;
                }
                else
                    //create a duplicate type
                    newSymbol = (FamilySymbol)templ.Duplicate(typeName);

                //apply parameters
                ApplyParams2CertifyFamily(newSymbol, dbDescription);

                //apply identity parameters
                SetIdentityData(newSymbol, obj, loadedIdentity, true);

                //Apply material category
                SetMaterialCategory2Element(newSymbol, obj.Material);

                return newSymbol;
            }

            return null;
        }

        private void SetIdentityParams(REXDescription description, REXDBParams idParam, string root)
        {
            //now we're setting the identities
            foreach (object o in description)
            {
                PropertyInfo print = o as PropertyInfo;
                string paramPath;
                if (!string.IsNullOrEmpty(root))
                    paramPath = root + "." + print.Name;
                else
                    paramPath = print.Name;
                REXDescription childDesc = print.GetValue(description, null) as REXDescription;

                //Assume that we need all the given objects
                if (childDesc != null)
                {
                    //get the object path from current level
                    string fullpath = root;
                    if (!string.IsNullOrEmpty(root))
                        fullpath += ".";
                    fullpath += print.Name;
                    SetIdentityParams(childDesc, idParam, fullpath);
                }
                else if (o as PropertyInfo != null)
                {
                    FieldParams fp = _Settings.GetParamsForField(paramPath, m_CategoryName);
                    if (fp != null && fp.identity)
                        idParam.SetParam(paramPath, (o as PropertyInfo).GetValue(description, null));
                }
            }
        }
        #endregion

        public override bool ValidateElement(Element el)
        {
            FamilyInstance fi = el as FamilyInstance;
            if (el is FamilySymbol)
                return true;
            if (fi != null)
                return true;

            return false;
        }

        #region find element in project methods
        /// <summary>
        /// Find the element in project
        /// </summary>
        /// <param name="obj">The Family type to find</param>
        /// <returns>The element if found</returns>
        protected override Element FindElementInProject(REXFamilyType obj)
        {
            REXFamilyType_Custom fo = obj as REXFamilyType_Custom;
            foreach (CompositeLevel bfam in m_Families)
            {
                foreach (CompositeLevel bsym in bfam)
                {

                    RVTFamilyCompositeLevel<FamilySymbol> fs = bsym as RVTFamilyCompositeLevel<FamilySymbol>;
                    REXFamilyType_Custom cc = fs.FamilyRvtREX.FamilyREX as REXFamilyType_Custom;
                    //first check names
                    if (string.IsNullOrEmpty(obj.ClearedName) || cc.ClearedName == obj.ClearedName)
                        if (string.IsNullOrEmpty(obj.ClearedFamilyName) || cc.ClearedFamilyName == obj.ClearedFamilyName)
                        {
                            if (string.IsNullOrEmpty(fo.CustomParameters.DBName) || fo.CustomParameters.DBName == cc.CustomParameters.DBName)
                            {
                                if (fo.CustomParameters.IsOfSameIdentity(cc.CustomParameters, _Settings, m_CategoryName))
                                    return fs.FamilyRvtREX.RvtElement;
                            }
                        }
                }
            }

            return null;
        }

        protected override bool IfNameExist(string name)
        {
            foreach (CompositeLevel level in m_Families)
            {
                foreach (CompositeLevel childLevel in level)
                {
                    RVTFamilyCompositeLevel<FamilySymbol> rvtChildLevel = (RVTFamilyCompositeLevel<FamilySymbol>)childLevel;

                    if (rvtChildLevel.FamilyRvtREX.RvtElement.Name == name)
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Domeniu: Obtine lista de nume
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public override List<string> GetExistingNames(REXFamilyType obj, bool type)
        {
            List<string> lst = new List<string>();
            REXFamilyType_Custom mass = obj as REXFamilyType_Custom;
            //is model not support generate yet (masterfile)
            if (mass == null)
                return lst;

            Element symbol = FindTemplateInProject(mass);
            if (symbol != null)
            {
                foreach (CompositeLevel level in m_Families)
                {
                    if (type == true)
                    {
                        lst.Add(level.name); // type symbol
                    }
                    else
                    {
                        foreach (CompositeLevel childLevel in level)
                        {
                            RVTFamilyCompositeLevel<FamilySymbol> rvtChildLevel = (RVTFamilyCompositeLevel<FamilySymbol>)childLevel;
                            lst.Add(rvtChildLevel.FamilyRvtREX.RvtElement.Name);
                        }
                    }
                }
            }

            return lst;
        }

        #endregion

        /// <summary>
        /// Method for getting Description for Identity version used for descriptions of certified families
        /// </summary>
        /// <returns></returns>

        protected override REXDBParams GetIdentityData()
        {
            REXDBParams par = new REXDBParams();
            //adding identities
            par.SetParam("custom", m_CategoryName);

            return par;
        }
        /// <summary>
        /// Gets the custom family GUID
        /// </summary>
        /// <returns></returns>
        public override string GetSubCategory()
        {
            return m_CategoryName;
        }

        /// <summary>
        /// Creates a new element in the project based on a given REXFamilyType and TemplateType object
        /// </summary>
        /// <param name="familyType">The Family Type</param>
        /// <returns>A new FamilySymbol for the given description</returns>
        protected FamilySymbol CreateTemplateElementInProject(REXFamilyType_Custom familyType, Element pattern, out bool newLoaded)
        {
            Element resultSymbol = pattern;
            newLoaded = false;
            //finding template
            if (resultSymbol == null)
                resultSymbol = FindTemplateInProject(familyType);

            if (resultSymbol == null)
            {
                //template was created new
                newLoaded = true;
                return CreateElementInProjectFromFile(familyType);
            }
            else
                return resultSymbol as FamilySymbol;
        }

        #region some helper methods
        protected void SetMaterialCategory2Element(FamilySymbol familySymbol, EMaterial material)
        {
            if (familySymbol != null)
            {
                var par = familySymbol.Family.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE);
                if (par != null)
                {
                    var eNewMaterial = (int)GeneralFunctions.GetMaterial(material);
                    var iOldVal = par.AsInteger();
                    if (iOldVal != eNewMaterial)
                        par.Set(eNewMaterial);
                    else
                        return;
                }
            }
        }

        /// <summary>
        /// Method for creating a template element in project from given file
        /// </summary>
        /// <param name="rexFamilyType"></param>
        /// <returns></returns>
        private FamilySymbol CreateElementInProjectFromFile(REXFamilyType_Custom rexFamilyType)
        {
            string templatePath = this.GetTemplateFilePath(rexFamilyType);
            if (string.IsNullOrEmpty(templatePath))
                return null;

            FamilySymbol resultSymbol = null;
            string family = GetFamilyName(rexFamilyType);
            if (family == "")
                return null;

            //first check if there are families from imported library with the same name
            string pathFamily = GetFamilyNamePathBased(templatePath);
            if (m_Families.GetChildOfName(pathFamily) != null)
            {
                Guid g = Guid.NewGuid();
                string tmpFile = _Settings.getTempDir();
                tmpFile += "\\" + g.ToString() + "REX.rfa";
                File.Copy(templatePath, tmpFile, true);
                GeneralFunctions.ChangeFileReadOnlyAttribute(tmpFile, true);

                templatePath = tmpFile;
            }

            //load from file
            string type = this.GetTemplateTypeName(rexFamilyType);
            if (_Settings.RevitDocument.LoadFamilySymbol(templatePath, type, out resultSymbol))
                resultSymbol.Family.Name = family;

            return resultSymbol;
        }

        /// <summary>
        /// Virtual method for getting the family name for a specified family type
        /// </summary>
        /// <param name="family"></param>
        /// <returns></returns>
        protected virtual string GetFamilyName(REXFamilyType_Custom family)
        {
            return _Settings.GetCustomFamilyName(m_CategoryName, family.CustomParameters.GetTemplateIdentites(_Settings, m_CategoryName));
        }

        protected virtual string GetTranslatedCategoryName()
        {
            return _Settings.GetCustomCategoryName(m_CategoryName);
        }

        /// <summary>
        /// Virtual method for getting the template path for a specified family type
        /// </summary>
        protected virtual string GetTemplateFilePath(REXFamilyType_Custom family)
        {
            return _Settings.GetCustomTemplatePath(m_CategoryName, family.CustomParameters.GetTemplateIdentites(_Settings, m_CategoryName));
        }

        /// <summary>
        /// Virtual method for getting the template type name for a specified family type
        /// </summary>
        protected virtual string GetTemplateTypeName(REXFamilyType_Custom family)
        {
            return _Settings.GetCustomTemplateType(m_CategoryName, family.CustomParameters.GetTemplateIdentites(_Settings, m_CategoryName));
        }

        protected virtual string GetTypeName(REXFamilyType_Custom family)
        {
            return family.CustomParameters.GetTypeName();
        }

        protected string GetUniqueFamilyName(REXFamilyType_Custom family)
        {
            string famName = family.FamilyName;
            if (family.FamilyName == "")
            {
                string eCatName = this.GetTranslatedCategoryName();
                famName = this.GetFamilyName(family);
                if (famName != "")
                    famName += "-";
                famName += eCatName;
            }

            famName = VerifyName(famName);

            return famName;
        }

        protected string GetUniqueTypeName(string name, Family rvtFamily)
        {
            string tmpName = name;
            for (int i = 0; i < RvtConversionSettings.repeat; i++)
            {
                bool res = false;
                foreach (ElementId id in rvtFamily.GetFamilySymbolIds())
                {
                    FamilySymbol existingSymbol = rvtFamily.Document.GetElement(id) as FamilySymbol;
                    if (existingSymbol != null && existingSymbol.Name == tmpName)
                    {
                        res = true;
                        break;
                    }
                }

                if (!res)
                    return tmpName;
                tmpName += RvtConversionSettings.addChar;
            }

            return "";
        }

        protected string GetFamilyNamePathBased(string path)
        {
            string famName = System.IO.Path.GetFileName(path);
            int fileNameIndex = famName.LastIndexOf(".");
            if (fileNameIndex > 0)
                famName = famName.Substring(0, fileNameIndex);
            return famName;
        }

        /// <summary>
        /// Method for finding an element in project for a given description
        /// </summary>
        /// <param name="family">The Family type to find</param>
        /// <returns></returns>
        protected virtual Element FindTemplateInProject(REXFamilyType_Custom familyType)
        {
            foreach (CompositeLevel level in m_Families)
            {
                foreach (CompositeLevel childLevel in level)
                {
                    RVTFamilyCompositeLevel<FamilySymbol> rvtChildLevel = (RVTFamilyCompositeLevel<FamilySymbol>)childLevel;
                    //check item
                    if (!(rvtChildLevel.FamilyRvtREX.FamilyREX as REXFamilyType_Custom).CustomParameters.IsOfSameTemplate(familyType.CustomParameters, _Settings, m_CategoryName))
                        break;
                    return rvtChildLevel.FamilyRvtREX.RvtElement;
                }
            }

            return null;
        }
        #endregion

        #region Private methods
        private CompositeLevel AddFamily2List(Family family)
        {
            if (family.FamilyCategory == null)
                return null;

            if (family.FamilyCategory.Id.IntegerValue == (int)m_RevitCategory)
            {
                CompositeLevel l = m_Families.GetChildOfName(family.Name);
                if (l == null)
                {
                    l = new CompositeLevel(m_Families, "", family.Name);
                    m_Families.AddChild(l);
                    return l;
                }
            }
            return null;
        }
        #endregion
    }
}
