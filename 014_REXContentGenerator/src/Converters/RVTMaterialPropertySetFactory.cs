/*
 * Converts between Revit structural property-set elements and the material descriptions used by
 * the content generator, in both directions. Elements found in the project are sorted into a
 * two-level tree: a root with one bucket per material class, and each element as a leaf under its
 * bucket. Reading an element maps each field name of the description objects to a built-in
 * parameter through GetParameter, which picks the parameter by material class and structural
 * behavior. Writing goes the other way: it creates or finds a property set and pushes values into
 * the parameters the same mapping selects. Density is scaled on the way in and on the way out, so
 * the two directions invert each other.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using REX.ContentGenerator.Families;
using System.Reflection;
using System.Windows.Forms;
using System.IO;

namespace REX.ContentGenerator.Converters
{
    internal class RVTMaterialPropertySetFactory : RVTFamilyFactory
    {
        
        /// <summary>
        /// Root of the bucket tree. Leaves are RVTFamilyCompositeLevel&lt;PropertySetElement&gt;
        /// nodes under one of five material buckets; FindElementInProject and IfNameExist search
        /// only this tree, never the document.
        /// </summary>
        private CompositeLevel PropertySets;

        /// <summary>
        /// Sentinel that every GetParameter variant returns for a name it does not map. Callers
        /// compare against it to skip a field before reading or writing any parameter.
        /// </summary>
        private const BuiltInParameter InvalidParameter = (BuiltInParameter)(-1001705);
        private const BuiltInParameter MaterialClassParameter = (BuiltInParameter)(-1150464);
        private const BuiltInParameter BehaviorParameter = (BuiltInParameter)(-1140322);
        /// <summary>
        /// E, NU and the shear modulus each have isotropic, orthotropic and transverse variants,
        /// and the lookup methods choose among them by the behavior passed in.
        /// </summary>
        private const BuiltInParameter ElasticModulusIsotropic = (BuiltInParameter)(-1140401);
        private const BuiltInParameter ElasticModulusOrthotropic = (BuiltInParameter)(-1140300);
        private const BuiltInParameter ElasticModulusTransverse = (BuiltInParameter)(-1152301);
        private const BuiltInParameter PoissonIsotropic = (BuiltInParameter)(-1140412);
        private const BuiltInParameter PoissonOrthotropic = (BuiltInParameter)(-1140303);
        private const BuiltInParameter PoissonTransverse = (BuiltInParameter)(-1152303);
        private const BuiltInParameter ThermalExpansionIsotropic = (BuiltInParameter)(-1140415);
        private const BuiltInParameter ThermalExpansionOrthotropic = (BuiltInParameter)(-1140310);
        /// <summary>
        /// Returned for the THERM field whatever the behavior, unlike the LX variants above.
        /// </summary>
        private const BuiltInParameter ThermalExpansionParameter = (BuiltInParameter)(-1152314);
        /// <summary>
        /// The only parameter whose value is rescaled: writes multiply by 0.3048 and divide by
        /// 9.80665, and reads do the reverse.
        /// </summary>
        private const BuiltInParameter DensityParameter = (BuiltInParameter)(-1152313);
        private const BuiltInParameter YieldStressParameter = (BuiltInParameter)(-1140318);
        private const BuiltInParameter CohesionParameter = (BuiltInParameter)(-1140320);
        private const BuiltInParameter MaxStressParameter = (BuiltInParameter)(-1140319);
        private const BuiltInParameter ShearModulusOrthotropic = (BuiltInParameter)(-1140306);
        private const BuiltInParameter ShearModulusIsotropic = (BuiltInParameter)(-1140413);
        private const BuiltInParameter ShearModulusTransverse = (BuiltInParameter)(-1152305);
        private const BuiltInParameter CompressiveStrengthParameter = (BuiltInParameter)(-1140314);
        private const BuiltInParameter WoodAxialCompressionParameter = (BuiltInParameter)(-1140407);
        private const BuiltInParameter WoodBendingParameter = (BuiltInParameter)(-1140414);
        private const BuiltInParameter WoodAxialTensionParameter = (BuiltInParameter)(-1140408);
        private const BuiltInParameter WoodTransverseTensionParameter = (BuiltInParameter)(-1140410);
        private const BuiltInParameter WoodShearParameter = (BuiltInParameter)(-1140409);


        /// <summary>
        /// Builds the same root and five buckets as InitList, so the tree exists before InitList is
        /// ever called.
        /// </summary>
        public RVTMaterialPropertySetFactory(RvtConversionSettings Settings):base(Settings)
        {
            PropertySets = new CompositeLevel(null, "Materials", "Materials"); //top 
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Concrete"));
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Steel"));
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Wood"));
              PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Unknown"));
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "User"));
        }
        /// <summary>
        /// Chains to the settings constructor with null. Methods that use _Settings then depend on
        /// settings being supplied some other way.
        /// </summary>
        public RVTMaterialPropertySetFactory():this(null)
        {
        }
        /// <summary>
        /// Throws away every leaf added so far and rebuilds the five empty buckets before
        /// base.InitList runs.
        /// </summary>
        public override void InitList()
        {
            PropertySets = new CompositeLevel(null, "Materials", "Materials"); //top 
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Concrete"));
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Steel"));
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Wood"));
              PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "Unknown"));
            PropertySets.AddChild(new CompositeLevel(PropertySets, "Material", "User"));
            base.InitList(); 
        }
        public override Type[] GetRevitTypesForInit()
        {
            return new Type[]{typeof(PropertySetElement)}; 
        }
        /// <summary>
        /// Both arguments are ignored; names come from the whole bucket tree.
        /// </summary>
        public override List<string> GetExistingNames(REXFamilyType obj, bool type)
        {
            return GetExistingNames<PropertySetElement>(PropertySets);
        }
        protected override ECategoryType GetCategory()
        {
            return ECategoryType.MATERIAL;
        }
        /// <summary>
        /// Accepts any PropertySetElement, whatever its asset class.
        /// </summary>
        public override bool ValidateElement(Element el)
        {
            if ((el is PropertySetElement))
            {
                return true;
            }
            return false; 
        }
        protected override REXFamilyType CreateNewREXFamily()
        {
            return new REXFamilyType_Material();
        } 
        /// <summary>
        /// Converts every characteristic that has field parameters for MATERIAL. It converts from
        /// interface units to base units when fromInterface is true, otherwise from base to
        /// interface. Values are read from the source description and written into the result. With
        /// create_new false the result is the source itself, so the conversion happens in place.
        /// Characteristics with no field parameters are copied over by the copy constructor when
        /// create_new is true, and left untouched when it is false.
        /// </summary>
        public override REXDescription Recalculate(REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new)
        {
            REXMaterialDBDescription obj = DBdesc as REXMaterialDBDescription; 
            REXMaterialDBDescription DBParamsn;
            if (create_new)
            {
                DBParamsn = new REXMaterialDBDescription(obj);
            }
            else
            {
                DBParamsn = DBdesc as REXMaterialDBDescription;
            }
            if (DBParamsn != null)
            {
                if (fromInterface)
                {
                    foreach (PropertyInfo pi in DBParamsn.Characteristics)
                    {                       
                        FieldParams fp = _Settings.GetParamsForField(pi.Name, ECategoryType.MATERIAL);
                        if (fp != null)
                        {
                            // The cast requires every converted characteristic to hold a double;
                            // any other boxed type throws here.
                            double value = (double)obj.Characteristics.GetValue(pi.Name);

                            value = _Settings.GetBaseFromInterface(value, fp.power, fp.unitName);
                            pi.SetValue(DBParamsn.Characteristics, value, null);
                        }
                    }
                }
                else
                {
                    foreach (PropertyInfo pi in DBParamsn.Characteristics)
                    {                        
                        FieldParams fp = _Settings.GetParamsForField(pi.Name, ECategoryType.MATERIAL);
                        if (fp != null)
                        {
                            double value = (double)obj.Characteristics.GetValue(pi.Name);

                            value = _Settings.GetInterfaceFromBase(value, fp.power, fp.unitName);
                            pi.SetValue(DBParamsn.Characteristics, value, null);
                        }
                    }
                }                
            }
            return DBParamsn;
        }
        /// <summary>
        /// Reads the class parameter as an integer, casts it to StructuralAssetClass and maps it
        /// through GeneralFunctions. An element without that parameter is treated as UNKNOWN, which
        /// makes both Get*Properties methods return defaults.
        /// </summary>
        protected override EMaterial GetMaterial(Element re)
        {
            Autodesk.Revit.DB.Parameter p = re.get_Parameter(MaterialClassParameter);
            if (p != null)
            {
                return GeneralFunctions.GetMaterial((StructuralAssetClass)p.AsInteger());
            }
            return EMaterial.UNKNOWN;
        }
        /// <summary>
        /// Applies only when the identity data carries a "signature" entry; otherwise null is
        /// returned.
        /// </summary>
        protected override REXDescription GetCertifiedDescription(REXDBParams source, Element el)
        {
            if (source.GetObject("signature") != null)
            {
                object dBName = source.GetObject("db");
                REXMaterialDBDescription description = new REXMaterialDBDescription();
                if (dBName != null && dBName.ToString() != "")
                {
                    // An empty or missing db entry leaves DBName at its default.
                    description.DBName = dBName.ToString();
                }
                // Properties are first read from the element, then overwritten column by column
                // from the stored data rows, so stored values win over what the element currently
                // holds.
                REXMaterialProperties MatProp = GetMaterialProperties(el);
                description.Description = MatProp;
                foreach (REX.Common.ADO.DTableDataObject dto in source.ParamsCollection.DataList)
                {
                    description.Description.SetValue(dto.column, dto.data);
                }
                REXMaterialCharacteristics MatChar = GetMaterialParams(el);
                description.Characteristics = MatChar;

                return description;
            }
            return null;
        }
        /// <summary>
        /// The name lookup uses only the text after the last space in the element name. For example
        /// "Alpha Beta Gamma" is looked up as "Gamma". The out value from the alias lookup becomes
        /// DBName.
        /// </summary>
        protected override REXDescription GetUnCertifiedDescription(Element el)
        {
            REXMaterialDBDescription description = new REXMaterialDBDescription();
            REXMaterialCharacteristics MatChar = GetMaterialParams(el);
            description.Characteristics = MatChar;

            REXMaterialProperties MatProp = GetMaterialProperties(el);
            description.Description = MatProp;
            string name = GetDBName(el.Name);
            string sigThis;
            description.Description.NAME = _Settings.GetTypeForAlias(name, ECategoryType.MATERIAL, out sigThis);
            description.DBName = sigThis;
            return description;
        }
        /// <summary>
        /// Files the element under the bucket of its material class. Anything GetFamily reports as
        /// uncertified goes under the UNKNOWN bucket, whatever its real class.
        /// </summary>
        public override bool AddElement2FamList(Element el)
        {
            PropertySetElement obj = el as PropertySetElement;
            if (obj == null)
            {
                return false;
            }
            EMaterial proptype = GetMaterial(obj);
            REXFamilyType rft = GetFamily(obj, ECategoryType.MATERIAL, true);
            if (rft.Certified == false)
            {
                proptype = EMaterial.UNKNOWN;
            }
            CompositeLevel cl1 = GetMaterialTypeCompLevel(proptype);
            REXFamilyRvtFamily<PropertySetElement> rft1 = new REXFamilyRvtFamily<PropertySetElement>(obj, rft);

            // A non-material family type still returns true but adds no leaf and no dictionary
            // entry.
            REXFamilyType_Material obj1 = rft as REXFamilyType_Material;
            if (obj1 !=null)
            {
                RVTFamilyCompositeLevel<PropertySetElement> cl2 = new RVTFamilyCompositeLevel<PropertySetElement>(cl1, "Material", obj.Name, rft1);
                cl1.AddChild(cl2);
                AddFamily2ProjectDictionary(el, el, obj1);
            }
            return true;
        }
        /// <summary>
        /// Unlike the single-argument overload, this one labels the leaf with the description NAME
        /// rather than the element name. It also buckets by the family type's Material without
        /// checking certification.
        /// </summary>
        public override bool AddElement2FamList(Element el, REXFamilyType ft, bool addToDict)
        {
            PropertySetElement obj = el as PropertySetElement;
            REXFamilyType_Material matft = ft as REXFamilyType_Material;
            if ((obj != null) && (matft!=null))
            {
                CompositeLevel cl1 = GetMaterialTypeCompLevel(matft.Material);
                REXFamilyRvtFamily<PropertySetElement> rft1 = new REXFamilyRvtFamily<PropertySetElement>(obj, ft);
                RVTFamilyCompositeLevel<PropertySetElement> cl2 = new RVTFamilyCompositeLevel<PropertySetElement>(cl1, "Material", matft.Parameters.Description.NAME, rft1);
                cl1.AddChild(cl2);
                if (addToDict)
                {
                    AddFamily2ProjectDictionary(el, el, matft);
                }
                return true;
            }
            return false; 
        }
        /// <summary>
        /// Searches only the bucket for obj.Material and returns the first leaf that passes every
        /// check in turn. An empty TypeName skips the cleared-name check. After that the
        /// description NAME must match, then the material, then the language unless the language is
        /// ignored. When nothing matches, null is returned.
        /// </summary>
        protected override Element FindElementInProject(REXFamilyType obj)
        {
            REXMaterialDBDescription newdesc = obj.Description as REXMaterialDBDescription;
            if (newdesc != null)
            {
                CompositeLevel cl1 = GetMaterialTypeCompLevel(obj.Material);
                if (cl1 != null)
                {

                    foreach (CompositeLevel cl2 in cl1)
                    {
                        RVTFamilyCompositeLevel<PropertySetElement> pse = cl2 as RVTFamilyCompositeLevel<PropertySetElement>;
                        if (pse != null)
                        {
                            REXMaterialDBDescription oldDesc = pse.FamilyRvtREX.FamilyREX.Description as REXMaterialDBDescription; 

                            if (obj.TypeName == "" || pse.FamilyRvtREX.FamilyREX.ClearedName == obj.ClearedName)
                            {
                                if (newdesc.NAME == oldDesc.NAME    )
                                {
                                    if (obj.Material == pse.FamilyRvtREX.FamilyREX.Material)
                                    {
                                        if (_Settings.IgnoreFamilyNameLanguage || obj.lang == pse.FamilyRvtREX.FamilyREX.lang)
                                        {
                                            PropertySetElement pse1 = pse.FamilyRvtREX.RvtElement;
                                            // In update mode, characteristics are pushed into the
                                            // matched element only once per family: the updated
                                            // flag blocks later matches from writing again. A
                                            // match is returned even when no update happens.
                                            if (_Settings.Update)
                                            {
                                                if (pse.FamilyRvtREX.FamilyREX.updated == false)
                                                {
                                                    ApplyCharacteristic2PropertySet(newdesc.Characteristics, pse1, obj.Material);
                                                     pse.FamilyRvtREX.FamilyREX.updated = true;
                                                     pse.FamilyRvtREX.FamilyREX.Description = newdesc;
                                                }
                                            }
                                            return pse1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Falls back to the description NAME when TypeName is empty. The new asset is always
        /// created as isotropic. Characteristics are applied before properties, so a field mapped
        /// by both ends with the property value. The name is assigned again at the end, after the
        /// identity data has been written.
        /// </summary>
        protected override Element CreateElementInProject(REXFamilyType obj, Element pattern)
        {
            REXMaterialDBDescription desc = obj.Description as REXMaterialDBDescription;
            REXMaterialCharacteristics cha = desc.Characteristics;
            REXMaterialProperties des = desc.Description;
            string name = obj.TypeName;
            if (name == "")
            {
                name = desc.NAME; 
            }
            PropertySetElement el = null;
            string loname = VerifyName(name);
            el = CreateNewPropertySet(GeneralFunctions.GetMaterialAsset(obj.Material), loname);
            ApplyCharacteristic2PropertySet(cha, el, obj.Material);
            ApplyProperties2PropertySet(des, el, obj.Material);
            REXDBParams param = desc.GetDBParams(true, false);
           
            SetIdentityDataToEntity(el, obj, param, true);
            if (el != null)
            {
                obj.updated = true; 
            }
            el.Name = loname;
            return el;
        }
        protected override string GetFamilyName(Element obj)
        {
            return "";
        }
        /// <summary>
        /// Checks only the two levels of the local tree, comparing the current Revit element names
        /// exactly, case included.
        /// </summary>
        protected override bool IfNameExist(string Name)
        {
            foreach (CompositeLevel cl in PropertySets)
            {
                foreach (CompositeLevel cl2 in cl)
                {
                    RVTFamilyCompositeLevel<PropertySetElement> cl3 = cl2 as RVTFamilyCompositeLevel<PropertySetElement>;
                    if ((cl3 !=null) && (cl3.FamilyRvtREX.RvtElement.Name == Name))
                    {
                        return true; 
                    }
                }
            }

            return false; 
        }
        /// <summary>
        /// Clears the tree after the base close. Bucket lookups find nothing until InitList
        /// rebuilds it.
        /// </summary>
        public override bool OnClose()
        {
            base.OnClose();

            PropertySets.Clear(); 
            
            return true;
        }
        /// <summary>
        /// Returns the trimmed last word when the last space lies strictly inside the string. For
        /// example "Steel Grade X" gives "X". A name with no space, or whose last space is its
        /// first or last character such as "abc ", comes back unchanged.
        /// </summary>
        private string GetDBName(string name)
        {
            int stPos = name.LastIndexOf(" ");
            if ((stPos > 0) && (stPos < name.Length-1))
            {
                return name.Substring(stPos).Trim(); 
            }
                return  name; 
        }
         /// <summary>
         /// The isotropic mapping decides whether a field is handled at all; a field unmapped for
         /// isotropic is skipped even if another behavior maps it. The parameter itself is then
         /// looked up under isotropic, then orthotropic, then transverse isotropic, and the first
         /// one present on the element is set.
         /// </summary>
         public void ApplyProperties2PropertySet(REXMaterialProperties matProp, Element mat, EMaterial matType)
        {
            EMaterial authType = matType; 
            foreach (PropertyInfo pi in matProp)
            {
                BuiltInParameter bip = GetParameter(authType, pi.Name, Autodesk.Revit.DB.StructuralBehavior.Isotropic);
                if (bip != InvalidParameter)
                {
                    object v = pi.GetValue(matProp, null);
                    double d = 0.0;
                    int iv = 0;
                    string s = string.Empty;
                    Autodesk.Revit.DB.Parameter par = mat.get_Parameter(bip);
                    if (par == null)
                    {
                        bip = GetParameter(authType, pi.Name, StructuralBehavior.Orthotropic);
                        par = mat.get_Parameter(bip);
                        if (par == null)
                        {
                            bip = GetParameter(authType, pi.Name, StructuralBehavior.TransverseIsotropic);
                            par = mat.get_Parameter(bip);
                        }
                    }
                    if (par != null)
                    {
                        // The value is converted to the parameter's storage type. Other storage
                        // types, such as ElementId, are left unchanged.
                        switch (par.StorageType)
                        {
                            case Autodesk.Revit.DB.StorageType.Double:
                                d = Convert.ToDouble(v);
                                par.Set(d);
                                break;
                            case Autodesk.Revit.DB.StorageType.Integer:
                                iv = Convert.ToInt32(v);
                                par.Set(iv);
                                break;
                            case Autodesk.Revit.DB.StorageType.String:
                                s = Convert.ToString(v);
                                par.Set(s);
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same mapping and the same order of fallbacks as ApplyProperties2PropertySet,
        /// but every value must be a double and is set directly.
        /// </summary>
        public void ApplyCharacteristic2PropertySet(REXMaterialCharacteristics MatChar, Element mat, EMaterial matType)
        {
            EMaterial authType = matType; 
            foreach (PropertyInfo pi in MatChar)
            {
                BuiltInParameter bip = GetParameter(authType, pi.Name, Autodesk.Revit.DB.StructuralBehavior.Isotropic);
                if (bip != InvalidParameter)
                {
                    double v = (double)pi.GetValue(MatChar, null);
                    // Density maps to the same parameter for every behavior, so rescaling once
                    // here covers all three fallbacks. For example, 9.80665 is written as 0.3048.
                    if (bip == DensityParameter)
                    {
                        v = (0.3048d* v) / 9.80665d;  
                    }
                    Autodesk.Revit.DB.Parameter par = mat.get_Parameter(bip);
                    if (par != null)
                    {
                        par.Set(v);
                    }
                    else
                    {
                        bip = GetParameter(authType, pi.Name, Autodesk.Revit.DB.StructuralBehavior.Orthotropic);
                        par = mat.get_Parameter(bip);
                        if (par != null)
                        {
                            par.Set(v);
                        }
                        else
                        {
                            bip = GetParameter(authType, pi.Name, Autodesk.Revit.DB.StructuralBehavior.TransverseIsotropic);
                            par = mat.get_Parameter(bip);
                            if (par != null)
                            {
                                par.Set(v);
                            }
                        }
                    }
                }
            }
        }
         /// <summary>
         /// The asset is created as isotropic. The class and behavior parameters are then also
         /// written on the element when it exposes them, so later reads through GetMaterial and the
         /// behavior parameter see the same values.
         /// </summary>
         public PropertySetElement CreateNewPropertySet(StructuralAssetClass mat, string name)
        {
            StructuralAsset kirchoff = new StructuralAsset(name, mat);
                kirchoff.Behavior = Autodesk.Revit.DB.StructuralBehavior.Isotropic;
            PropertySetElement pse = PropertySetElement.Create(_Settings.RevitDocument, kirchoff);
            Autodesk.Revit.DB.Parameter p = pse.get_Parameter(MaterialClassParameter);
            if (p != null)
            {
                p.Set(Convert.ToInt32(mat));
            }
            p = pse.get_Parameter(BehaviorParameter);
            if (p != null)
            {
                p.Set(Convert.ToInt32(Autodesk.Revit.DB.StructuralBehavior.Isotropic));
            }
            return pse;
        }
        /// <summary>
        /// The bucket is found by the display name the settings give for the material. The child
        /// names are fixed by InitList, so the settings must return one of those names for a lookup
        /// to succeed.
        /// </summary>
        public CompositeLevel GetMaterialTypeCompLevel(EMaterial mat)
        {
            string matNameInpr = _Settings.GetMaterialName(mat);
            return PropertySets.GetChildOfName(matNameInpr); 
        }

        /// <summary>
        /// Only CONCRETE, STEEL, GENERIC and WOOD have mappings. Any other material, UNKNOWN
        /// included, makes every field unmapped.
        /// </summary>
        public BuiltInParameter GetParameter(EMaterial mat, string ParamName,Autodesk.Revit.DB.StructuralBehavior behavior)
        {
            switch (mat)
            {
                case EMaterial.CONCRETE:
                    return GetConcreteParameter(ParamName, behavior);                   
                case EMaterial.STEEL:
                    return GetSteelParameter(ParamName, behavior);                   
                case EMaterial.GENERIC:
                    return GetGenericParameter(ParamName, behavior);                   
                case EMaterial.WOOD:
                    return GetWoodParameter(ParamName, behavior);                   
                default: 
                    break;
            }

            return InvalidParameter; 

        }
        /// <summary>
        /// Steel maps RE to yield stress and adds CS and RT. For E and NU, any behavior other than
        /// isotropic or orthotropic falls to the transverse variant.
        /// </summary>
        public BuiltInParameter GetSteelParameter(string ParamName,
            Autodesk.Revit.DB.StructuralBehavior behavior)
        {
            if (ParamName == "E")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ElasticModulusIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ElasticModulusOrthotropic; 
                    }
                    else
                    {
                        return ElasticModulusTransverse;
                    }
   
                }
            }
            if (ParamName == "NU")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return PoissonIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return PoissonOrthotropic;
                    }
                    else
                    {
                        return PoissonTransverse;
                    }
                }
            }
            // LX has no transverse return, so under transverse isotropic behavior the checks run
            // on and end at InvalidParameter.
            if (ParamName == "LX")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ThermalExpansionIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ThermalExpansionOrthotropic  ;
                    }
                }
            }
            if (ParamName == "RO")
            {
                return DensityParameter;
            }
            if (ParamName == "RE")
            {
                return YieldStressParameter;
            }
            if (ParamName == "CS")
            {
                return CohesionParameter;
            }
            if (ParamName == "RT")
            {
                return MaxStressParameter;       
            }
            // The check order here is orthotropic, then isotropic, with the transverse variant as
            // the fallback.
            if (ParamName == "KIRCHOFF")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                {
                    return ShearModulusOrthotropic ;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ShearModulusIsotropic;
                }
                else
                {
                    return ShearModulusTransverse;
                }
            }
            }
            if (ParamName == "THERM")
            {
                return ThermalExpansionParameter; 
            }
            return InvalidParameter; 
           
        }
        /// <summary>
        /// Same as the steel mapping except that RT is not mapped.
        /// </summary>
        public BuiltInParameter GetGenericParameter(string ParamName, 
            Autodesk.Revit.DB.StructuralBehavior behavior)
        {
            if (ParamName == "E")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ElasticModulusIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ElasticModulusOrthotropic;
                    }
                    else
                    {
                        return ElasticModulusTransverse;
                    }

                }
            }
            if (ParamName == "NU")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return PoissonIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return PoissonOrthotropic;
                    }
                    else
                    {
                        return PoissonTransverse;
                    }
                }
            }
            if (ParamName == "LX")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ThermalExpansionIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ThermalExpansionOrthotropic;
                    }
                }
            }
            if (ParamName == "RO")
            {
                return DensityParameter;
            }
            if (ParamName == "RE")
            {
                return YieldStressParameter;
            }
            if (ParamName == "CS")
            {
                return CohesionParameter;
            }
            if (ParamName == "KIRCHOFF")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                {
                    return ShearModulusOrthotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                    {
                        return ShearModulusIsotropic;
                    }
                    else
                    {
                        return ShearModulusTransverse;
                    }
                }
            }
            if (ParamName == "THERM")
            {
                return ThermalExpansionParameter;
            }

            return InvalidParameter;
            
        }
        /// <summary>
        /// Concrete maps RE to compressive strength instead of yield stress and has no CS or RT
        /// mapping.
        /// </summary>
        public BuiltInParameter GetConcreteParameter(string ParamName, Autodesk.Revit.DB.StructuralBehavior behavior)
        {
            if (ParamName == "E")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ElasticModulusIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ElasticModulusOrthotropic;
                    }
                    else
                    {
                        return ElasticModulusTransverse;
                    }

                }
            }
            if (ParamName == "NU")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return PoissonIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return PoissonOrthotropic;
                    }
                    else
                    {
                        return PoissonTransverse;
                    }
                }
            }
            if (ParamName == "LX")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ThermalExpansionIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ThermalExpansionOrthotropic;
                    }
                }
            }
            if (ParamName == "RO")
            {
                return DensityParameter;
            }
            if (ParamName == "RE")
            {
                return CompressiveStrengthParameter;
            }
            if (ParamName == "KIRCHOFF")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                {
                    return ShearModulusOrthotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                    {
                        return ShearModulusIsotropic;
                    }
                    else
                    {
                        return ShearModulusTransverse;
                    }
                }
            }
            if (ParamName == "THERM")
            {
                return ThermalExpansionParameter;
            }

                    return InvalidParameter; 
        }


        /// <summary>
        /// Wood adds the strength fields named RE_*. It uses GMEAN rather than KIRCHOFF for shear
        /// modulus, so a KIRCHOFF field is unmapped for wood.
        /// </summary>
        public BuiltInParameter GetWoodParameter(string ParamName, Autodesk.Revit.DB.StructuralBehavior behavior)
        {
                     if (ParamName == "E")           
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ElasticModulusIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ElasticModulusOrthotropic;
                    }
                    else
                    {
                        return ElasticModulusTransverse;
                    }

                }
            }
            if (ParamName == "NU")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return PoissonIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return PoissonOrthotropic;
                    }
                    else
                    {
                        return PoissonTransverse;
                    }
                }
            }
            if (ParamName == "LX")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                {
                    return ThermalExpansionIsotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                    {
                        return ThermalExpansionOrthotropic;
                    }
                }
            }
            if (ParamName == "RO")
            {
                return DensityParameter;
            }
     
            
            if (ParamName == "RE")
            {
                return YieldStressParameter;
            }
            if (ParamName == "RE_AXCOMP")
            {
                return WoodAxialCompressionParameter;  
            }
            if (ParamName == "CS")
            {
                return CohesionParameter;
            }
            if (ParamName == "RT")
            {
                return MaxStressParameter;
            }
            if (ParamName == "RE_BENDING")
            {
                return WoodBendingParameter;
            }
            if (ParamName == "RE_AXTENS")
            {
                return WoodAxialTensionParameter;
            }
            if (ParamName == "RE_TRTENS")
            {
                return WoodTransverseTensionParameter;
            }
            // RE_TRCOMPR is listed on purpose but maps to nothing, so callers skip it.
            if (ParamName == "RE_TRCOMPR")
            {
                return InvalidParameter;
            }
            if (ParamName == "RE_SHEAR")
            {
                return WoodShearParameter;
            }
            if (ParamName == "GMEAN")
            {
                if (behavior == Autodesk.Revit.DB.StructuralBehavior.Orthotropic)
                {
                    return ShearModulusOrthotropic;
                }
                else
                {
                    if (behavior == Autodesk.Revit.DB.StructuralBehavior.Isotropic)
                    {
                        return ShearModulusIsotropic;
                    }
                    else
                    {
                        return ShearModulusTransverse;
                    }
                }
            }

            return InvalidParameter; 
        }
        /// <summary>
        /// The behavior comes from the element, defaulting to isotropic when the parameter is
        /// absent. Each field is read with that behavior only, with no fallback to other variants,
        /// and no density scaling is applied here.
        /// </summary>
        public REXMaterialProperties GetMaterialProperties(Element el)
        {
            EMaterial mat = GetMaterial(el);
            REXMaterialProperties mp = new REXMaterialProperties();
            if (mat == EMaterial.UNKNOWN)
            {
                return mp;
            }
            Autodesk.Revit.DB.Parameter behP = el.get_Parameter(BehaviorParameter); 
            Autodesk.Revit.DB.StructuralBehavior a = Autodesk.Revit.DB.StructuralBehavior.Isotropic;
            if (behP != null)
            {
                a = (Autodesk.Revit.DB.StructuralBehavior)behP.AsInteger();
            }

            foreach (object o in mp)
            {
                PropertyInfo pi = o as PropertyInfo;
                BuiltInParameter bip = GetParameter(mat, pi.Name, a);
                if (bip != InvalidParameter)
                {
                    Autodesk.Revit.DB.Parameter par = el.get_Parameter(bip);
                    if (par != null)
                    {
                        switch (par.StorageType)
                        {
                            case Autodesk.Revit.DB.StorageType.Double:
                                pi.SetValue(mp, par.AsDouble(), null);
                                break;
                            case Autodesk.Revit.DB.StorageType.Integer:
                                pi.SetValue(mp, par.AsInteger(), null);
                                break;
                            case Autodesk.Revit.DB.StorageType.String:
                                pi.SetValue(mp, par.AsString(), null);
                                break;
                        }
                    }
                }
            }

            return mp; 
        }

        /// <summary>
        /// Each field tries the element's own behavior first, then isotropic, orthotropic and
        /// transverse isotropic, stopping at the first attempt that returns true. For example, an
        /// orthotropic element reading E stops at the orthotropic modulus. If none of the
        /// parameters is present, the field keeps its default.
        /// </summary>
        public REXMaterialCharacteristics GetMaterialParams(Element el)
        {
            EMaterial mat = GetMaterial(el);
            REXMaterialCharacteristics mc = new REXMaterialCharacteristics(); 
            if (mat == EMaterial.UNKNOWN)
            {
                return mc; 
            }
            Autodesk.Revit.DB.Parameter behP = el.get_Parameter(BehaviorParameter);
            Autodesk.Revit.DB.StructuralBehavior a = Autodesk.Revit.DB.StructuralBehavior.Isotropic ;
            if (behP != null)
            {
                a = (Autodesk.Revit.DB.StructuralBehavior)behP.AsInteger();
            }

            foreach (object o in mc)
            {
                PropertyInfo pi = o as PropertyInfo;
                if (!GetMaterialParams(el, mat, mc, a, pi))
                {
                    if (!GetMaterialParams(el, mat, mc,Autodesk.Revit.DB.StructuralBehavior.Isotropic , pi))
                    {
                        if (!GetMaterialParams(el, mat, mc, Autodesk.Revit.DB.StructuralBehavior.Orthotropic, pi))
                        {
                            GetMaterialParams(el, mat, mc, Autodesk.Revit.DB.StructuralBehavior.TransverseIsotropic, pi);

                        }

                    }

                }
            }

            return mc; 
        }

        /// <summary>
        /// Returns false only when a mapped parameter is missing from the element. An unmapped
        /// field returns true, so the caller does not try the remaining behaviors for it.
        /// </summary>
        private bool GetMaterialParams(Element el, EMaterial mat, REXMaterialCharacteristics mc, Autodesk.Revit.DB.StructuralBehavior behavior, PropertyInfo pi)
        {
            BuiltInParameter bip = GetParameter(mat, pi.Name, behavior);
            if (bip != InvalidParameter)
            {
                Autodesk.Revit.DB.Parameter par = el.get_Parameter(bip);
                if (par != null)
                {
                    StorageType st = par.StorageType;
                    switch (st)
                    {
                        case StorageType.Double:
                            double d = par.AsDouble();
                            if (bip == DensityParameter)
                            {
                                // The inverse of the scaling in ApplyCharacteristic2PropertySet,
                                // so a stored value of 0.3048 reads back as 9.80665.
                                d = 9.80665d * d / 0.3048d;
                            }
                            pi.SetValue(mc, d, null);
                            break;
                        case StorageType.Integer:
                            pi.SetValue(mc, par.AsInteger(), null);
                            break;
                        case StorageType.String:
                            pi.SetValue(mc, par.AsString(), null);
                            break;
                    }
                    return true;
                }
                else
                    return false;
            }
            return true;
        }
    }
}
