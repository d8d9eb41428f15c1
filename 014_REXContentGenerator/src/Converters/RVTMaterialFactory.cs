/*
 * Builds and tracks Revit structural materials for content generation. A two-level tree groups the
 * project's materials into Concrete, Steel, Wood, Unknown and User branches, and each Material is
 * stored there with its family type. Element descriptions are read from the material's structural
 * property set when it has one, or else from the material itself, through the shared property set
 * factory. Lookups and name checks search this tree, so it must be filled through InitList and
 * AddElement2FamList before FindElementInProject, IfNameExist or GetMaterialTemplate can find
 * anything. New materials take their appearance from a matching entry in the Unknown branch and
 * get a structural property set assigned.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System.Reflection;

using REX.ContentGenerator.Families;
using REX.Common.Revit.Geometry;
using REX.Common.ADO;

namespace REX.ContentGenerator.Converters
{
    class RVTMaterialFactory : RVTFamilyFactory
    {
        /// <summary>
        /// Root of the material tree: five fixed group nodes, each holding one
        /// RVTFamilyCompositeLevel node per registered Material.
        /// </summary>
        CompositeLevel Materials;
        /// <summary>
        /// Shared factory that reads characteristics and properties from materials or property
        /// sets, and supplies the property set element for new materials.
        /// </summary>
        private RVTMaterialPropertySetFactory PropertySetFactory;

        /// <summary>
        /// The group names built here must match what _Settings.GetMaterialName returns, because
        /// GetMaterialTypeCompLevel finds groups by that name.
        /// </summary>
        public RVTMaterialFactory(RvtConversionSettings Settings, RVTMaterialPropertySetFactory propertySetFactory) : base(Settings)
        {
            Materials = new CompositeLevel(null, "Materials", "Materials");
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Concrete"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Steel"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Wood"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Unknown"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "User"));
            this.PropertySetFactory = propertySetFactory;
        }

        /// <summary>
        /// Passes null settings and a null property set factory, so description and creation
        /// methods that use them need a factory built with real values.
        /// </summary>
        public RVTMaterialFactory() : this(null, null) { }

        /// <summary>
        /// Discards every registered material by rebuilding the same five empty groups as the
        /// constructor, then lets the base class reinitialize.
        /// </summary>
        public override void InitList()
        {
            Materials = new CompositeLevel(null, "Materials", "Materials");
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Concrete"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Steel"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Wood"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "Unknown"));
            Materials.AddChild(new CompositeLevel(Materials, "Material", "User"));
            base.InitList();
        }

        public override Type[] GetRevitTypesForInit()
        {
            return new Type[] { typeof(Material) };
        }

        public override List<string> GetExistingNames(REXFamilyType obj, bool type)
        {
            // The arguments are ignored; names are collected from the whole material tree.
            return GetExistingNames<Material>(Materials);
        }

        protected override ECategoryType GetCategory()
        {
            return ECategoryType.MATERIAL;
        }

        public override bool ValidateElement(Element el)
        {
            if (el is Material)
                return true;
            else
                return false;
        }


        protected override REXFamilyType CreateNewREXFamily()
        {
            return new REXFamilyType_Material();
        }

        /// <summary>
        /// Converts every characteristic that has unit settings between interface units and base
        /// units, reading each value from the source by property name and writing it to the target.
        /// With create_new false the target is the source object, so the values are converted in
        /// place; otherwise a copy is converted and the input is left as it was. A description that
        /// is not a material description gives null.
        /// </summary>
        public override REXDescription Recalculate(REXDescription DBdesc, bool fromInterface, ECategoryType category, bool create_new)
        {
            REXMaterialDBDescription targetDBdesc;
            REXMaterialDBDescription sourceDBdesc = DBdesc as REXMaterialDBDescription;

            if (create_new)
                targetDBdesc = new REXMaterialDBDescription(sourceDBdesc);
            else
                targetDBdesc = DBdesc as REXMaterialDBDescription;

            if (targetDBdesc != null)
            {
                if (fromInterface)
                {
                    // Each characteristic without FieldParams for the material category is left
                    // unconverted.
                    foreach (PropertyInfo pInfo in targetDBdesc.Characteristics)
                    {
                        PropertyInfo srcPInfo = pInfo;

                        FieldParams p = _Settings.GetParamsForField(srcPInfo.Name, ECategoryType.MATERIAL);

                        if (p != null)
                        {
                            double val = (double)sourceDBdesc.Characteristics.GetValue(srcPInfo.Name);
                            val = _Settings.GetBaseFromInterface(val, p.power, p.unitName);
                            srcPInfo.SetValue(targetDBdesc.Characteristics, val);
                        }
                    }
                }
                else
                {
                    foreach (PropertyInfo pInfo in targetDBdesc.Characteristics)
                    {
                        PropertyInfo srcPInfo = pInfo;

                        FieldParams p = _Settings.GetParamsForField(srcPInfo.Name, ECategoryType.MATERIAL);

                        if (p != null)
                        {
                            double val = (double)sourceDBdesc.Characteristics.GetValue(srcPInfo.Name);
                            val = _Settings.GetInterfaceFromBase(val, p.power, p.unitName);
                            srcPInfo.SetValue(targetDBdesc.Characteristics, val);
                        }
                    }
                }
            }

            return targetDBdesc;
        }

        /// <summary>
        /// Maps the Revit structural material type of the element onto the tool's own material
        /// kind, and gives UNKNOWN for non-materials.
        /// </summary>
        protected override EMaterial GetMaterial(Element re)
        {
            Material mat = re as Material;

            if (mat != null)
                return GeneralFunctions.GetMaterial(REXGeometryRvt.GetStructuralMaterialType(mat));

            return EMaterial.UNKNOWN;
        }

        /// <summary>
        /// Only a source carrying a "signature" entry counts as certified; otherwise null is
        /// returned.
        /// </summary>
        protected override REXDescription GetCertifiedDescription(REXDBParams source, Element el)
        {
            if (source.GetObject("signature") != null)
            {
                object dbname = source.GetObject("db");

                REXMaterialDBDescription desc = new REXMaterialDBDescription();

                // An empty or missing "db" entry leaves DBName at the default of a new
                // description.
                if (dbname != null && dbname.ToString() != "")
                    desc.DBName = dbname.ToString();

                //generic material parametres
                REXMaterialCharacteristics matCharacts = GetMaterialParams(el as Material);
                REXMaterialProperties matProps = GetMaterialProperties(el as Material);

                desc.Characteristics = matCharacts;
                desc.Description = matProps;

                // Column values stored with the element overwrite the properties just read from
                // the Revit material.
                foreach (DTableDataObject ddo in source.ParamsCollection.DataList)
                {
                    desc.Description.SetValue(ddo.column, ddo.data);
                }

                return desc;
            }

            return null;
        }

        /// <summary>
        /// Derives the database name from the last word of the element name, then resolves it as an
        /// alias; the resolved type becomes NAME and the out value becomes DBName.
        /// </summary>
        protected override REXDescription GetUnCertifiedDescription(Element el)
        {
            Material mat = el as Material;

            REXMaterialDBDescription matDescription = new REXMaterialDBDescription();
            REXMaterialCharacteristics matCharacts = GetMaterialParams(mat);
            REXMaterialProperties matProps = GetMaterialProperties(mat);

            matDescription.Characteristics = matCharacts;
            matDescription.Description = matProps;

            string phys_asset = GetDBName(el.Name);

            string phys_name;

            matDescription.Description.NAME = _Settings.GetTypeForAlias(phys_asset, ECategoryType.MATERIAL, out phys_name);

            matDescription.DBName = phys_name;

            return matDescription;
        }


        /// <summary>
        /// Reads properties from the material's structural asset when that id resolves to a
        /// PropertySetElement, and from the material itself otherwise.
        /// </summary>
        private REXMaterialProperties GetMaterialProperties(Material mat)
        {
            ElementId id = mat.StructuralAssetId;
            PropertySetElement psetThermal = _Settings.RevitDocument.GetElement(id) as PropertySetElement;

            REXMaterialProperties mprops;
            if (psetThermal != null)
                mprops = PropertySetFactory.GetMaterialProperties(psetThermal);
            else
                mprops = PropertySetFactory.GetMaterialProperties(mat);

            return mprops;
        }

        /// <summary>
        /// Uses the same asset-or-material choice as GetMaterialProperties, so characteristics and
        /// properties come from one source.
        /// </summary>
        private REXMaterialCharacteristics GetMaterialParams(Material mat)
        { 
            ElementId id = mat.StructuralAssetId;
            PropertySetElement psetThermal = _Settings.RevitDocument.GetElement(id) as PropertySetElement;

            REXMaterialCharacteristics mparams;
            if (psetThermal != null)
                mparams = PropertySetFactory.GetMaterialParams((Element)psetThermal);
            else
                mparams = PropertySetFactory.GetMaterialParams((Element)mat);
            return mparams;
        }

        /// <summary>
        /// Registers a project material in its type group under its Revit name. A material whose
        /// family type is not certified is filed under the UNKNOWN group whatever its structural
        /// type, which is where GetMaterialTemplate later looks. True is returned for every
        /// Material, even when the family type is not a material type and nothing is added.
        /// </summary>
        public override bool AddElement2FamList(Element el)
        {
            Material mat = el as Material;
            if (mat == null)
                return false;

            EMaterial mattype = GetMaterial(mat);
            REXFamilyType parameters = GetFamily(mat, ECategoryType.MATERIAL, true);
            
            if (!parameters.Certified)
                mattype = EMaterial.UNKNOWN;

            CompositeLevel mattypecomplevel = GetMaterialTypeCompLevel(mattype);
            REXFamilyRvtFamily<Material> famREX = new REXFamilyRvtFamily<Material>(mat, parameters);

            REXFamilyType_Material parameters_d = parameters as REXFamilyType_Material;
            if (parameters_d != null)
            {
                RVTFamilyCompositeLevel<Material> ccl = new RVTFamilyCompositeLevel<Material>(mattypecomplevel, "Material", ((Element)mat).Name, famREX);
                mattypecomplevel.AddChild(ccl);
                AddFamily2ProjectDictionary(el, el, parameters_d);
            }
            return true;
        }

        /// <summary>
        /// Registers a material under the group of its family type's material and names the node
        /// after the description NAME rather than the Revit name. Adding to the project dictionary
        /// is optional; false is returned unless both element and type are material ones.
        /// </summary>
        public override bool AddElement2FamList(Element el, REXFamilyType ft, bool addToDict)
        {
            Material mat = el as Material;            
            REXFamilyType_Material ft_mat = ft as REXFamilyType_Material;
            if (mat != null && ft_mat != null)
            {
               
                CompositeLevel cl = GetMaterialTypeCompLevel(ft_mat.Material);

                REXFamilyRvtFamily<Material> famREX = new REXFamilyRvtFamily<Material>(mat, ft);

                RVTFamilyCompositeLevel<Material> ccl = new RVTFamilyCompositeLevel<Material>(cl, "Material", ft_mat.Parameters.Description.NAME, famREX);
                cl.AddChild(ccl);

                if (addToDict)
                    AddFamily2ProjectDictionary(el, el, ft_mat);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first registered material in the object's group that matches on cleared name
        /// (skipped when TypeName is empty), description NAME and material kind, and on language
        /// unless the settings ignore it. Gives null when nothing matches or the object has no
        /// material description.
        /// </summary>
        protected override Element FindElementInProject(REXFamilyType obj)
        {
            REXMaterialDBDescription objMat = obj.Description as REXMaterialDBDescription;

            if (objMat != null)
            {
                CompositeLevel mattypecomplevel = GetMaterialTypeCompLevel(obj.Material);
                if (mattypecomplevel != null)
                {

                    foreach (CompositeLevel cl in mattypecomplevel)
                    {
                        RVTFamilyCompositeLevel<Material> matcl = cl as RVTFamilyCompositeLevel<Material>;
                        if (matcl != null)
                        {
                            REXMaterialDBDescription mdesc = matcl.FamilyRvtREX.FamilyREX.Description as REXMaterialDBDescription;

                            {
                                if (obj.TypeName == "" || matcl.FamilyRvtREX.FamilyREX.ClearedName == obj.ClearedName)
                                {
                                    if (objMat.NAME == mdesc.NAME &&
                                        obj.Material == matcl.FamilyRvtREX.FamilyREX.Material)
                                    {
                                        if (_Settings.IgnoreFamilyNameLanguage || obj.lang == matcl.FamilyRvtREX.FamilyREX.lang)
                                        {
                                            Material mat = matcl.FamilyRvtREX.RvtElement;

                                            // With updating enabled, the stored description is
                                            // replaced only once per entry; the updated flag stops
                                            // later matches from overwriting it again.
                                            if (_Settings.Update && !matcl.FamilyRvtREX.FamilyREX.updated)
                                            {
                                                matcl.FamilyRvtREX.FamilyREX.updated = true;
                                                matcl.FamilyRvtREX.FamilyREX.Description = objMat;
                                            }

                                            return mat;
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
        /// Creates a Revit material for the family type, copies appearance from a template if one
        /// exists, assigns the structural property set and writes identity data. Without a TypeName
        /// the name is built from the material description and NAME, e.g. "Concrete" and "C30/37"
        /// give "Concrete - C30/37"; an empty description leaves just the NAME.
        /// </summary>
        protected override Element CreateElementInProject(REXFamilyType obj, Element pattern)
        {
            REXMaterialDBDescription objMat = obj.Description as REXMaterialDBDescription;
            REXMaterialCharacteristics objPar = objMat.Characteristics;

            string typeName = obj.TypeName;

            if (typeName == "")
            {
                string desc = _Settings.GetDesc4Material(obj.Material);

                typeName = objMat.NAME;

                if (desc != "")
                    typeName = desc + " - " + typeName;
            }

            Material newMat = null;
            string mattypename = VerifyName(typeName);

            // The template is looked up before creation, so the new material cannot be found as
            // its own template.
            Material matTemplate = GetMaterialTemplate(obj.Material);

            if (newMat == null)
            {
                newMat = CreateNewMaterial(obj.Material, mattypename);

                // Graphic settings only; the structural data comes from the property set assigned
                // below.
                if (matTemplate != null)
                {
                    newMat.Color = matTemplate.Color;
                    newMat.CutForegroundPatternId = matTemplate.CutForegroundPatternId;
                    newMat.CutBackgroundPatternId = matTemplate.CutBackgroundPatternId;
                    newMat.CutBackgroundPatternColor = matTemplate.CutBackgroundPatternColor;
                    newMat.CutForegroundPatternColor = matTemplate.CutForegroundPatternColor;
                    newMat.SurfaceForegroundPatternId = matTemplate.SurfaceForegroundPatternId;
                    newMat.SurfaceBackgroundPatternId = matTemplate.SurfaceBackgroundPatternId;
                    newMat.SurfaceForegroundPatternColor = matTemplate.SurfaceForegroundPatternColor;
                    newMat.SurfaceBackgroundPatternColor = matTemplate.SurfaceBackgroundPatternColor;
                    newMat.Transparency = matTemplate.Transparency;
                }
            }

            if (newMat == null)
                return null;

            // The property set is obtained from the shared factory for this family type and linked
            // as the material's structural aspect.
            PropertySetElement pset = PropertySetFactory.GetElement(obj, ECategoryType.MATERIAL, true, false) as PropertySetElement;

            REXDBParams parameters = objMat.GetDBParams(true, false);

            newMat.SetMaterialAspectByPropertySet(MaterialAspect.Structural, pset.Id);
          
            SetIdentityDataToEntity(newMat, obj, parameters, true);
            
            // Marks the type as updated so FindElementInProject will not overwrite its description
            // again.
            if (newMat != null)
                obj.updated = true;

            return newMat;
        }

        protected override string GetFamilyName(Element obj)
        {
            return "";
        }

        /// <summary>
        /// Compares Revit element names exactly (case-sensitive) across all groups; nodes that are
        /// not material nodes are skipped.
        /// </summary>
        protected override bool IfNameExist(string Name)
        {
            foreach (CompositeLevel catComp in Materials)
            {
                foreach (CompositeLevel tc in catComp)
                {
                    RVTFamilyCompositeLevel<Material> fregcl = tc as RVTFamilyCompositeLevel<Material>;

                    if (fregcl != null)
                    {
                        if (((Element)fregcl.FamilyRvtREX.RvtElement).Name == Name)
                            return true;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// Empties the whole tree, including the group nodes, so InitList must run before the
        /// factory is used again.
        /// </summary>
        public override bool OnClose()
        {
            base.OnClose();
            Materials.Clear();
            return true;
        }

        /// <summary>
        /// Searches only the Unknown group for an entry whose family type has the requested
        /// material kind and returns its Revit material, or null.
        /// </summary>
        protected Material GetMaterialTemplate(EMaterial mat)
        {
            CompositeLevel matCL = Materials.GetChildOfName("Unknown");

            if (matCL != null)
            {
                foreach (CompositeLevel cl in matCL)
                {
                    RVTFamilyCompositeLevel<Material> matcl = cl as RVTFamilyCompositeLevel<Material>;

                    if (matcl != null && matcl.FamilyRvtREX.FamilyREX.Material == mat)
                    {
                        return matcl.FamilyRvtREX.RvtElement;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the text after the last space, e.g. "Concrete C30" gives "C30". A name without a
        /// space, with a leading space only, or ending in a space, is returned whole.
        /// </summary>
        private string GetDBName(string name)
        {
            int pos = name.LastIndexOf(" ");

            if (pos > 0 && pos < name.Length - 1)
            {
                return (name.Substring(pos)).Trim();
            }
            else
                return name;
        }

        /// <summary>
        /// Gives null for an empty name or when creating or setting up the material throws.
        /// </summary>
        public Material CreateNewMaterial(EMaterial mat, string name)
        {
            string mattypename = name;

            if (mattypename == "")
                return null;
            
            try
            {
                ElementId materialId = Material.Create(ActiveDocument, mattypename);
                Material newMat = ActiveDocument.GetElement(materialId) as Material;

                StructuralMaterialType stype = GeneralFunctions.GetMaterial(mat);

                Parameter m = newMat.get_Parameter(BuiltInParameter.STRUCTURAL_MATERIAL_TYPE);
                if (m != null)
                {
                    // The structural material type parameter stores the enum as its integer value.
                    m.Set(Convert.ToInt32(stype));
                }

                return newMat;                
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Maps the material kind to a group name through the settings; an unknown name gives null
        /// from the lookup.
        /// </summary>
        public CompositeLevel GetMaterialTypeCompLevel(EMaterial mat)
        {
            string matname = _Settings.GetMaterialName(mat);
            return Materials.GetChildOfName(matname);
        }

        /// <summary>
        /// Exposes the shared factory so other converters can use the same property set handling.
        /// </summary>
        public RVTMaterialPropertySetFactory GetPropertySetFactory()
        {
            return PropertySetFactory;
        }
    }
}
