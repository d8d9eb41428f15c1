/*
 * Turns Revit structural elements (columns, beams, foundations, walls, floors and openings) into
 * REXElement results that hold a cross-section contour, a bounding box, start and end points and a
 * local transform. The public GetElem* methods first check the element's runtime type and, for
 * family instances, its built-in category. They then pass the element to one of the private
 * REXElement subclasses. Each subclass's RunModel reads an analytical model or swept profile where
 * one is available, and otherwise analyses the solid faces. Each subclass fills the inherited
 * fields in a fixed order: geometry and transform, then box, then section, then real start and end
 * points. It then re-expresses the box and points in the final transform and wraps itself as a
 * line or arc result. If unit conversion was requested at construction, the result is scaled in
 * place from feet to meters before it is returned. TransformElem uses REXConvert to re-express a
 * finished result in another coordinate system.
 */
namespace REX.Common.Revit.Geometry
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.UI;
    using REX.Common.Geometry;
    using System.Collections.Generic;

    using Geo = REX.Common.Geometry.REXGeometry;

    /// <summary>
    /// Anallyse geometry of structural element
    /// </summary> 
    public class REXAnalyseElement
    {
        /// <summary>
        /// Document passed to every analyser subclass and used to create the geometry options;
        /// column analysis also looks up levels in it.
        /// </summary>
        private Autodesk.Revit.DB.Document m_Document;
        /// <summary>
        /// Geometry options created once per instance and shared by every RunModel call made
        /// through it.
        /// </summary>
        private Options m_geoOptions;
        /// <summary>
        /// When true, ConvertToREXUnit multiplies every length of a result by 0.3048, giving
        /// meters; when false, results stay in Revit's internal feet.
        /// </summary>
        private bool m_calcToREXUnit;

        /// <summary>
        /// Takes the document of the active UI document of the running command and passes the unit
        /// flag through.
        /// </summary>
        public REXAnalyseElement(ExternalCommandData commandData, bool calcToREXUnit)
            : this(commandData.Application.ActiveUIDocument.Document, calcToREXUnit)
        {
        }

        /// <summary>
        /// Command-data variant without the unit flag, so results stay in feet.
        /// </summary>
        public REXAnalyseElement(ExternalCommandData commandData)
            : this(commandData.Application.ActiveUIDocument.Document)
        {
        }

        public REXAnalyseElement(Autodesk.Revit.DB.Document doc, bool calcToREXUnit)
        {
            // The flag is stored before anything else; it is only read later, when a result is
            // converted.
            m_calcToREXUnit = calcToREXUnit;
            m_Document = doc;

            // Options must be created by the document's application creator; ComputeReferences
            // makes the returned geometry carry references.
            m_geoOptions = m_Document.Application.Create.NewGeometryOptions();
            m_geoOptions.ComputeReferences = true;
        }

        public REXAnalyseElement(Autodesk.Revit.DB.Document doc)
        {
            // Same setup as the two-argument constructor, with conversion to meters turned off.
            m_calcToREXUnit = false;
            m_Document = doc;

            m_geoOptions = m_Document.Application.Create.NewGeometryOptions();
            m_geoOptions.ComputeReferences = true;
        }

        /// <summary>
        /// Get the value for the center line at the start and end points
        /// </summary>
        /// <param name="element">Family instance</param>
        /// <param name="startCenter">Center point of the first section</param>
        /// <param name="endCenter">Center point of the last section</param>
        /// <returns>Success or failure</returns>
        public bool GetGeometryCenter(FamilyInstance element, out XYZ startCenter, out XYZ endCenter)
        {
            // Defaults to Fine detail and, through the next overload, to
            // fixGeometryDueToLocationLine = true.
            return this.GetGeometryCenter(element, ViewDetailLevel.Fine, out startCenter, out endCenter);
        }

        /// <summary>
        /// Get the value for the center line at the start and end points
        /// </summary>
        /// <param name="element">Family instance</param>
        /// <param name="detailLevel">Level of detail to report: Coarse, Medium, Fine</param>
        /// <param name="startCenter">Center point of the first section</param>
        /// <param name="endCenter">Center point of the last section</param>
        /// <returns>Success or failure</returns>
        public bool GetGeometryCenter(FamilyInstance element, ViewDetailLevel detailLevel, out XYZ startCenter, out XYZ endCenter)
        {
            // Forwards with fixGeometryDueToLocationLine = true, so the profiles can be moved to
            // follow the location line.
            return this.GetGeometryCenter(
                element,
                detailLevel,
                true,
                out startCenter,
                out endCenter);
        }

        /// <summary>
        /// Get the value for the center line at the start and end points
        /// </summary>
        /// <param name="element">Familny instance</param>
        /// <param name="detailLevel">Level of detail to view</param>
        /// <param name="fixGeometryDueToLocationLine">Can the location be moved</param>
        /// <param name="startCenter">Center point at the start of the element</param>
        /// <param name="endCenter">Center point at the end of the element</param>
        /// <returns>Succecss or failure</returns>
        public bool GetGeometryCenter(
            FamilyInstance element,
            ViewDetailLevel detailLevel, 
            bool fixGeometryDueToLocationLine, 
            out XYZ startCenter, 
            out XYZ endCenter)
        {
            // Both outputs start as null, so the false path returns them unset.
            startCenter = null;
            endCenter = null;

            // The profiles come from the static REXElement.GetProfiles; this instance's options
            // and unit flag are not used here.
            var compoundProfiles = 
                this.GetProfiles(element, detailLevel, fixGeometryDueToLocationLine);

            // Only a null array counts as failure. Entries 0 and 1 are then read as the first and
            // last section, so a non-null result needs at least two profiles.
            if (compoundProfiles != null)
            {
                // Each profile's center is computed in that profile's own frame and then taken to
                // global coordinates with the profile's Transform.
                var bottom = Geo.TransformSinglePt2Global(compoundProfiles[0].GetCenter(), compoundProfiles[0].Transform);

                var top = Geo.TransformSinglePt2Global(compoundProfiles[1].GetCenter(), compoundProfiles[1].Transform);

                // The global REX points are converted to Revit XYZ for the out parameters; no unit
                // scaling is applied, even if the instance was built with conversion on.
                startCenter = REXGeometryRvt.REXxyzConvert(bottom);
                endCenter = REXGeometryRvt.REXxyzConvert(top);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Get the profiles from a family instance
        /// </summary>
        /// <param name="element">Family instance</param>
        /// <param name="detailLevel">Level of detail to view</param>
        /// <param name="fixGeometryDueToLocationLine">Can the location be moved</param>
        /// <returns>Compund section profiles</returns>
        public REXCompoundSectionProfile[] GetProfiles(
            FamilyInstance element,
            ViewDetailLevel detailLevel, 
            bool fixGeometryDueToLocationLine)
        {
            // Thin wrapper over the static REXElement.GetProfiles, so the result is in feet
            // whatever the unit flag says.
            return REXElement.GetProfiles(element, detailLevel, fixGeometryDueToLocationLine);
        }

        /// <summary>
        /// Get the profiles from a family instance
        /// </summary>
        /// <param name="element">The analysed family instance</param>
        /// <returns>Compund section profiles</returns>
        public REXCompoundSectionProfile[] GetProfiles(FamilyInstance element)
        {
            // Defaults to Medium detail and fixGeometryDueToLocationLine = false. These differ
            // from GetGeometryCenter's defaults (Fine and true).
            return REXElement.GetProfiles(element, ViewDetailLevel.Medium, false);
        }

        /// <summary>
        /// Get the profiles from a family type
        /// </summary>
        /// <param name="element">Revit family type element</param>
        /// <returns>Compund section profiles</returns>                
        public REXCompoundSectionProfile[] GetProfiles(
            FamilySymbol element, ViewDetailLevel detailLevel)
        {
            // Family-type overload; it works on the symbol's own geometry, so no instance
            // placement is involved.
            return REXElement.GetProfiles(element, detailLevel);
        }

        /// <summary>
        /// Get the profiles from a family type
        /// </summary>
        /// <param name="element">Revit family type element</param>
        /// <returns>Compund section profiles</returns>
        public REXCompoundSectionProfile[] GetProfiles(FamilySymbol element)
        {
            // Medium detail is the default for family types as well.
            return REXElement.GetProfiles(element, ViewDetailLevel.Medium);
        }

        // Get element
        /// <summary>
        /// Anallyse geometry of structural element
        /// </summary>
        /// <param name="familyInst">Revit element</param>       
        /// <returns>Base element geometry</returns> 
        public REXElement GetElem(Element familyInst)
        {
            // Defaults the analysis type to CONCRETE.
            return GetElem(familyInst, REXAnalizeType.CONCRETE);
        }

        public REXElement GetElem(Element familyInst, REXAnalizeType AnalizeType)
        {
            // Defaults to no retry without the analytical model.
            return GetElem(familyInst, AnalizeType, false);
        }

        /// <summary>
        /// Anallyse geometry of structural element
        /// </summary>
        /// <param name="familyInst">Revit element</param>       
        /// <returns>Base element geometry</returns> 
        public REXElement GetElem(Element familyInst, REXAnalizeType AnalizeType, bool tryWithoutAnalModelIfNotRecognized)
        {
            // Defaults originalGeometry to true, so the column and beam analysers skip the swept
            // profile and work from solid geometry.
            return this.GetElem(familyInst, AnalizeType, tryWithoutAnalModelIfNotRecognized, true);
        }

        /// <summary>
        /// Anallyse geometry of structural element
        /// </summary>
        /// <param name="familyInst">Revit element</param>       
        /// <returns>Base element geometry</returns> 
        public REXElement GetElem(
            Element familyInst, 
            REXAnalizeType AnalizeType, 
            bool tryWithoutAnalModelIfNotRecognized,
            bool originalGeometry)
        {
            // Stays null for any element whose type or category matches no branch below;
            // ConvertToREXUnit accepts null.
            REXElement anlzElem = null;

            {
                // All five casts are made up front. The else-if chain then sets the precedence:
                // FamilyInstance first, then WallFoundation, Wall, Opening and Floor.
                var din_anlzElem = familyInst as Wall;
                var pl_anlzElem = familyInst as Floor;
                var doors_anlzElem = familyInst as Opening;
                var foundation_anlzElem = familyInst as WallFoundation;
                var ins_anlzElem = familyInst as FamilyInstance;

                // A family instance is routed by category id. A category has a single id, so at
                // most one of the four independent ifs below runs.
                if (ins_anlzElem != null)
                {
                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralColumns)) // Column
                    {
                        // The column analyser wraps the same element and document; its RunModel
                        // fills the inherited fields and returns this object, a line or arc copy,
                        // or null.
                        var column = new REXColumn(familyInst, m_Document);

                        // Analize familyinstance for columns if no analytical element available (with or without skipping the analytical profile)
                        anlzElem = column.RunModel(m_geoOptions, ins_anlzElem, AnalizeType, originalGeometry);

                        // For detailed model or other unrecourced familyinstance geometry is analized without anatical model geometry
                        if (anlzElem == null || anlzElem.sectionBase.type == REXSectionType.NOT_DEFINED ||
                            anlzElem.sectionBase.type == REXSectionType.POLYGON)
                        {
                            // Only in this case data wil be analized without anlytical model geometry
                            if (tryWithoutAnalModelIfNotRecognized)
                            {
                                // Second attempt with originalGeometry = true. It runs when the
                                // first pass failed, gave an undefined section or only a general
                                // POLYGON section, and the caller allowed a retry.
                                anlzElem = column.RunModel(m_geoOptions, ins_anlzElem, AnalizeType, true);
                            }
                        }
                    }

                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralFraming)) // Beam
                    {
                        // Beams use REXBeam, which builds start and end points on the local X axis
                        // instead of along a vertical direction.
                        var beam = new REXBeam(familyInst, m_Document);

                        // Analize familyinstance for columns if no analytical element available (with or without skipping the analytical profile)
                        anlzElem = beam.RunModel(m_geoOptions, ins_anlzElem, AnalizeType, originalGeometry);

                        // For detailed model or other unrecourced familyinstance geometry is analized without anatical model geometry
                        if ((anlzElem == null || anlzElem.sectionBase.type == REXSectionType.NOT_DEFINED ||
                            anlzElem.sectionBase.type == REXSectionType.POLYGON) && 
                            (tryWithoutAnalModelIfNotRecognized && !originalGeometry))
                        {
                            // Unlike the column branch, the retry also needs originalGeometry
                            // false; otherwise the retry would be the same original-geometry pass
                            // as the first one.
                            anlzElem = beam.RunModel(m_geoOptions, ins_anlzElem, AnalizeType, true);
                        }
                    }

                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralFoundation)) // Foundation
                    {
                        // Foundation family instances are analysed from an analytical point or a
                        // location point when one exists, and from solid geometry otherwise.
                        var fundation = new REXFoundation(familyInst, m_Document);
                        anlzElem = fundation.RunModel(m_geoOptions, ins_anlzElem, AnalizeType);
                    }

                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_Walls)) // Wall
                    {
                        // Family instances in the Walls category use the instance overload, which
                        // works from solid geometry alone and never reads an analytical model.
                        var wall = new REXWall(familyInst, m_Document);
                        anlzElem = wall.RunModel(m_geoOptions, ins_anlzElem, AnalizeType);
                    }
                }
                else if (foundation_anlzElem != null)
                {
                    // Wall foundations take the curve-based path and need an analytical model;
                    // without one the result is null.
                    var fundation = new REXFoundation(familyInst, m_Document);
                    anlzElem = fundation.RunModel(m_geoOptions, foundation_anlzElem, AnalizeType);
                }
                else if (din_anlzElem != null)
                {
                    var wall = new REXWall(familyInst, m_Document);
                    // System walls need an analytical model. analyzeInstance = true makes the
                    // straight-wall sections come from solid cuts rather than from the bounding
                    // box.
                    anlzElem = wall.RunModel(m_geoOptions, din_anlzElem, AnalizeType, true);
                }
                else if (doors_anlzElem != null)
                {
                    // Openings give a result only when hosted by a wall; other hosts end in null.
                    var opening = new REXOpening(familyInst, m_Document);
                    anlzElem = opening.RunModel(m_geoOptions, doors_anlzElem, AnalizeType);
                }
                else if (pl_anlzElem != null)
                {
                    // Floors need an analytical model with at least two raw curves.
                    var floor = new REXFloor(familyInst, m_Document);
                    anlzElem = floor.RunModel(m_geoOptions, pl_anlzElem, AnalizeType);
                }
            }

            // Scales the result in place. Nothing happens when the unit flag is off or when
            // anlzElem is null.
            this.ConvertToREXUnit(anlzElem); // values for elements are calculated in meter instead of revit's feet.

            return anlzElem;
        }

        public REXElement GetElemConcrete(Element familyInst)
        {
            // Defaults analyzeInstance to true, so system walls are cut from their solids.
            return GetElemConcrete(familyInst, true);
        }

        public REXElement GetElemConcrete(Element familyInst, bool analyzeInstance)
        {
            // Defaults originalGeometry to true for columns and beams.
            return GetElemConcrete(familyInst, analyzeInstance, true);
        }

        /// <summary>
        /// Anallyse geometry of structural element
        /// </summary>
        /// <param name="familyInst">Revit element</param>       
        /// <returns>Base element geometry</returns> 
        public REXElement GetElemConcrete(Element familyInst, bool analyzeInstance, bool originalGeometry)
        {
            // Same dispatch as GetElem, but the analysis type is always CONCRETE and there is no
            // retry pass for columns or beams.
            REXElement anlzElem = null;

            {
                var din_anlzElem = familyInst as Wall;
                var pl_anlzElem = familyInst as Floor;
                var doors_anlzElem = familyInst as Opening;
                var foundation_anlzElem = familyInst as WallFoundation;
                var ins_anlzElem = familyInst as FamilyInstance;

                if (ins_anlzElem != null)
                {
                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralColumns)) // Column
                    {
                        var column = new REXColumn(familyInst, m_Document);
                        anlzElem = column.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.CONCRETE, originalGeometry);
                    }

                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralFraming)) // Beam
                    {
                        var beam = new REXBeam(familyInst, m_Document);
                        anlzElem = beam.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.CONCRETE, originalGeometry);
                    }

                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralFoundation)) // Foundation
                    {
                        var fundation = new REXFoundation(familyInst, m_Document);
                        anlzElem = fundation.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.CONCRETE);
                    }

                    if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_Walls)) // Wall
                    {
                        var wall = new REXWall(familyInst, m_Document);
                        anlzElem = wall.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.CONCRETE);
                    }
                }
                else if (foundation_anlzElem != null)
                {
                    var fundation = new REXFoundation(familyInst, m_Document);
                    anlzElem = fundation.RunModel(m_geoOptions, foundation_anlzElem, REXAnalizeType.CONCRETE);
                }
                else if (din_anlzElem != null)
                {
                    var wall = new REXWall(familyInst, m_Document);
                    // analyzeInstance only affects system walls; it chooses solid cuts (true) or
                    // box-derived sections (false) for straight walls.
                    anlzElem = wall.RunModel(m_geoOptions, din_anlzElem, REXAnalizeType.CONCRETE, analyzeInstance);
                }
                else if (doors_anlzElem != null)
                {
                    var opening = new REXOpening(familyInst, m_Document);
                    anlzElem = opening.RunModel(m_geoOptions, doors_anlzElem, REXAnalizeType.CONCRETE);
                }
                else if (pl_anlzElem != null)
                {
                    var floor = new REXFloor(familyInst, m_Document);
                    anlzElem = floor.RunModel(m_geoOptions, pl_anlzElem, REXAnalizeType.CONCRETE);
                }
            }

            // Same in-place scaling as in GetElem; skipped for null or when conversion is off.
            this.ConvertToREXUnit(anlzElem); // values for elements are calculated in feet instead of if needed meter.

            return anlzElem;
        }

        public REXElement GetElemSteel(Element familyInst)
        {
            // Defaults originalGeometry to true.
            return GetElemSteel(familyInst, true);
        }

        /// <summary>
        /// Anallyse geometry of structural element
        /// </summary>
        /// <param name="familyInst">Revit element</param>       
        /// <returns>Base element geometry</returns> 
        public REXElement GetElemSteel(Element familyInst, bool originalGeometry)
        {
            // Only structural columns and beams are recognised here; any other element gives null.
            REXElement anlzElem = null;

            var ins_anlzElem = familyInst as FamilyInstance;

            if (ins_anlzElem != null)
            {
                if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralColumns)) // Column
                {
                    var column = new REXColumn(familyInst, m_Document);
                    // Columns are analysed with the STEEL analysis type, which is stored on the
                    // analyser before its geometry is read.
                    anlzElem = column.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.STEEL, originalGeometry);
                }

                if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralFraming)) // Beam
                {
                    var beam = new REXBeam(familyInst, m_Document);
                    anlzElem = beam.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.STEEL, originalGeometry);
                }
            }

            // Scaled to meters only when the instance was built with conversion on.
            this.ConvertToREXUnit(anlzElem); // values for elements are calculated in feet instead of if needed meter.

            return anlzElem;
        }

        public REXElement GetElemWood(Element familyInst)
        {
            // Defaults originalGeometry to true.
            return GetElemWood(familyInst, true);
        }

        /// <summary>
        /// Anallyse geometry of structural element
        /// </summary>
        /// <param name="familyInst">Revit element</param>       
        /// <returns>Base element geometry</returns> 
        public REXElement GetElemWood(Element familyInst, bool originalGeometry)
        {
            // As in GetElemSteel, only family instances in the structural column or framing
            // categories produce a result.
            REXElement anlzElem = null;

            var ins_anlzElem = familyInst as FamilyInstance;

            if (ins_anlzElem != null)
            {
                if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralColumns)) // Column
                {
                    var column = new REXColumn(familyInst, m_Document);
                    anlzElem = column.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.CONCRETE, originalGeometry);
                }

                if (CheckCategory(ins_anlzElem.Category, BuiltInCategory.OST_StructuralFraming)) // Beam
                {
                    var beam = new REXBeam(familyInst, m_Document);
                    anlzElem = beam.RunModel(m_geoOptions, ins_anlzElem, REXAnalizeType.CONCRETE, originalGeometry);
                }
            }

            // Scaled to meters only when the instance was built with conversion on.
            this.ConvertToREXUnit(anlzElem); // values for elements are calculated in feet instead of if needed meter.

            return anlzElem;
        }

        // Convert element
        /// <summary>
        /// Transform structural element in new coordinate
        /// </summary>
        /// <param name="rexElem">Element in base coordinate</param>
        /// <param name="transfDbl">Tranform in global coordinate</param>
        /// <returns>Transformed element in global coordinate</returns> 
        public REXElement TransformElem(REXElement rexElem, TransformDbl transfDbl)
        {
            // The double-based transform is wrapped as a TransformRvt so that one conversion
            // routine serves both overloads.
            var transformRvt = new TransformRvt(transfDbl);
            return TransformElem(rexElem, transformRvt);
        }

        public REXElement TransformElem(REXElement rexElem, TransformRvt transfRvt)
        {
            // A fresh REXConvert is created per call. It copies the element's fields, moves its
            // points, box and section frames into transfRvt, and returns a line, arc or plain
            // element.
            var convert = new REXConvert();
            return convert.ConvertModel(rexElem, transfRvt);
        }

        public REXWallAdvanced GetWallAdv(Autodesk.Revit.DB.Wall rvtWall)
        {
            // Any exception from the REXWallAdvanced constructor is swallowed and reported as
            // null, so callers must check for null.
            try
            {
                return new REXWallAdvanced(m_Document, rvtWall);
            }
            catch (System.Exception)
            {
                return null; // Null indicate failure
            }
        }

        // Convert to REX units
        private void ConvertToREXUnit(REXElement obj)
        {
            // Convert structural analitical element to different metric
            if (m_calcToREXUnit)
            {
                // With a null element the base fields are skipped; the arc cast below then also
                // yields null, so nothing is touched.
                if (obj != null)
                {
                    // The box is scaled in place through REXUnitRef, while the start and end
                    // points are replaced by new scaled points.
                    this.REXUnitRef(obj.rvtBox);
                    obj.rvtEndPoint = this.REXUnit(obj.rvtEndPoint);
                    obj.rvtStartPoint = this.REXUnit(obj.rvtStartPoint);

                    // Only the origin is scaled. The basis vectors are directions, not lengths,
                    // and must keep unit length.
                    obj.rvtTransform.Origin = this.REXUnit(obj.rvtTransform.Origin);

                    // Each of the four sections is scaled by the ParamSection overload, which
                    // ignores null sections.
                    this.ConvertToREXUnit(obj.sectionBase);
                    this.ConvertToREXUnit(obj.sectionLong);
                    this.ConvertToREXUnit(obj.sectionTop);
                    this.ConvertToREXUnit(obj.sectionWidth);
                }

                // Additional sections in different object typy

                // Arc
                var obja = obj as REXElementArc;
                // Arc results carry three more lengths. For example, a radius of 10 ft becomes
                // 3.048 m, and the arc length and center point are scaled the same way.
                if (obja != null)
                {
                    obja.radius = this.REXUnit(obja.radius);
                    obja.Length = this.REXUnit(obja.Length);
                    obja.rvtCenterPoint = this.REXUnit(obja.rvtCenterPoint);
                }
            }
        }

        private void ConvertToREXUnit(ParamSection obj)
        {
            // Skips null sections, and does nothing when conversion is off.
            if (m_calcToREXUnit && obj != null)
            {
                // The contour is rebuilt as a new scaled array rather than edited in place.
                obj.rvtContour = this.REXUnit(obj.rvtContour);
                // For both section frames only the origin is scaled; the basis vectors stay unit
                // directions.
                obj.transformFace.Origin = this.REXUnit(obj.transformFace.Origin);

                obj.transformSect.Origin = this.REXUnit(obj.transformSect.Origin);

                // Every Dimens field is a length and is scaled. A field left out here would stay
                // in feet while the rest were in meters.
                obj.Dimens.b = this.REXUnit(obj.Dimens.b);
                obj.Dimens.b2 = this.REXUnit(obj.Dimens.b2);
                obj.Dimens.bf = this.REXUnit(obj.Dimens.bf);
                obj.Dimens.bf2 = this.REXUnit(obj.Dimens.bf2);
                obj.Dimens.h = this.REXUnit(obj.Dimens.h);
                obj.Dimens.hadd = this.REXUnit(obj.Dimens.hadd);
                obj.Dimens.hadd2 = this.REXUnit(obj.Dimens.hadd2);
                obj.Dimens.r = this.REXUnit(obj.Dimens.r);
                obj.Dimens.r2 = this.REXUnit(obj.Dimens.r2);
                obj.Dimens.rad = this.REXUnit(obj.Dimens.rad);
                obj.Dimens.tf = this.REXUnit(obj.Dimens.tf);
                obj.Dimens.tf2 = this.REXUnit(obj.Dimens.tf2);
                obj.Dimens.tw = this.REXUnit(obj.Dimens.tw);
                obj.Dimens.w = this.REXUnit(obj.Dimens.w);
                obj.Dimens.w2 = this.REXUnit(obj.Dimens.w2);
            }
        }

        private void REXUnitRef(XYZArray ptArray)
        {
            // A null array is left as it is.
            if (ptArray != null)
            {
                for (int i = 0; i < ptArray.Size; i++)
                {
                    var pt = ptArray[i];
                    // XYZ is immutable, so a new scaled point is made and stored back at index i
                    // through the List<XYZ> view of the array.
                    this.REXUnitRef(ref pt);
                    (ptArray as List<XYZ>)[i] = pt;
                }
            }
        }

        private void REXUnitRef(ref XYZ pt)
        {
            // A null point is left as it is; otherwise the caller's variable is replaced through
            // ref.
            if (pt != null)
            {
                var x = this.REXUnit(pt.X);
                var y = this.REXUnit(pt.Y);
                var z = this.REXUnit(pt.Z);
                pt = new XYZ(x, y, z);
            }
        }

        private XYZArray REXUnit(XYZArray ptArray)
        {
            // Builds and returns a new array, leaving the input untouched; a null input is
            // returned as null.
            if (ptArray != null)
            {
                var arr = new XYZArray();
                for (int i = 0; i < ptArray.Size; i++)
                {
                    arr.Append(this.REXUnit(ptArray[i]));
                }

                return arr;
            }

            return ptArray;
        }

        private XYZ REXUnit(XYZ pt)
        {
            // A null point passes through unchanged.
            if (pt != null)
            {
                return new XYZ(
                this.REXUnit(pt.X),
                this.REXUnit(pt.Y),
                this.REXUnit(pt.Z));
            }

            return pt;
        }

        private double REXUnit(double pt)
        {
            // Example: 10 ft × 0.3048 = 3.048 m.
            return pt * 0.3048; // Scale factor [ft >>>> m]
        }

        private bool CheckCategory(Category cat, BuiltInCategory e_num)
        {
            // Revit built-in category ids equal the integer value of their BuiltInCategory enum
            // member, so a plain integer comparison is enough.
            if (cat.Id.IntegerValue == (int)e_num)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Column analyser: it fills the inherited REXElement fields from a column instance and
        /// returns itself, or a line or arc copy built from it.
        /// </summary>
        private class REXColumn : REXElement
        {
            /// <summary>
            /// Set from IsSlantedColumn in RunModel. It decides whether start and end may be
            /// swapped and whether the transform origin and end point are adjusted to the box
            /// height.
            /// </summary>
            private bool slanted;

            public REXColumn(Autodesk.Revit.DB.Element familyInst, Autodesk.Revit.DB.Document doc)
                : base(familyInst, doc)
            {
                // Tags the element as a column before any analysis runs.
                this.m_typeElement = REXElementType.COLUMN;

                this.slanted = false;
            }

            public REXElement RunModel(
                Options geoOptions, 
                FamilyInstance fInstance, 
                REXAnalizeType analizeType,
                bool originalGeometry)
            {
                // Forwards with skipAnalyticalProfile = false, so a swept profile is used whenever
                // one can be read.
                return RunModel(
                    geoOptions, 
                    fInstance, 
                    analizeType, 
                    false, 
                    originalGeometry);
            }

            public REXElement RunModel(
                Options geoOptions, 
                FamilyInstance fInstance, 
                REXAnalizeType analizeType,
                bool skipAnalyticalProfile,
                bool originalGeometry)
            {
                this.m_anlizeType = analizeType;
                // Must be read before RunMain, because CreateRealPoint2Global and CreateTransform
                // both branch on it.
                this.slanted = fInstance.IsSlantedColumn;

                SweptProfile aprofile = null;

                try
                {
                    // The swept profile is only requested when original geometry is not wanted.
                    // Any exception from GetSweptProfile is swallowed and leaves aprofile null.
                    if (!originalGeometry)
                    {
                        aprofile = fInstance.GetSweptProfile();
                    }
                }
                catch
                {
                }

                // Without a profile, or when skipping is requested, the section is cut from the
                // solid; otherwise it comes from the swept profile.
                if (aprofile == null || skipAnalyticalProfile)
                {
                    return RunMain(geoOptions, originalGeometry);
                }

                if (aprofile != null)
                {
                    return RunMain(geoOptions, aprofile, originalGeometry);
                }

                return null;
            }

            private REXElement RunMain(Options geoOptions, bool originalGeometry)
            {
                // Geometry is read twice, differing only in the boolean flag. geoElem1 is
                // analysed; geoElem2 is passed to GetOriginalGeomElement and SetGeometryStartEnd.
                var geoElem1 = this.get_Geometry(geoOptions, false);
                var geoElem2 = this.get_Geometry(geoOptions, true);

                if (null != geoElem1)
                {
                    // Counts the top-level geometry objects; an empty geometry element gives null.
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem1)
                    {
                        num++;
                    }

                    if (num == 0) return null;

                    // Set by the geometry helpers. When true, faces are treated as already local,
                    // so the box is built without the transform and section cuts get localCoord =
                    // true.
                    bool checkTransform_ = false;
                    TransformRvt transform = null;
                    var faces = new List<Face[]>();
                    var loclines = new List<Curve>();

                    // Original geometry combines both geometry reads; otherwise only geoElem1 is
                    // analysed. Both helpers fill loclines, faces and transform and return the
                    // driving curve type.
                    if (originalGeometry)
                    {
                        m_typeCurveObj = GetOriginalGeomElement(
                            geoElem1,
                            geoElem2,
                            loclines,
                            faces,
                            ref transform,
                            ref checkTransform_,
                            true);
                    }
                    else
                    {
                        m_typeCurveObj = GetGeomElement(geoElem1, loclines, faces, ref transform, ref checkTransform_, true);
                    }

                    // A transform, at least one location curve and at least one face are all
                    // required; if any is missing the analysis ends with null.
                    if (transform == null || loclines.Count == 0 || faces.Count == 0) return null;

                    // Save in REXElement contanier (bounding box - region)
                    if (checkTransform_) this.m_Box = GetBox(faces);
                    else this.m_Box = GetBox(faces, transform);

                    // Saving the line geometry in geoElem
                    if (this.m_typeCurveObj == REXCurveType.IS_ARC)
                    {
                        // Arc columns take their arc from the collected location curves.
                        Autodesk.Revit.DB.Arc arc = GetArc(loclines);

                        // For arcs, the column override returns the cut at the arc middle (entry 2
                        // of the base list).
                        var section = GetSectionListForSolid(faces, arc, transform, checkTransform_);

                        // A section needs at least three points to enclose an area.
                        if (section.Size > 2)
                        {
                            // Fills m_sectionBase. If this fails, the whole analysis returns null.
                            if (this.CreateGeomSection(section, Geometry.REXSectionTypeCut.BASE))
                            {
                                // Sets m_StartPoint and m_EndPoint in global coordinates. It must
                                // run before CreateTransform, which reads m_StartPoint.Z.
                                CreateRealPoint2Global(loclines, this.m_Box, section, transform);

                                // The new transform keeps the old axes. For straight columns its
                                // origin is lifted to the start point's height.
                                this.m_transform = CreateTransform(transform);

                                // Saving in REXElement container (bounding box - region)
                                this.m_Box = Transform2Local(this.m_Box, transform, m_transform);
                                // The box was built in the old transform, so it goes through
                                // global coordinates into the new one. The start and end points
                                // are global and need only the local step.
                                this.m_EndPoint = Transform2Local(this.m_EndPoint, m_transform);
                                this.m_StartPoint = Transform2Local(this.m_StartPoint, m_transform);

                                // The arc result copies this element after its fields are final,
                                // so the order of the assignments above matters.
                                var elemArc = new REXElementArc(this);
                                // The arc center is stored in the element's own local frame, like
                                // the start and end points.
                                elemArc.rvtCenterPoint = Transform2Local(arc.Center, m_transform);
                                elemArc.radius = arc.Radius;
                                elemArc.Length = arc.Length;
                                elemArc.sideOrient = GetOrientSetionArc(arc);

                                // Runs after m_transform is set, using the second geometry read
                                // and the original transform.
                                this.SetGeometryStartEnd(geoElem2, transform);

                                return elemArc;
                            }
                        }
                    }
                    else
                    {
                        // Straight and other columns use the base (front) cut, entry 0 of the
                        // solid section list, with the box as the cutting reference.
                        var section = GetSectionListForSolid(faces, this.m_Box, transform, checkTransform_);

                        if (section.Size > 2)
                        {
                            if (this.CreateGeomSection(section, Geometry.REXSectionTypeCut.BASE))
                            {
                                CreateRealPoint2Global(loclines, this.m_Box, section, transform);
                                this.m_transform = CreateTransform(transform);

                                // Saving in REXElement container (bounding box - region)
                                this.m_Box = Transform2Local(this.m_Box, transform, m_transform);
                                this.m_EndPoint = Transform2Local(this.m_EndPoint, m_transform);
                                this.m_StartPoint = Transform2Local(this.m_StartPoint, m_transform);

                                this.SetGeometryStartEnd(geoElem2, transform);

                                // Straight columns are returned as a line copy; any other curve
                                // type returns the column object itself.
                                if (this.m_typeCurveObj == REXCurveType.IS_LINE)
                                {
                                    var elemLine = new REXElementLine(this);
                                    return elemLine;
                                }

                                return this;
                            }
                        }
                    }
                }

                return null;
            }

            private REXElement RunMain(Options geoOptions, SweptProfile aprofile, bool originalGeometry)
            {
                // Same two geometry reads as the solid path; geoElem1 is analysed and geoElem2
                // goes to SetGeometryStartEnd.
                var geoElem2 = this.get_Geometry(geoOptions, true);
                var geoElem1 = this.get_Geometry(geoOptions, false);

                if (null != geoElem1)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem1)
                    {
                        num++;
                    }

                    // Empty geometry gives null even though the section will come from the
                    // profile.
                    if (num == 0) return null;

                    bool checkTransform_ = false;
                    TransformRvt transform = null;
                    var faces = new List<Face[]>();
                    var loclines = new List<Curve>();

                    if (originalGeometry)
                    {
                        m_typeCurveObj = GetOriginalGeomElement(
                            geoElem1,
                            geoElem2,
                            loclines,
                            faces,
                            ref transform,
                            ref checkTransform_,
                            true);
                    }
                    else
                    {
                        m_typeCurveObj = GetGeomElement(geoElem1, loclines, faces, ref transform, ref checkTransform_, true);
                    }

                    // The profile path still needs a transform, curves and faces, because the box
                    // and the start and end points come from them.
                    if (transform == null || loclines.Count == 0 || faces.Count == 0) return null;

                    // The section outline comes from the swept profile, so it does not depend on
                    // how the solid is cut.
                    var section = GetSectionForProfile(aprofile);

                    if (section.Size > 2)
                    {
                        // Saving on REXElement container (bounding box - region is created with face info)
                        if (checkTransform_) this.m_Box = GetBox(faces);
                        else this.m_Box = GetBox(faces, transform);

                        // Saving in REXElement container (bounding box - region)
                        if (this.CreateGeomSection(section, Geometry.REXSectionTypeCut.BASE))
                        {
                            // Start and end come from the location curves and the box, as in the
                            // solid path.
                            CreateRealPoint2Global(loclines, this.m_Box, section, transform);
                            // Built after the real points exist, so a straight column's origin
                            // takes the start height.
                            this.m_transform = CreateTransform(transform);

                            // Saving on REXElement containter
                            this.m_Box = Transform2Local(this.m_Box, transform, m_transform);
                            // Points are global, so only the conversion into the new local frame
                            // is needed.
                            this.m_EndPoint = Transform2Local(this.m_EndPoint, m_transform);
                            this.m_StartPoint = Transform2Local(this.m_StartPoint, m_transform);

                            // Called after the new transform is in place, with the original
                            // transform as the reference.
                            this.SetGeometryStartEnd(geoElem2, transform);

                            // Concrete case where the arc is circualr
                            if (this.m_typeCurveObj == REXCurveType.IS_ARC)
                            {
                                // Arc data is read only after the section succeeded, from the same
                                // location curves used above.
                                Autodesk.Revit.DB.Arc arc = GetArc(loclines);

                                // The arc copy is built from this element with its center in local
                                // coordinates.
                                var elemArc = new REXElementArc(this)
                                {
                                    rvtCenterPoint = Transform2Local(arc.Center, m_transform),
                                    radius = arc.Radius,
                                    Length = arc.Length,
                                    sideOrient = GetOrientSetionArc(arc)
                                };

                                return elemArc;
                            }

                            if (this.m_typeCurveObj == REXCurveType.IS_LINE)
                            {
                                // Straight columns become a line copy; other types return this.
                                var elemLine = new REXElementLine(this);
                                return elemLine;
                            }

                            return this;
                        }
                    }
                }

                return null;
            }

            private XYZArray GetSectionForProfile(SweptProfile aprofile)
            {
                // Reads the Profile out of the swept profile; when it has none, an empty array is
                // returned, which fails the size check in RunMain.
                Autodesk.Revit.DB.Profile prof = aprofile.GetSweptProfile();

                if (null != prof)
                {
                    return base.GetSectionForProfile(prof);
                }

                return new XYZArray();
            }

            private XYZArray GetSectionListForSolid(List<Face[]> faces, Arc arc, TransformRvt transform, bool localCoord)
            {
                // The base method returns a list of cuts; at least three are needed before entry 2
                // is used.
                var main = base.GetSectionListForSolid(faces, arc, transform, localCoord);
                if (main.Count >= 3)
                {
                    // Anything shorter gives an empty array, which the caller rejects.
                    return main[2]; // arc middle
                }

                return new XYZArray();
            }

            private XYZArray GetSectionListForSolid(List<Face[]> faces, XYZArray boxLoc, TransformRvt transform, bool localCoord)
            {
                // Entry 0 is the base cut; fewer than three cuts give an empty array.
                var main = base.GetSectionListForSolid(faces, boxLoc, transform, localCoord);
                if (main.Count >= 3)
                {
                    // Otherwise an empty array is returned.
                    return main[0]; // base (front)
                }

                return new XYZArray();
            }

            /// <summary>
            /// Postion of vectors in 3D from base coordinate transforms to local
            /// </summary>
            /// <param name="array">Arrays of vectors</param>
            /// <param name="oldTransf">Current transform</param>
            /// <param name="newTransf">New transform</param>
            /// <returns>XYZArray</returns> 
            private Autodesk.Revit.DB.XYZArray Transform2Local(
                Autodesk.Revit.DB.XYZArray array,
                TransformRvt oldTransf,
                TransformRvt newTransf)
            {
                // Example: a box corner at local (1,0,0) in a frame with origin (10,0,0) is global
                // (11,0,0). In a new frame with origin (10,0,5) and the same axes it becomes
                // (1,0,-5).
                var oldPts = REXGeometryRvt.TransformManyPt2Global(array, oldTransf);
                var newPts = REXGeometryRvt.TransformManyPt2Local(oldPts, newTransf);

                return newPts;
            }

            private XYZ Transform2Local(XYZ pt, TransformRvt newTransf)
            {
                // The point is already global, so it only needs converting into the new frame.
                return REXGeometryRvt.TransformSinglePt2Local(pt, newTransf);
            }

            /// <summary>
            /// Returns opsition of point base on driving line
            /// </summary>
            /// <param name="drivingLine">Driving line</param>
            /// <param name="boxLoc">Bounding box</param>
            /// <param name="section">XY section of the solid</param>
            /// <param name="transform">Transform</param>
            private void CreateRealPoint2Global(
                List<Autodesk.Revit.DB.Curve> drivingLine,
                XYZArray boxLoc,
                XYZArray section,
                TransformRvt transform)
            {
                // Receives the driving-line direction, which is used only for straight columns
                // with a two-point box.
                XYZ newStartPoint;

                // The driving line runs from the first curve's start to the last curve's end; the
                // ends are cloned before they are reassigned.
                var startPoint = drivingLine[0].GetEndPoint(0).Clone();
                var endPoint = drivingLine[drivingLine.Count - 1].GetEndPoint(1).Clone();

                // Get driving line direction
                if (endPoint.Z > startPoint.Z)
                {
                    // The direction vector is taken between the two ends, with the Subtract
                    // arguments ordered by which end is higher.
                    newStartPoint = REXGeometryRvt.Subtract(endPoint, startPoint);
                }
                else
                {
                    // Only slanted columns swap their ends here. After the swap, start is the
                    // lower end, because this branch runs when end.Z is not above start.Z.
                    if (slanted)
                    {
                        var swapPoint = startPoint;
                        startPoint = endPoint;
                        endPoint = swapPoint;
                    }

                    newStartPoint = REXGeometryRvt.Subtract(startPoint, endPoint);
                }

                // Straight columns are re-measured from the box. Start keeps its XY and takes the
                // box bottom's global Z, and end is start plus the unit direction times the box
                // height. Example: box Z 0 to 12 gives an end 12 along the direction.
                if (!slanted && boxLoc.Size == 2)
                {
                    var delta = boxLoc[1].Z - boxLoc[0].Z;
                    startPoint = new XYZ(startPoint.X, startPoint.Y, REXGeometryRvt.TransformSinglePt2Global(boxLoc[0], transform).Z);
                    endPoint = REXGeometryRvt.Multiply(REXGeometryRvt.GetUnitVector(newStartPoint), delta);
                    endPoint = REXGeometryRvt.Add(startPoint, endPoint);
                }

                // These global points are read by CreateTransform and then converted into the new
                // local frame.
                m_StartPoint = startPoint;
                m_EndPoint = endPoint;
            }

            private TransformRvt CreateTransform(TransformRvt transform)
            {
                // Must be read after CreateRealPoint2Global has set the start point.
                var oldStart = this.m_StartPoint;
                // Starts from a copy of the analysed transform.
                var newTransf = new TransformRvt(transform);

                // Transform side is not changable in case of a structural column family
                newTransf.BasisX = transform.BasisX;
                // The axes are copied unchanged, so the section's orientation in plan matches the
                // analysed solid.
                newTransf.BasisY = transform.BasisY;
                newTransf.BasisZ = transform.BasisZ;

                // Move the transform in 2D
                if (!slanted)
                {
                    // Straight columns keep the old XY origin but take the start height. Example:
                    // origin (5,3,0) with start Z 10 becomes (5,3,10). Slanted columns keep the
                    // old origin.
                    newTransf.Origin = new XYZ(transform.Origin.X, transform.Origin.Y, oldStart.Z);
                }

                return newTransf;
            }

            /// <summary>
            /// For point-located columns this builds a vertical driving line from level elevations
            /// and offsets; other locations fall back to the base class.
            /// </summary>
            protected override REXCurveType GetDrivingCurveLocationBased(
                Autodesk.Revit.DB.Element element, List<Curve> curves)
            {
                var locp = element.Location as Autodesk.Revit.DB.LocationPoint;
                if (locp != null)
                {
                    var topLLevelParameter = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_PARAM);
                    var topLLevelOffsetParameter = element.get_Parameter(BuiltInParameter.FAMILY_TOP_LEVEL_OFFSET_PARAM);
                    var bottomLLevelParameter = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_PARAM);
                    var bottomLLevelOffsetParameter = element.get_Parameter(BuiltInParameter.FAMILY_BASE_LEVEL_OFFSET_PARAM);

                    // All four level parameters must exist; if any is missing, the curve type is
                    // NULL and no curve is added.
                    if (topLLevelParameter != null &&
                        topLLevelOffsetParameter != null &&
                        bottomLLevelParameter != null &&
                        bottomLLevelOffsetParameter != null)
                    {
                        var bottomLevelId = bottomLLevelParameter.AsElementId();
                        var topLevelId = topLLevelParameter.AsElementId();

                        var bottomLevel = m_Document.GetElement(bottomLevelId) as Autodesk.Revit.DB.Level;
                        var topLevel =
                            m_Document.GetElement(topLevelId) as Autodesk.Revit.DB.Level;

                        // Example: base level elevation 0 with offset 0.5, and top level 12 with
                        // offset -1. The line runs from Z 0.5 to Z 11 at the location point's XY.
                        var topOffset = topLevel.ProjectElevation + topLLevelOffsetParameter.AsDouble();
                        var bottomOffset =
                            bottomLevel.ProjectElevation + bottomLLevelOffsetParameter.AsDouble();

                        var ptBottom = new XYZ(locp.Point.X, locp.Point.Y, bottomOffset);
                        var ptTop = new XYZ(locp.Point.X, locp.Point.Y, topOffset);

                        var diffVector = REXGeometryRvt.Subtract(ptTop, ptBottom).ToREXxyz();
                        // A line shorter than EpsilonLength is not added, but IS_LINE is still
                        // returned; the empty curve list then stops RunMain.
                        if (Geo.GetLength(diffVector) > Geo.EpsilonLength)
                        {
                            Autodesk.Revit.DB.Line line = Autodesk.Revit.DB.Line.CreateBound(ptBottom, ptTop);
                            curves.Add(line);
                        }

                        return REXCurveType.IS_LINE;
                    }

                    return REXCurveType.NULL;
                }

                // Curve-located columns, such as slanted ones, use the base class's handling.
                return base.GetDrivingCurveLocationBased(element, curves);
            }
        }

        /// <summary>
        /// Beam analyser: it fills the inherited fields from a framing instance, with start and end
        /// points placed on the transform's local X axis.
        /// </summary>
        private class REXBeam : REXElement
        {
            public REXBeam(Autodesk.Revit.DB.Element familyInst, Autodesk.Revit.DB.Document doc)
                : base(familyInst, doc)
            {
                // Tags the element as a beam before analysis.
                this.m_typeElement = REXElementType.BEAM;
            }

            public REXElement RunModel(
                Options geoOptions,
                FamilyInstance fInstance, 
                REXAnalizeType analizeType,
                bool originalGeometry)
            {
                // Forwards with skipAnalyticalProfile = false.
                return RunModel(geoOptions, fInstance, analizeType, false, originalGeometry);
            }

            public REXElement RunModel(
                Options geoOptions, 
                FamilyInstance fInstance, 
                REXAnalizeType analizeType,
                bool skipAnalyticalProfile,
                bool originalGeometry)
            {
                // The analysis type is stored before geometry is read.
                this.m_anlizeType = analizeType;

                SweptProfile aprofile = null;

                try
                {
                    // As for columns, the swept profile is only read when original geometry is not
                    // wanted, and its exceptions are swallowed.
                    if (!originalGeometry)
                    {
                        aprofile = fInstance.GetSweptProfile();
                    }
                }
                catch
                {
                }

                // Chooses the solid path or the swept-profile path.
                if (aprofile == null || skipAnalyticalProfile)
                {
                    return RunMain(geoOptions, originalGeometry);
                }

                if (aprofile != null)
                {
                    return RunMain(geoOptions, aprofile, originalGeometry);
                }

                return null;
            }

            private REXElement RunMain(Options geoOptions, bool originalGeometry)
            {
                // The roles are the opposite of the column's: geoElem2 (flag false) is analysed,
                // and geoElem1 (flag true) goes to SetGeometryStartEnd.
                var geoElem1 = this.get_Geometry(geoOptions, true);
                var geoElem2 = this.get_Geometry(geoOptions, false);

                if (null != geoElem2)
                {
                    // Counts the analysed geometry; an empty one returns null.
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem2)
                    {
                        num++;
                    }

                    if (num == 0)
                    {
                        return null;
                    }

                    // arguments
                    bool checkTransform_ = false;
                    TransformRvt transform = null;
                    var faces = new List<Face[]>();
                    var loclines = new List<Autodesk.Revit.DB.Curve>();

                    // In original-geometry mode both reads are combined, with geoElem2 as the
                    // primary.
                    if (originalGeometry)
                    {
                        this.m_typeCurveObj = GetOriginalGeomElement(
                            geoElem2,
                            geoElem1,
                            loclines,
                            faces,
                            ref transform,
                            ref checkTransform_,
                            true);
                    }
                    else
                    {
                        this.m_typeCurveObj = GetGeomElement(geoElem2, loclines, faces, ref transform, ref checkTransform_, true);
                    }


                    // The box is built here from the faces, either as local or through the
                    // transform, before the completeness check below.
                    if (checkTransform_)
                    {
                        // Save in REXElement contanier (bounding box - region)
                        this.m_Box = GetBox(faces);
                    }
                    else
                    {
                        // Save in REXElement contanier (bounding box - region)
                        this.m_Box = GetBox(faces, transform);
                    }

                    // Transform, faces and curves are all required to go on.
                    if (transform == null || faces.Count == 0 || loclines.Count == 0) return null;

                    // Case: Arc !CIRCULAR
                    if (this.m_typeCurveObj == REXCurveType.IS_ARC)
                    {
                        // Arc beams use the arc from the location curves, cut at the arc middle.
                        Autodesk.Revit.DB.Arc arc = GetArc(loclines);

                        var section = GetSectionListForSolid(faces, arc, transform, checkTransform_);

                        if (section.Size > 2)
                        {
                            if (this.CreateGeomSection(section, Geometry.REXSectionTypeCut.BASE))
                            {
                                // Projects the driving-line ends onto the transform's local X axis
                                // and returns them to global. Example: local start (2, 0.3, -0.5)
                                // becomes (2,0,0).
                                CreateRealPoint2Global(loclines, transform);
                                // The new origin is the start point with its local Z dropped,
                                // using the old axes.
                                this.m_transform = CreateTransform(transform);

                                // The base section frame is re-oriented by ReplaceTransformAixsZ
                                // and then ReplaceTransformAixsX, in that order.
                                this.m_sectionBase.transformFace = ReplaceTransformAixsZ(this.m_sectionBase.transformFace);
                                this.m_sectionBase.transformFace = ReplaceTransformAixsX(this.m_sectionBase.transformFace);

                                // Save in REXElement contanier (bounding box - region)
                                this.m_Box = Transform2Local(this.m_Box, transform, this.m_transform);
                                // Points are global, so only the local conversion into the new
                                // transform is applied.
                                this.m_EndPoint = Transform2Local(this.m_EndPoint, this.m_transform);
                                this.m_StartPoint = Transform2Local(this.m_StartPoint, this.m_transform);

                                // Create class REXElementArc (data container for arc geometry for rex)
                                var elemArc = new REXElementArc(this);
                                // The center is stored in the element's new local frame.
                                var center = REXGeometryRvt.TransformSinglePt2Local(arc.Center, m_transform);

                                elemArc.rvtCenterPoint = center;
                                elemArc.radius = arc.Radius;
                                elemArc.Length = arc.Length;                                
                                elemArc.sideOrient = GetOrientSetionArc(arc);

                                // Uses the second geometry read, with the original transform.
                                SetGeometryStartEnd(geoElem1, transform);

                                return elemArc; // Return REXElementArc
                            }
                        }
                    }
                    else // Cases: Line and Other
                    {
                        // Non-arc beams cut the solid using the box; the middle cut is cleaned by
                        // GetMiddleProfile.
                        var section = GetSectionListForSolid(faces, m_Box, transform, checkTransform_, geoOptions);

                        if (section.Size > 2)
                        {
                            // Fills the base section; a failure ends the analysis with null.
                            if (this.CreateGeomSection(section, Geometry.REXSectionTypeCut.BASE))
                            {
                                // Same projection of the driving-line ends onto the local X axis
                                // as in the arc case.
                                CreateRealPoint2Global(loclines, transform);
                                this.m_transform = CreateTransform(transform);

                                // The same two-step re-orientation of the base frame as in the arc
                                // case.
                                this.m_sectionBase.transformFace = ReplaceTransformAixsZ(this.m_sectionBase.transformFace);
                                this.m_sectionBase.transformFace = ReplaceTransformAixsX(this.m_sectionBase.transformFace);

                                // Save in REXElement contanier (bounding box - region)
                                this.m_Box = Transform2Local(this.m_Box, transform, m_transform);
                                this.m_EndPoint = Transform2Local(this.m_EndPoint, m_transform);
                                this.m_StartPoint = Transform2Local(this.m_StartPoint, m_transform);

                                // Called after the transform, with the second geometry read.
                                SetGeometryStartEnd(geoElem1, transform);

                                if (this.m_typeCurveObj == REXCurveType.IS_LINE)
                                {                                    
                                    // Straight beams become a line copy; other types return this.
                                    return new REXElementLine(this);
                                }

                                return this;
                            }
                        }
                    }
                }

                return null;
            }

            private REXElement RunMain(Options geoOptions, SweptProfile aprofile, bool originalGeometry)
            {
                // geoElem2 (flag true) goes to SetGeometryStartEnd; geoElem1 (flag false) is
                // counted and analysed.
                var geoElem2 = this.get_Geometry(geoOptions, true);
                var geoElem1 = this.get_Geometry(geoOptions, false);

                if (null != geoElem2)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem1)
                    {
                        num++;
                    }

                    if (num == 0)
                    {
                        return null;
                    }

                    bool checkTransform_ = false;
                    TransformRvt transform = null;
                    var faces = new List<Face[]>();
                    var loclines = new List<Autodesk.Revit.DB.Curve>();

                    if (originalGeometry)
                    {
                        this.m_typeCurveObj = GetOriginalGeomElement(
                            geoElem1,
                            geoElem2,
                            loclines,
                            faces,
                            ref transform,
                            ref checkTransform_,
                            true);
                    }
                    else
                    {
                        this.m_typeCurveObj = GetGeomElement(geoElem1, loclines, faces, ref transform, ref checkTransform_, true);
                    }

                    // The profile path still needs a transform, faces and curves for the box and
                    // the points.
                    if (transform == null || faces.Count == 0 || loclines.Count == 0) return null;

                    // Bounding box for this element will be changed after transformation by using a driving line
                    if (checkTransform_)
                    {
                        // Save in REXElement contanier (bounding box - region)
                        this.m_Box = GetBox(faces);
                    }
                    else
                    {
                        // Save in REXElement contanier (bounding box - region)
                        this.m_Box = GetBox(faces, transform);
                    }

                    // The section outline comes from the swept profile.
                    var section = GetSectionForProfile(aprofile, transform, geoOptions);
                    if (section.Size > 2)
                    {
                        if (this.CreateGeomSection(section, Geometry.REXSectionTypeCut.BASE))
                        {
                            // On this path the start and end points come from the swept profile's
                            // driving curve instead of the location curves.
                            CreateRealPoint2Global(aprofile, transform);
                            // The origin is tied to the driving curve's start X and Z.
                            this.m_transform = CreateTransform(transform, aprofile);

                            // Same two-step re-orientation of the base section frame.
                            this.m_sectionBase.transformFace = ReplaceTransformAixsZ(this.m_sectionBase.transformFace);
                            this.m_sectionBase.transformFace = ReplaceTransformAixsX(this.m_sectionBase.transformFace);

                            // Save in REXElement contanier (bounding box - region)
                            this.m_Box = Transform2Local(this.m_Box, transform, this.m_transform);
                            // Global points are converted into the new local frame.
                            this.m_EndPoint = Transform2Local(this.m_EndPoint, this.m_transform);
                            this.m_StartPoint = Transform2Local(this.m_StartPoint, this.m_transform);

                            // Runs after the transform, with the original transform.
                            this.SetGeometryStartEnd(geoElem2, transform);

                            if (this.m_typeCurveObj == REXCurveType.IS_ARC)
                            {
                                // The arc still comes from the location curves, while the start
                                // and end points come from the driving curve.
                                Autodesk.Revit.DB.Arc arc = GetArc(loclines);
                  
                                var elemArc = new REXElementArc(this);
                                var center = Transform2Local(arc.Center, m_transform);

                                elemArc.rvtCenterPoint = center;
                                elemArc.radius = arc.Radius;
                                elemArc.Length = arc.Length;                                
                                elemArc.sideOrient = GetOrientSetionArc(arc);

                                return elemArc;
                            }

                            if (this.m_typeCurveObj == REXCurveType.IS_LINE)
                            {
                                return new REXElementLine(this);
                            }

                            return this;
                        }
                    }
                }

                return null;
            }

            private Autodesk.Revit.DB.XYZArray GetSectionForProfile(SweptProfile aprofile, TransformRvt transform, Options geoOptions)
            {
                // Reads the Profile out of the swept profile; the other two parameters play no
                // part. Without a profile an empty array is returned.
                Autodesk.Revit.DB.Profile prof = aprofile.GetSweptProfile();
                if (null != prof)
                {
                    return base.GetSectionForProfile(prof);
                }

                return new Autodesk.Revit.DB.XYZArray();
            }

            private Autodesk.Revit.DB.XYZArray GetSectionListForSolid(List<Face[]> faces, Arc arc, TransformRvt transform, bool localCoord)
            {
                // At least three cuts are needed; entry 2 is cleaned by GetMiddleProfile.
                var main = base.GetSectionListForSolid(faces, arc, transform, localCoord);
                if (main.Count >= 3)
                {
                    return this.GetMiddleProfile(main[2]); // base
                }

                return new XYZArray();
            }

            private Autodesk.Revit.DB.XYZArray GetSectionListForSolid(
                List<Face[]> faces, 
                XYZArray boxLoc, 
                TransformRvt transform, 
                bool localCoord,
                Options geoOptions)
            {
                // Same selection as the arc overload: entry 2 cleaned, or empty when fewer than
                // three cuts exist.
                var main = base.GetSectionListForSolid(faces, boxLoc, transform, localCoord);
                if (main.Count >= 3)
                {
                    return this.GetMiddleProfile(main[2]); // base
                }

                return new XYZArray();
            }

            private Autodesk.Revit.DB.XYZArray Transform2Local(
                Autodesk.Revit.DB.XYZArray array,
                TransformRvt oldTransf,
                TransformRvt newTransf)
            {
                // Old local to global, then global to new local; the steps must run in this order.
                var oldPts = REXGeometryRvt.TransformManyPt2Global(array, oldTransf);
                var newPts = REXGeometryRvt.TransformManyPt2Local(oldPts, newTransf);

                return newPts;
            }

            private XYZ Transform2Local(XYZ pt, TransformRvt newTransf)
            {
                // The point is already global.
                return REXGeometryRvt.TransformSinglePt2Local(pt, newTransf);
            }

            /// <summary>
            /// Returns opsition of point base on driving line
            /// </summary>
            /// <param name="drivingLine">Driving line</param>
            /// <param name="transform">Transform</param>
            private void CreateRealPoint2Global(
                List<Autodesk.Revit.DB.Curve> drivingLine, TransformRvt transform)
            {
                Autodesk.Revit.DB.XYZ startPoint, endPoint;
                Autodesk.Revit.DB.XYZ startPointLocal, endPointLocal;

                // The first curve's start and the last curve's end bound the whole driving line.
                startPoint = drivingLine[0].GetEndPoint(0);
                endPoint = drivingLine[drivingLine.Count - 1].GetEndPoint(1);

                startPointLocal = REXGeometryRvt.TransformSinglePt2Local(startPoint, transform);
                endPointLocal = REXGeometryRvt.TransformSinglePt2Local(endPoint, transform);

                // Local Y and Z are both zeroed, so the points sit on the transform's X axis
                // through its origin.
                startPointLocal = new XYZ(startPointLocal.X, 0, 0);
                endPointLocal = new XYZ(endPointLocal.X, 0, 0);
                startPoint = startPointLocal;
                endPoint = endPointLocal;

                // Back to global, because the caller converts these points into the new transform
                // afterwards.
                m_StartPoint = REXGeometryRvt.TransformSinglePt2Global(startPoint, transform);
                m_EndPoint = REXGeometryRvt.TransformSinglePt2Global(endPoint, transform);
            }

            private void CreateRealPoint2Global(
                SweptProfile aprofile, TransformRvt transform)
            {
                // The driving curve of the swept profile gives the two end points.
                var line = aprofile.GetDrivingCurve();
                var startPoint = line.GetEndPoint(0);
                var endPoint = line.GetEndPoint(1);

                var startPointLocal = REXGeometryRvt.TransformSinglePt2Local(startPoint, transform);
                var endPointLocal = REXGeometryRvt.TransformSinglePt2Local(endPoint, transform);

                // Unlike the location-curve version, local Z is kept and only Y is zeroed.
                // Example: local (3, 0.2, 1.5) becomes (3, 0, 1.5).
                startPointLocal = new XYZ(startPointLocal.X, 0, startPointLocal.Z);
                endPointLocal = new XYZ(endPointLocal.X, 0, endPointLocal.Z);
                startPoint = startPointLocal;
                endPoint = endPointLocal;

                // Stored in global coordinates for the later local conversion.
                m_StartPoint = REXGeometryRvt.TransformSinglePt2Global(startPoint, transform);
                m_EndPoint = REXGeometryRvt.TransformSinglePt2Global(endPoint, transform);
            }

            private TransformRvt CreateTransform(TransformRvt transform)
            {
                // m_StartPoint must already be set by CreateRealPoint2Global.
                var startPointLocal = REXGeometryRvt.TransformSinglePt2Local(m_StartPoint, transform);

                // Dropping local Z places the origin at the start point's X and Y on the old
                // transform's XY plane.
                startPointLocal = new XYZ(startPointLocal.X, startPointLocal.Y, 0);

                var startPointGlobal =
                    REXGeometryRvt.TransformSinglePt2Global(startPointLocal, transform);

                // The axes are reused unchanged, so only the origin moves.
                var newTransf = new TransformRvt()
                {
                    BasisX = transform.BasisX,
                    BasisY = transform.BasisY,
                    BasisZ = transform.BasisZ,
                    Origin = startPointGlobal,
                };

                return newTransf;
            }

            private TransformRvt CreateTransform(TransformRvt transform, SweptProfile aprofile)
            {
                // The swept profile's driving curve start supplies the origin's global X and Z.
                var driveLinePoint = aprofile.GetDrivingCurve().GetEndPoint(0);

                var startPointLocal = REXGeometryRvt.TransformSinglePt2Local(m_StartPoint, transform);

                startPointLocal = new XYZ(startPointLocal.X, startPointLocal.Y, 0);

                var startPointGlobal =
                    REXGeometryRvt.TransformSinglePt2Global(startPointLocal, transform);
                // Global X and Z are replaced by those of the driving curve start, and Y is kept
                // from the projected start. Example: projected (4,7,0) with curve start (5,1,2)
                // gives (5,7,2).
                startPointGlobal = new XYZ(driveLinePoint.X, startPointGlobal.Y, driveLinePoint.Z);

                var newTransf = new TransformRvt()
                {
                    BasisX = transform.BasisX,
                    BasisY = transform.BasisY,
                    BasisZ = transform.BasisZ,
                    Origin = startPointGlobal,
                };

                return newTransf;
            }

            private XYZArray GetMiddleProfile(XYZArray MianFace)
            {
                var arr = new XYZArray();

                // Fewer than three points cannot form a section, so an empty array is returned.
                if (MianFace.Size < 3)
                {
                    return arr;
                }

                var arrBox = new XYZArray(
                    REXGeometryRvt.GetBoundaryBox(
                    MianFace));

                // Points are copied through AddPt before reordering, leaving the input array
                // unchanged.
                for (int i = 0; i < MianFace.Size; i++)
                {
                    var pti = MianFace[i];
                    AddPt(pti, arr);
                }

                // The result is oriented clockwise first and then reordered against its bounding
                // box.
                OrientSectionClockWise(arr);
                OrderSectionDueToBoundingBox(arr);
                return arr;
            }
        }

        /// <summary>
        /// Wall analyser: it builds base, top, width and along sections for system walls from an
        /// analytical model, or for wall-category instances from solid geometry.
        /// </summary>
        private class REXWall : REXElement
        {
            public REXWall(Autodesk.Revit.DB.Element familyInst, Autodesk.Revit.DB.Document doc)
                : base(familyInst, doc)
            {
                // Tags the element as a wall.
                m_typeElement = REXElementType.WALL;
            }

            public REXElement RunModel(Options geoOptions, Wall fInstance, REXAnalizeType analizeType, bool analyzeInstance)
            {
                // Stored before any geometry work.
                m_anlizeType = analizeType;

                AnalyticalModel aModel = null;
                try
                {
                    // Exceptions are swallowed. A wall without an analytical model gives null
                    // rather than a solid-only result.
                    aModel = fInstance.GetAnalyticalModel();
                }
                catch
                {
                }

                if (aModel != null)
                {
                    return RunMain(geoOptions, fInstance, aModel, analyzeInstance);
                }

                return null;
            }

            public REXElement RunModel(Options geoOptions, FamilyInstance fInstance, REXAnalizeType analizeType)
            {
                m_anlizeType = analizeType;
                // Wall-category family instances skip the analytical model and go straight to the
                // solid path.
                return RunMain(geoOptions);
            }

            private REXElement RunMain(Options geoOptions, Wall fInstance, AnalyticalModel aModel, bool analyzeInstance)
            {
                // The geometry is read with the flag false.
                var geoElem = get_Geometry(geoOptions, false);
                if (null != geoElem)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        num++;
                    }

                    if (num == 0) return null;

                    bool checkTransform_ = false;

                    var faces = new List<Face[]>();
                    var loclines = new List<Autodesk.Revit.DB.Curve>();

                    // This overload takes analyzeInstance instead of ref transform arguments, so
                    // checkTransform_ keeps its initial value.
                    m_typeCurveObj = GetGeomElement(geoElem, loclines, faces, analyzeInstance, true);
                    // Curves and faces are both needed.
                    if (loclines.Count == 0 || faces.Count == 0) return null;

                    // Analytical model created with a driving line
                    var locLine = fInstance.Location as LocationCurve;
                    if (locLine != null)
                    {
                        // The transform follows the wall's location curve when there is one;
                        // otherwise it is built from the analysed curves.
                        m_transform = CreateTransformFromCurve(locLine.Curve);
                    }
                    else
                    {
                        m_transform = CreateTransformFromCurves(loclines);
                    }

                    // A straight location curve forces the curve type to IS_LINE, whatever the
                    // geometry analysis returned.
                    if (locLine.Curve as Autodesk.Revit.DB.Line != null)
                        m_typeCurveObj = REXCurveType.IS_LINE;

                    if (m_typeCurveObj == REXCurveType.IS_ARC)
                    {
                        if (checkTransform_) m_Box = GetBox(faces);
                        else m_Box = GetBox(faces, m_transform);

                        // Arc walls take their arc from the analysed curves.
                        Autodesk.Revit.DB.Arc arc = GetArc(loclines);
                        
                        // Sets start and end from the arc's ends, both at the box's mid height.
                        CreateRealPoint(m_Box, arc, m_transform);

                        // The base list holds cuts in this order: 0 base, 1 top, 2 width, 3 along.
                        var section = GetSectionListForSolid(faces, arc, m_transform, checkTransform_);

                        if (section.Count >= 3)
                        {
                            // Base and top cuts are replaced by their bounding rectangles.
                            section[0] = CorrectedSect(section[0]);
                            section[1] = CorrectedSect(section[1]);

                            // Create a section in the middle of the arc
                            if (section[2].Size == 0)
                            {
                                // If the solid gave no width cut, one is built from the base and
                                // top rectangles and the box height.
                                section[2] = CorrectedSectWidth(section[0], section[1]);
                            }

                            // The along cut is always rebuilt from the base rectangle's X span and
                            // the width cut's Y span.
                            section[3] = CorrectedSectLong(section[0], section[2]);
                           
                            // All four sections must be created. && stops at the first failure,
                            // which leaves the later sections unbuilt and ends in null.
                            if (CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                                CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP) &&
                                CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH) &&
                                CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG))
                            {
                                // The along frame gets its X axis replaced; the width frame gets Z
                                // and then X, in that order.
                                this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                this.m_sectionWidth.transformFace = ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);
                                this.m_sectionWidth.transformFace = ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                // Base and top frames are moved to the box's bottom and top
                                // heights.
                                this.CorrectedFace(this.m_sectionBase, m_Box[0]);
                                this.CorrectedFace(this.m_sectionTop, m_Box[1]);

                                var elemArc = new REXElementArc(this);
                                // The center is made local and its Z dropped, so it lies in the
                                // transform's base plane.
                                var driveCenter = REXGeometryRvt.TransformSinglePt2Local(arc.Center, m_transform);
                                driveCenter = new XYZ(driveCenter.X, driveCenter.Y, 0);

                                elemArc.rvtCenterPoint = driveCenter;
                                elemArc.radius = arc.Radius;
                                elemArc.Length = arc.Length;                                
                                elemArc.sideOrient = GetOrientSetionArc(arc);

                                return elemArc;
                            }
                        }
                    }
                    else
                    {
                        // Straight walls refine the location-based transform using the solid
                        // faces.
                        m_transform = CreateTransformFromSolid(faces, m_transform);

                        if (checkTransform_) m_Box = GetBox(faces);
                        else m_Box = GetBox(faces, m_transform);

                        // Start and end are taken from the box: X extent, at mid width and mid
                        // height.
                        CreateRealPoint(m_Box);
                        
                        // analyzeInstance chooses solid cuts (true) or sections derived only from
                        // the box (false).
                        var section = analyzeInstance
                            ? this.GetSectionListForSolid(faces, m_Box, m_transform, checkTransform_) 
                            : this.GetSectionListForBox(m_Box);

                        // Four cuts are required here because entry 3 is overwritten below.
                        if (section.Count >= 4)
                        {
                            section[0] = CorrectedSect(section[0]);
                            section[1] = CorrectedSect(section[1]);

                            // Create a section in the middle of the arc
                            if (section[2].Size == 0)
                            {
                                // A missing width cut is built from base and top.
                                section[2] = CorrectedSectWidth(section[0], section[1]);
                            }

                            // The along cut is rebuilt from the base and width cuts.
                            section[3] = CorrectedSectLong(section[0], section[2]);
                            
                            // All four must succeed, in order.
                            if (CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                                CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP) &&
                                CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH) &&
                                CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG))
                            {
                                this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                this.m_sectionWidth.transformFace = ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);
                                this.m_sectionWidth.transformFace = ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                // Base and top frames are moved to the box heights.
                                this.CorrectedFace(this.m_sectionBase, m_Box[0]);
                                this.CorrectedFace(this.m_sectionTop, m_Box[1]);

                                if (this.m_typeCurveObj == REXCurveType.IS_LINE)
                                {                                    
                                    // Straight walls become a line copy; other types return this.
                                    return new REXElementLine(this);
                                }

                                return this;
                            }                            
                        }
                    }
                }

                return null;
            }

            private REXElement RunMain(Options geoOptions)
            {
                // Solid-only path for wall-category instances.
                var geoElem = this.get_Geometry(geoOptions, false);
                if (null != geoElem)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        num++;
                    }

                    if (num == 0) return null;

                    var faces = new List<Face[]>();
                    var loclines = new List<Autodesk.Revit.DB.Curve>();

                    bool checkTransform_ = false;
                    // The two true arguments are passed the same way as by the system-wall path
                    // when analyzeInstance is true.
                    this.m_typeCurveObj = this.GetGeomElement(geoElem, loclines, faces, true, true);
                    // A NULL curve type also ends the analysis here.
                    if (loclines.Count == 0 || faces.Count == 0 ||
                        this.m_typeCurveObj == REXCurveType.NULL) return null;

                    // The transform comes from the analysed curves, because no location curve is
                    // read on this path.
                    this.m_transform = CreateTransformFromCurves(loclines);

                    if (this.m_typeCurveObj == REXCurveType.IS_ARC)
                    {
                        // Save in REXElement contanier (bounding box - region is created with face info)
                        this.m_Box = GetBox(faces, m_transform);

                        Autodesk.Revit.DB.Arc arc = GetArc(loclines);
                        // Start and end come from the arc ends at mid box height.
                        CreateRealPoint(m_Box, arc, m_transform);
                        var section = this.GetSectionListForSolid(faces, arc, this.m_transform, checkTransform_);

                        if (section.Count >= 3)
                        {
                            // Base and top are reduced to rectangles.
                            section[0] = CorrectedSect(section[0]);
                            section[1] = CorrectedSect(section[1]);

                            // Create a section in the middle of the arc
                            if (section[2].Size == 0)
                            {
                                section[2] = CorrectedSectWidth(section[0], section[1]);
                            }

                            // The along cut is rebuilt from base and width.
                            section[3] = CorrectedSectLong(section[0], section[2]);
                            
                            // All four sections are required.
                            if (this.CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                                this.CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP) &&
                                this.CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH) &&
                                this.CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG))
                            {
                                this.m_sectionLong.transformFace = this.ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                this.m_sectionWidth.transformFace = this.ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);
                                this.m_sectionWidth.transformFace = this.ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                this.CorrectedFace(this.m_sectionBase, m_Box[0]);
                                this.CorrectedFace(this.m_sectionTop, m_Box[1]);

                                var elemArc = new REXElementArc(this);
                                // The center is local with its Z dropped.
                                var driveCenter = REXGeometryRvt.TransformSinglePt2Local(arc.Center, this.m_transform);
                                driveCenter = new XYZ(driveCenter.X, driveCenter.Y, 0);                          

                                elemArc.rvtCenterPoint = driveCenter;
                                elemArc.radius = arc.Radius;
                                elemArc.Length = arc.Length;                                
                                elemArc.sideOrient = GetOrientSetionArc(arc);

                                return elemArc;
                            }
                        }
                    }
                    else
                    {
                        // Straight instances refine the curve-based transform using the faces.
                        this.m_transform = CreateTransformFromSolid(faces, m_transform);
                        this.m_Box = GetBox(faces, this.m_transform);

                        // Start and end come from the box.
                        CreateRealPoint(m_Box);

                        // Sections come from the box only; solid cuts are not used on this path.
                        var section = this.GetSectionListForBox(m_Box);

                        if (section.Count >= 4)
                        {
                            section[0] = CorrectedSect(section[0]);
                            section[1] = CorrectedSect(section[1]);

                            // Create a section in the middle of the arc
                            if (section[2].Size == 0)
                            {
                                section[2] = CorrectedSectWidth(section[0], section[1]);
                            }

                            // The along cut is rebuilt from base and width.
                            section[3] = CorrectedSectLong(section[0], section[2]);

                            // All four sections are required.
                            if (CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                               CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP) &&
                               CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH) &&
                               CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG))
                            {
                                this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                this.m_sectionWidth.transformFace = ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);
                                this.m_sectionWidth.transformFace = ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                this.CorrectedFace(this.m_sectionBase, m_Box[0]);
                                this.CorrectedFace(this.m_sectionTop, m_Box[1]);

                                if (this.m_typeCurveObj == REXCurveType.IS_LINE)
                                {                                    
                                    // Straight walls become a line copy.
                                    return new REXElementLine(this);
                                }

                                return this;
                            }
                        }
                    }
                }

                return null;
            }

            /// <summary>
            /// Create vector from 2 XYZ bounding boxes
            /// </summary>
            /// <param name="PtBox">Bounding box</param> 
            private void CreateRealPoint(XYZArray PtBox)
            {
                // Clones the two box corners before they are rebuilt.
                var ptMin = PtBox[0].Clone();
                var ptMax = PtBox[1].Clone();

                // Start is the first corner's X at mid Y and mid Z. Example: box
                // (0,0,0)-(10,0.3,3) gives start (0,0.15,1.5).
                ptMin = new XYZ(ptMin.X, ptMin.Y + ((ptMax.Y - ptMin.Y) / 2), ptMin.Z + ((ptMax.Z - ptMin.Z) / 2));
                // End takes the second corner's X and reuses the start's mid values, giving
                // (10,0.15,1.5) in that example.
                ptMax = new XYZ(ptMax.X, ptMin.Y, ptMin.Z);

                this.m_StartPoint = ptMin;
                this.m_EndPoint = ptMax;
            }

            /// <summary>
            /// Create vector from 2 XYZ bounding boxes
            /// </summary>
            /// <param name="PtBox">Bounding box</param> 
            private void CreateRealPoint(XYZArray PtBox, Autodesk.Revit.DB.Arc arc, TransformRvt transform)
            {
                // The arc ends are taken into the wall's local frame.
                var ptMin = REXGeometryRvt.TransformSinglePt2Local(arc.GetEndPoint(0), transform);
                var ptMax = REXGeometryRvt.TransformSinglePt2Local(arc.GetEndPoint(1), transform);

                // Z is first set to the box bottom for the start and the box top for the end.
                ptMin = new XYZ(ptMin.X, ptMin.Y, PtBox[0].Z);
                ptMax = new XYZ(ptMax.X, ptMax.Y, PtBox[1].Z);
                // Both points are then set to the mid height. Example: box Z 0 to 3 gives Z 1.5
                // for both.
                ptMin = new XYZ(ptMin.X, ptMin.Y, ptMin.Z + ((ptMax.Z - ptMin.Z) / 2));
                ptMax = new XYZ(ptMax.X, ptMax.Y, ptMin.Z);

                this.m_StartPoint = ptMin;
                this.m_EndPoint = ptMax;
            }

            private void CorrectedFace(ParamSection parmSect, XYZ pt)
            {
                // Null sections are skipped; otherwise the frame origin takes the given point's Z
                // and keeps its X and Y.
                if (parmSect != null)
                {
                    parmSect.transformFace.Origin = new XYZ(
                        parmSect.transformFace.Origin.X,
                        parmSect.transformFace.Origin.Y,
                        pt.Z);
                }
            }

            private XYZArray CorrectedSect(XYZArray sect)
            {
                // An empty section is returned as it is.
                if (sect.Size > 0)
                {
                    // The section is replaced in place by its bounding rectangle.
                    var arr = REXGeometryRvt.GetBoundaryBox(sect);
                    sect.Clear();

                    // Exttrude the rectangle to the left and ringt
                    var pt1 = new XYZ(arr[0].X, arr[1].Y, 0);
                    var pt2 = new XYZ(arr[1].X, arr[0].Y, 0);

                    sect.Append(arr[0]);
                    sect.Append(pt1);
                    sect.Append(arr[1]);
                    sect.Append(pt2);
                    sect.Append(arr[0]);
                }

                return sect;
            }

            private XYZArray CorrectedSectLong(XYZArray sectBot, XYZArray sectWidth)
            {
                var arr = new XYZArray();
                // Both inputs must be non-empty; otherwise an empty array is returned.
                if (sectBot.Size > 0 && sectWidth.Size > 0)
                {
                    var boundingCur = REXGeometryRvt.GetBoundaryBox(sectWidth);

                    // X comes from points 0 and 2 of the base rectangle, which CorrectedSect
                    // leaves at opposite corners; Y comes from the width cut's bounding box.
                    // Example: base X 0 to 2 and width Y 0 to 3 give the rectangle (0,0)-(2,3).
                    var pt1 = new XYZ(sectBot[0].X, boundingCur[0].Y, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(sectBot[0].X, boundingCur[1].Y, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(sectBot[2].X, boundingCur[1].Y, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(sectBot[2].X, boundingCur[0].Y, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(sectBot[0].X, boundingCur[0].Y, 0);
                    arr.Append(pt1);
                }

                return arr;
            }

            private XYZArray CorrectedSectWidth(XYZArray sectBot, XYZArray sectTop)
            {
                var arr = new XYZArray();
                // Both inputs must be non-empty, and m_Box must already be set because its heights
                // are read.
                if (sectBot.Size > 0 && sectTop.Size > 0)
                {
                    var boundingCur0 = REXGeometryRvt.GetBoundaryBox(sectBot);
                    var boundingCur1 = REXGeometryRvt.GetBoundaryBox(sectTop);

                    // The new X is the base and top Y extent and the new Y is the box height.
                    // Example: Y 0 to 0.3 and Z 0 to 3 give (0,0),(0.3,0),(0.3,3),(0,3),(0,0).
                    var pt1 = new XYZ(boundingCur0[0].Y, m_Box[0].Z, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(boundingCur0[1].Y, m_Box[0].Z, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(boundingCur1[1].Y, m_Box[1].Z, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(boundingCur1[0].Y, m_Box[1].Z, 0);
                    arr.Append(pt1);

                    pt1 = new XYZ(boundingCur0[0].Y, m_Box[0].Z, 0);
                    arr.Append(pt1);
                }

                return arr;
            }
        }

        /// <summary>
        /// Foundation analyser for isolated family instances, wall foundations, and instances with
        /// no usable point.
        /// </summary>
        private class REXFoundation : REXElement
        {
            public REXFoundation(Autodesk.Revit.DB.Element familyInst, Autodesk.Revit.DB.Document doc)
                : base(familyInst, doc)
            {
                // Tags the element as a foundation.
                m_typeElement = REXElementType.FOUNDATION;
            }

            public REXElement RunModel(Options geoOptions, FamilyInstance fInstance, REXAnalizeType analizeType)
            {
                m_anlizeType = analizeType;

                AnalyticalModel aModel = null;
                try
                {
                    // Exceptions are swallowed and leave the model null.
                    aModel = fInstance.GetAnalyticalModel();
                }
                catch
                {
                }

                XYZ pt = null;
                if (aModel != null)
                {
                    // A model whose GetPoint throws leaves pt null, and the location point is not
                    // tried in that case.
                    try
                    {
                        // Concrete foundation only, has analytical points
                        pt = aModel.GetPoint();
                    }
                    catch
                    {
                    }                    
                }
                else if (m_familyInst.Location is LocationPoint)
                {
                    // Without an analytical model, a point-located instance supplies its insertion
                    // point.
                    var p = m_familyInst.Location as LocationPoint;
                    pt = p.Point;
                }

                if (pt != null)
                {
                    // A known point leads to the point-based path; otherwise the solid fallback
                    // runs.
                    return RunMainPointBased(geoOptions, pt);
                }

                return RunMain(geoOptions);
            }

            public REXElement RunModel(Options geoOptions, WallFoundation fInstance, REXAnalizeType analizeType)
            {
                m_anlizeType = analizeType;

                AnalyticalModel aModel = null;
                try
                {
                    // Exceptions are swallowed and leave the model null.
                    aModel = fInstance.GetAnalyticalModel();
                }
                catch
                {
                }

                if (aModel != null)
                {
                    // Wall foundations need an analytical model; without one the result is null.
                    return RunMainCurveBased(geoOptions, aModel);
                }

                return null;
            }

            private REXElement RunMainPointBased(Options geoOptions, XYZ pt)
            {
                // The geometry is read with the flag false.
                var geoElem = this.get_Geometry(geoOptions, false);
                if (null != geoElem)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        num++;
                    }

                    if (num == 0) return null;

                    bool checkTransform_ = false;
                    TransformRvt solidTransform = null;

                    var faces = new List<Face[]>();
                    var loclines = new List<Autodesk.Revit.DB.Curve>();

                    // Only the transform and faces are needed, because the point replaces a
                    // driving line.
                    m_typeCurveObj = this.GetGeomElement(
                        geoElem,
                        loclines,
                        faces,
                        ref solidTransform,
                        ref checkTransform_, true);

                    // Location curves are not required on this path.
                    if (solidTransform == null || faces.Count == 0) return null;

                    // No driving line
                    this.m_transform = solidTransform;

                    // The box is built as local or through the solid transform.
                    if (checkTransform_) m_Box = GetBox(faces);
                    else m_Box = GetBox(faces, m_transform);

                    // The list is expected in order: base, top, width, along.
                    var section = GetSectionListForSolid(faces, m_Box, m_transform, checkTransform_);
                    if (section.Count >= 4)
                    {
                        // Only base and top must succeed; the width and along results are ignored,
                        // so those sections may be missing.
                        if (this.CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                            this.CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP))
                        {
                            this.CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH);
                            this.CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG);

                            // If the section was rotated, the transform is rotated about Z to
                            // match.
                            if (ConvertSectFoundation(section))
                            {
                                this.m_transform = RotateTransformAixsZ(this.m_transform);
                            }

                            // point is the center of the footing, inorder to reconnect make account of the new origin
                            m_StartPoint = Transform2Local(pt, this.m_transform);
                            // Start and end share the point's local XY.
                            m_EndPoint = Transform2Local(pt, this.m_transform);

                            // Z is set to the box bottom and top. Example: local point (1,2) and
                            // box Z 0 to 1.2 give (1,2,0) and (1,2,1.2).
                            m_StartPoint = new XYZ(m_StartPoint.X, m_StartPoint.Y, m_Box[0].Z);
                            m_EndPoint = new XYZ(m_EndPoint.X, m_EndPoint.Y, m_Box[1].Z);

                            // Null checks are needed because width and along creation may have
                            // failed.
                            if (m_sectionLong != null)
                                this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                            if (m_sectionWidth != null)
                            {
                                this.m_sectionWidth.transformFace = ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);
                            }

                            if (m_sectionWidth != null)
                                this.m_sectionWidth.transformFace = ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                            // Base and top frames are moved to the box heights; both sections
                            // exist because they succeeded above.
                            this.CorectedFace(this.m_sectionBase, m_Box[0]);
                            this.CorectedFace(this.m_sectionTop, m_Box[1]);

                            // A point-based footing is always reported as a straight element.
                            this.m_typeCurveObj = REXCurveType.IS_LINE;

                            return new REXElementLine(this);
                        }
                    }
                }
                return null;
            }

            private REXElement RunMainCurveBased(Options geoOptions, AnalyticalModel aModel)
            {
                // The geometry is read with the flag false.
                var geoElem = this.get_Geometry(geoOptions, false);
                if (null != geoElem)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        num++;
                    }

                    if (num == 0) return null;

                    bool checkTransform_ = false;

                    var faces = new List<Face[]>();
                    var loclines = new List<Autodesk.Revit.DB.Curve>();

                    // No need for using the local line, all geometry is in local form
                    this.GetGeomElement(geoElem, loclines, faces, true, true);
                    loclines.Clear();

                    // The driving curve comes from the analytical model; whatever it adds comes
                    // before the raw curves appended next.
                    this.m_typeCurveObj = GetDrivingCurveAnalyticalModelBased(aModel, loclines);

                    // The raw analytical curves are appended, so the list ends with them.
                    loclines.AddRange(aModel.GetCurves(AnalyticalCurveType.RawCurves));
                    if (faces.Count == 0 || loclines.Count == 0) return null;

                    // The transform is built from all collected curves.
                    this.m_transform = this.CreateTransformFromCurves(loclines);

                    if (this.m_typeCurveObj == REXCurveType.IS_ARC)
                    {
                        Autodesk.Revit.DB.Arc arc = GetArc(loclines);

                        // The box is built through the transform, or as local.
                        if (checkTransform_) m_Box = GetBox(faces);
                        else m_Box = GetBox(faces, m_transform);

                        var section = GetSectionListForSolid(faces, arc, this.m_transform, checkTransform_);
                        if (section.Count >= 3)
                        {
                            // Base and top are required; width and along are best effort.
                            if (this.CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                                this.CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP))
                            {
                                this.CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH);
                                this.CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG);

                                // The ends come from the analytical arc, made local.
                                this.m_StartPoint = Transform2Local(arc.GetEndPoint(0), this.m_transform);
                                this.m_EndPoint = Transform2Local(arc.GetEndPoint(1), this.m_transform);

                                if (this.m_sectionLong != null)
                                    this.m_sectionLong.transformFace = this.ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                if (this.m_sectionWidth != null)
                                {
                                    this.m_sectionWidth.transformFace = this.ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);
                                }

                                if (this.m_sectionWidth != null)
                                    this.m_sectionWidth.transformFace = this.ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                // Base and top frames are moved to the box heights.
                                this.CorectedFace(this.m_sectionBase, this.m_Box[0]);
                                this.CorectedFace(this.m_sectionTop, this.m_Box[1]);

                                var elemArc = new REXElementArc(this);
                                // The center is local with its Z dropped.
                                var driveCenter = REXGeometryRvt.TransformSinglePt2Local(arc.Center, this.m_transform);
                                driveCenter = new XYZ(driveCenter.X, driveCenter.Y, 0);

                                elemArc.rvtCenterPoint = driveCenter;
                                elemArc.radius = arc.Radius;
                                elemArc.Length = arc.Length;                                
                                elemArc.sideOrient = GetOrientSetionArc(arc);

                                return elemArc;
                            }
                        }
                    }
                    else
                    {
                        // Straight foundations refine the transform from the faces.
                        m_transform = CreateTransformFromSolid(faces, m_transform);

                        if (checkTransform_) m_Box = GetBox(faces);
                        else m_Box = GetBox(faces, m_transform);

                        List<XYZArray> section = null;
                        // The extra false argument is passed to the base cutter for this path
                        // only.
                        section = this.GetSectionListForSolid(faces, this.m_Box, this.m_transform, checkTransform_, false);

                        if (section.Count >= 4)
                        {
                            // Base and top are required.
                            if (this.CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                                this.CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP))
                            {
                                this.CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH);
                                this.CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG);

                                // Start and end span from the first curve's start to the last
                                // curve's end, made local.
                                this.m_StartPoint = Transform2Local(loclines[0].GetEndPoint(0), m_transform);
                                this.m_EndPoint = Transform2Local(loclines[loclines.Count - 1].GetEndPoint(1), m_transform);

                                // Each of these frame adjustments is guarded, because width and
                                // along may be missing.
                                if (this.m_sectionLong != null)
                                    this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                if (this.m_sectionWidth != null)
                                {
                                    this.m_sectionWidth.transformFace = ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);
                                }

                                if (this.m_sectionWidth != null)
                                    this.m_sectionWidth.transformFace = ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                this.CorectedFace(this.m_sectionBase, m_Box[0]);
                                this.CorectedFace(this.m_sectionTop, m_Box[1]);

                                if (this.m_typeCurveObj == REXCurveType.IS_LINE)
                                {
                                    // Straight foundations become a line copy; other types return
                                    // this.
                                    return new REXElementLine(this);
                                }

                                return this;
                            }
                        }
                    }
                }

                return null;
            }

            private REXElement RunMain(Options geoOptions)
            {
                // Fallback for foundation instances with neither an analytical point nor a
                // location point.
                var geoElem = get_Geometry(geoOptions, false);
                if (null != geoElem)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        num++;
                    }

                    if (num == 0) return null;

                    // Arguments
                    bool checkTransform_ = false;                    
                    Plane pl = null;
                    Autodesk.Revit.DB.Curve curve = null;
                    Autodesk.Revit.DB.Sketch sketch = null;
                    TransformRvt trans = null;

                    var faces = new List<Face[]>();
                    var loclines = new List<Autodesk.Revit.DB.Curve>();
                    // The transform and faces come from the generic geometry reader.
                    this.m_typeCurveObj = this.GetGeomElement(geoElem, loclines, faces, ref trans, ref checkTransform_, true);

                    if (trans != null)
                    {
                        var fInstance = m_familyInst as Autodesk.Revit.DB.FamilyInstance;
                        if (fInstance != null)
                        {                   
                            var family = fInstance.Symbol.Family; 
                            // Not needed, the family is directly founded   
                        }
                    }

                    // The method returns null unless faces exist, a sketch, curve and plane are
                    // set, and the geometry reader reported IS_OTHER.
                    if (faces.Count == 0 || sketch == null ||
                       curve == null || pl == null || this.m_typeCurveObj != REXCurveType.IS_OTHER)
                    {
                        return null;
                    }

                    // The curve's runtime type chooses arc handling or box-based handling.
                    var arc = curve as Autodesk.Revit.DB.Arc;
                    var line = curve as Autodesk.Revit.DB.Line;

                    this.m_transform = this.CreateTransformFromCurve(curve);

                    if (arc != null)
                    {
                        // The curve type is changed from IS_OTHER to IS_ARC here.
                        this.m_typeCurveObj = REXCurveType.IS_ARC; // !!!

                        this.m_Box = GetBox(faces, m_transform);

                        // Arc sections come from the sketch outline in its plane, swept along the
                        // arc.
                        var section = this.GetSectionListForArc(arc, this.GetSectionForSketch(sketch, pl));

                        if (section.Count >= 3)
                        {
                            // Base and top are required.
                            if (this.CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                                this.CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP))
                            {
                                this.CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH);
                                this.CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG);

                                // Ends come from the curve, made local.
                                this.m_StartPoint = Transform2Local(curve.GetEndPoint(0), this.m_transform);
                                this.m_EndPoint = Transform2Local(curve.GetEndPoint(1), this.m_transform);

                                if (this.m_sectionLong != null)
                                    this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                if (this.m_sectionWidth != null)
                                    this.m_sectionWidth.transformFace = ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);

                                if (this.m_sectionWidth != null)
                                    this.m_sectionWidth.transformFace = ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                this.CorectedFace(this.m_sectionBase, this.m_Box[0]);
                                this.CorectedFace(this.m_sectionTop, this.m_Box[1]);

                                var elemArc = new REXElementArc(this);
                                // The center is local with its Z dropped.
                                var driveCenter = REXGeometryRvt.TransformSinglePt2Local(arc.Center, this.m_transform);
                                driveCenter = new XYZ(driveCenter.X, driveCenter.Y, 0);

                                elemArc.rvtCenterPoint = driveCenter;
                                elemArc.Length = arc.Length;
                                elemArc.radius = arc.Radius;                                
                                elemArc.sideOrient = GetOrientSetionArc(arc);

                                return elemArc;
                            }
                        }
                    }
                    else
                    {
                        // Non-arc cases refine the transform from the faces and cut the solid
                        // using the box.
                        this.m_transform = this.CreateTransformFromSolid(faces, this.m_transform);
                        this.m_Box = GetBox(faces, m_transform);

                        var section = this.GetSectionListForSolid(faces, this.m_Box, this.m_transform, false);

                        if (section.Count >= 4)
                        {
                            // Base and top are required.
                            if (this.CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE) &&
                               this.CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP))
                            {
                                this.CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH);
                                this.CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG);

                                this.m_StartPoint = Transform2Local(curve.GetEndPoint(0), this.m_transform);
                                this.m_EndPoint = Transform2Local(curve.GetEndPoint(1), this.m_transform);

                                if (this.m_sectionLong != null)
                                    this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);

                                if (this.m_sectionWidth != null)
                                    this.m_sectionWidth.transformFace = ReplaceTransformAixsZ(this.m_sectionWidth.transformFace);

                                if (this.m_sectionWidth != null)
                                    this.m_sectionWidth.transformFace = ReplaceTransformAixsX(this.m_sectionWidth.transformFace);

                                this.CorectedFace(this.m_sectionBase, this.m_Box[0]);
                                this.CorectedFace(this.m_sectionTop, this.m_Box[1]);

                                // Only a Line curve is relabelled as IS_LINE; other curves stay
                                // IS_OTHER and return this.
                                if (line != null)
                                {
                                    this.m_typeCurveObj = REXCurveType.IS_LINE;
                                    return new REXElementLine(this);
                                }

                                return this;
                            }
                        }
                    }
                }

                return null;
            }

            private bool ConvertSectFoundation(List<XYZArray> section)
            {
                if (sectionBase.Dimens.h < sectionBase.Dimens.b &&
                    sectionBase.type == REXSectionType.I_SECTION)
                {
                    // Base and top are rotated clockwise by 90 degrees.
                    section[0] = REXGeometryRvt.RotateXYClockwiseManyPoints(section[0], System.Math.PI / 2);
                    section[1] = REXGeometryRvt.RotateXYClockwiseManyPoints(section[1], System.Math.PI / 2);

                    // Width and along are swapped to match the rotation.
                    var arr = section[2];
                    section[2] = section[3];
                    section[3] = arr;

                    // All four sections are rebuilt from the rotated lists.
                    this.CreateGeomSection(section[0], Geometry.REXSectionTypeCut.BASE);
                    this.CreateGeomSection(section[1], Geometry.REXSectionTypeCut.TOP);
                    this.CreateGeomSection(section[2], Geometry.REXSectionTypeCut.WIDTH);
                    this.CreateGeomSection(section[3], Geometry.REXSectionTypeCut.ALONG);

                    // Returns true so the caller also rotates the transform.
                    return true;
                }

                return false;
            }

            private void CorectedFace(ParamSection parmSect, XYZ pt)
            {
                // There is no null check; callers pass base and top only after both were created.
                parmSect.transformFace.Origin = new XYZ(
                parmSect.transformFace.Origin.X,
                parmSect.transformFace.Origin.Y,
                pt.Z);
            }

            /// <summary>
            /// Postion of vectors in 3D from base coordinate transforms to local
            /// </summary>
            /// <param name="array">Arrays of vectors</param>
            /// <param name="oldTransf">Current transform</param>
            /// <param name="newTransf">New transform</param>
            /// <returns>XYZArray</returns> 
            private Autodesk.Revit.DB.XYZArray Transform2Local(
                Autodesk.Revit.DB.XYZArray array,
                TransformRvt oldTransf,
                TransformRvt newTransf)
            {
                // Old local to global, then global to new local.
                var oldPts = REXGeometryRvt.TransformManyPt2Global(array, oldTransf);
                var newPts = REXGeometryRvt.TransformManyPt2Local(oldPts, newTransf);

                return newPts;
            }

            private XYZ Transform2Local(XYZ pt, TransformRvt newTransf)
            {
                // The point is already global.
                return REXGeometryRvt.TransformSinglePt2Local(pt, newTransf);
            }

            /// <summary>
            /// Outs the first curve of the array which is not in direction 2
            /// </summary>
            /// <param name="cArray">Curve array</param>
            /// <returns>Curve or null</returns> 
            private Curve GetCurveFromCurveArray(Autodesk.Revit.DB.CurveArray cArray)
            {
                // Returns the first curve whose tessellated end points do not give 2 from
                // GetLineDirection; returns null when no curve qualifies.
                foreach (Curve cur in cArray)
                {
                    var pt = new Autodesk.Revit.DB.XYZArray(cur.Tessellate());

                    // Get the driving line
                    var start = pt[0];
                    var end = pt[pt.Size - 1];
                    
                    if (REXGeometryRvt.GetLineDirection(start, end) != 2) 
                    {
                        return cur;
                    }                    
                }

                return null;
            }
        }

        /// <summary>
        /// Opening analyser: it turns an opening's boundary rectangle into a box and an along
        /// section.
        /// </summary>
        private class REXOpening : REXElement
        {
            public REXOpening(Autodesk.Revit.DB.Element familyInst, Autodesk.Revit.DB.Document doc)
                : base(familyInst, doc)
            {
                // Tags the element as an opening.
                this.m_typeElement = REXElementType.OPENING;
            }

            public REXElement RunModel(Options geoOptions, Opening fInstance, REXAnalizeType analizeType)
            {
                this.m_anlizeType = analizeType;

                // No geometry options are used; only the boundary rectangle is read.
                return RunMain(geoOptions, fInstance);
            }

            private REXElement RunMain(Options geoOptions, Opening fInstance)
            {
                // A missing or empty boundary rectangle ends in null.
                if (fInstance.BoundaryRect != null && fInstance.BoundaryRect.Count != 0)
                {
                    // FOR MORE REFERENCE ADVANCED_OPENING REXGeometry
                    REXElementType type = REXElementType.NULL;

                    var wall = fInstance.Host as Wall;
                    if (wall != null)
                    {
                        // Wall hosts set the type that the final check requires.
                        type = REXElementType.WALL;
                    }

                    var floor = fInstance.Host as Floor;
                    if (floor != null)
                    {
                        // Floor hosts are recognised but fail the wall-only check below.
                        type = REXElementType.FLOOR;
                    }

                    var pt1 = fInstance.BoundaryRect[0].Clone();
                    var pt2 = fInstance.BoundaryRect[1].Clone();
                    // The second corner is flattened to the first corner's height.
                    pt2 = new XYZ(pt2.X, pt2.Y, pt1.Z);

                    var arrayPt = new XYZArray();

                    var transformRvt = new TransformRvt(); 
                    
                    // The two corners define the transform's direction.
                    AddPt(pt1, arrayPt);
                    AddPt(pt2, arrayPt);

                    // protect structure elements being not on proper bounds
                    if (REXGeometryRvt.GetDistance(pt1, pt2) < Geo.EpsilonDouble)
                    {
                        // Example: corners (1,2,0) and (1,2,3) both become (1,2,0) after
                        // flattening, which gives a zero distance and null.
                        return null;
                    }

                    // Base opening transform flor or X axis for dorrs/wondow in meonet's XY cen
                    this.m_transform = CreateTransformFromArray(arrayPt);
                    // Only wall hosts replace the X axis; other hosts keep transformRvt as it was
                    // constructed.
                    if (type == REXElementType.WALL) transformRvt = ReplaceTransformAixsX(m_transform);

                    // Create the box in the corrections transform base
                    var newBox = REXGeometryRvt.TransformManyPt2Local(fInstance.BoundaryRect, transformRvt);
                    // The box is taken in the corrected frame.
                    m_Box = REXGeometryRvt.GetBoundaryBox(newBox);

                    // Create section localt Box and save in containers - choose any box to be the section along
                    var section = GetSectionForBox(m_Box);

                    // Transform back the box to global
                    m_Box = REXGeometryRvt.TransformManyPt2Global(m_Box, transformRvt);
                    // Transform the bounding box again to the REXElement in final position local
                    m_Box = REXGeometryRvt.TransformManyPt2Local(m_Box, m_transform);

                    // Only wall-hosted openings with at least three section points produce a
                    // result.
                    if (section.Size > 2 && type == REXElementType.WALL) // Wall only for now
                        if (CreateGeomSection(section, REXSectionTypeCut.ALONG))
                        {
                            if (type == REXElementType.WALL)
                                this.m_sectionLong.transformFace = ReplaceTransformAixsX(this.m_sectionLong.transformFace);
                            
                            // Openings are always reported as IS_OTHER.
                            this.m_typeCurveObj = REXCurveType.IS_OTHER;                                                
                            return this;
                        }
                }

                return null;
            }
        }

        /// <summary>
        /// Floor analyser: it builds a base section from the analytical curves, corrected by the
        /// slab's faces, and stores the slab thickness.
        /// </summary>
        private class REXFloor : REXElement
        {
            public REXFloor(Autodesk.Revit.DB.Element familyInst, Autodesk.Revit.DB.Document doc)
                : base(familyInst, doc)
            {
                // Tags the element as a floor.
                m_typeElement = REXElementType.FLOOR;
            }

            public REXElement RunModel(Options geoOptions, Floor fInstance, REXAnalizeType analizeType)
            {
                m_anlizeType = analizeType;

                // Everything else happens in RunMain.
                return RunMain(geoOptions, fInstance);
            }

            private REXElement RunMain(Options geoOptions, Floor fInstance)
            {
                AnalyticalModel aModel = null;
                try
                {
                    // Exceptions are swallowed; without a model the result is null.
                    aModel = fInstance.GetAnalyticalModel();
                }
                catch
                {
                }

                var geoElem = get_Geometry(geoOptions, false);
                // Both the analytical model and geometry are required.
                if (aModel != null && null != geoElem)
                {
                    int num = 0;
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        num++;
                    }

                    if (num == 0) return null;

                    var faces = new List<Face[]>();
                    // Faces are collected directly from solids that have a nonzero volume, faces
                    // and edges.
                    foreach (GeometryObject geoObj in geoElem)
                    {
                        var solid = geoObj as Solid;
                        if (null != solid && 0 != solid.Volume && 0 != solid.Faces.Size && 0 != solid.Edges.Size)
                        {
                            Autodesk.Revit.DB.FaceArray faceArr = solid.Faces;

                            var arr = new Face[faceArr.Size];
                            for (int h = 0; h < faceArr.Size; h++)
                            {
                                arr[h] = faceArr[h];
                            }

                            if (arr.Length != 0)
                            {
                                faces.Add(arr);
                            }
                        }
                    }

                    {
                        // Analytical curve aranged per driving line
                        IList<Curve> curves = aModel.GetCurves(AnalyticalCurveType.RawCurves);

                        // At least two raw curves and one face group are needed.
                        if (curves.Count >= 2 && faces.Count != 0)
                        {
                            // The driving line is the first curve whose ends differ in height, or
                            // the first curve.
                            m_transform = GetTransformFromCurve(curves); // Driving line
                            
                            // Builds the outline from the curves and then shifts its edges using
                            // the faces.
                            var section = GetSectionFromCurve(curves, faces, m_transform);

                            if (section.Size > 0)
                            {
                                if (CreateGeomSection(section, REXSectionTypeCut.BASE))
                                {
                                    // The box is built from the faces without a transform; start
                                    // and end are its two corners.
                                    m_Box = GetBox(faces); // Transform in not needed
                                    m_StartPoint = m_Box[0].Clone();
                                    m_EndPoint = m_Box[1].Clone();

                                    // Replace the Z face position
                                    m_StartPoint = new XYZ(m_StartPoint.X, m_StartPoint.Y, m_StartPoint.Z + ((m_EndPoint.Z - m_StartPoint.Z) / 2));
                                    m_EndPoint = new XYZ(m_EndPoint.X, m_EndPoint.Y, m_StartPoint.Z);

                                    // Replace the transform to the StartPoint 
                                    m_transform.Origin = new XYZ(m_transform.Origin.X, m_transform.Origin.Y, m_StartPoint.Z);

                                    // View the box according ot the start point and bottom level face and dim
                                    m_Box = REXGeometryRvt.TransformManyPt2Local(m_Box, m_transform);
                                    // Box and points are converted to local coordinates in the
                                    // adjusted transform.
                                    m_StartPoint = REXGeometryRvt.TransformSinglePt2Local(m_StartPoint, m_transform);
                                    m_EndPoint = REXGeometryRvt.TransformSinglePt2Local(m_EndPoint, m_transform);
                                    // The thickness is the local box height. Example: Z from
                                    // -0.125 to 0.125 gives tw 0.25.
                                    m_sectionBase.Dimens.tw = m_Box[1].Z - m_Box[0].Z;

                                    // Floors are reported as IS_OTHER.
                                    this.m_typeCurveObj = REXCurveType.IS_OTHER;
                                    return this;
                                }
                            }
                        }
                    }
                }

                return null;
            }

            private XYZArray GetSectionFromCurve(IList<Curve> curves, List<Face[]> faces, TransformRvt transform)
            {
                // The outline from the curves is the starting point for the edge shifts.
                var section = GetSectionFromCurve(curves, transform);

                for (int i = 0; i < section.Size; i++)
                {
                    // Neighbour indices come from Geo.GetIndex for i-1, i+1 and i+2.
                    var iPrev = Geo.GetIndex(section.Size, i - 1);
                    var iNext = Geo.GetIndex(section.Size, i + 1);
                    var iSumm = Geo.GetIndex(section.Size, i + 2);

                    var ptPrev = section[iPrev];
                    var ptAxis = section[i];
                    var ptNext = section[iNext];
                    var ptSumm = section[iSumm];

                    // The edge direction is turned by 90 degrees in XY to give the edge's side
                    // normal.
                    var dir = REXGeometryRvt.GetUnitVector(REXGeometryRvt.Subtract(ptNext, ptAxis));
                    dir = REXGeometryRvt.RotateXYClockwise(dir, System.Math.PI / 2);

                    // The starting value for the search for the nearest parallel face.
                    double thickness = 100000000;
                    XYZ normVect = null;

                    foreach (Face[] faceArr in faces)
                    {
                        foreach (Face face in faceArr)
                        {
                            var pface = face as PlanarFace;
                            if (pface != null)
                            {
                                var normF = REXGeometryRvt.TransformVector2Local(pface.FaceNormal, transform);
                                // Accepts faces whose local normal is parallel or antiparallel to
                                // the side normal. Example: a dot product of -1 gives 0 and is
                                // accepted.
                                if (System.Math.Abs(1 - System.Math.Abs(REXGeometryRvt.DotProduct(normF, dir))) < Geo.EpsilonDouble)
                                {
                                    var pt2 = REXGeometryRvt.Add(ptNext, normF);

                                    var mesh = pface.Triangulate();

                                    if (mesh != null)
                                    {
                                        var arr = new Autodesk.Revit.DB.XYZArray(mesh.Vertices);

                                        if (arr != null && arr.Size > 3)
                                        {
                                            arr = REXGeometryRvt.TransformManyPt2Local(arr, transform);

                                            // The face plane is taken through its first, middle
                                            // and last mesh vertices and intersected with the line
                                            // from ptNext along the normal.
                                            Autodesk.Revit.DB.XYZ interCurveFace =
                                                REXGeometryRvt.IntersectionFaceAndLine(
                                                arr[0], arr[arr.Size / 2], arr[arr.Size - 1],
                                                ptNext, pt2);

                                            var distance = REXGeometryRvt.GetDistance(interCurveFace, ptNext);

                                            // The nearest face wins and sets the offset distance
                                            // and direction.
                                            if (thickness > distance)
                                            {
                                                thickness = distance;
                                                normVect = normF;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Replace location points
                    if (normVect != null && thickness > Geo.EpsilonDouble)
                    {
                        // The edge is shifted by the thickness along the normal.
                        var pt1 = REXGeometryRvt.Add(ptAxis, REXGeometryRvt.Multiply(normVect, thickness));
                        var pt2 = REXGeometryRvt.Add(ptNext, REXGeometryRvt.Multiply(normVect, thickness));

                        XYZ inpoint = null;
                        XYZ inpoin2 = null;

                        // The shifted edge is intersected with the previous and next edges, moving
                        // points i and i+1.
                        if (REXGeometryRvt.IsIntersectionLine3D(pt1, pt2, ptPrev, ptAxis, false, out inpoint))
                        {
                            section[i] = inpoint;
                        }

                        if (REXGeometryRvt.IsIntersectionLine3D(pt1, pt2, ptNext, ptSumm, false, out inpoin2))
                        {
                            section[iNext] = inpoin2;
                        }
                    }
                }

                return section;
            }

            private XYZArray GetSectionFromCurve(IList<Curve> curves, TransformRvt transform)
            {
                // jj counts points within the current curve; jk is reset to 1 when a loop has
                // closed.
                int jj = 1;
                int jk = 1;
                XYZ tmpPt = new XYZ();
                XYZArray onesec = new XYZArray();
                List<XYZArray> giesec = new List<XYZArray>();
                if (curves.Count > 0)
                {
                    foreach (Curve curve in curves)
                    {
                        jj = 1;
                        var vertices = curve.Tessellate().ToREXpttArray();
                        var local = REXGeometryRvt.TransformManyPt2Local(vertices,transform);
                        var array = local.ToXYZArray();

                        for (int i = 0; i < array.Size; i++)
                        {
                            XYZ li_vertexX = array[i];

                            // The first point of the first curve, or of a curve after a closed
                            // loop, starts a new loop and is stored as the loop start.
                            if (jj == 1 && jk == 1)
                            {
                                XYZArray c_A = new XYZArray();
                                giesec.Add(c_A);
                                onesec = c_A;

                                tmpPt = new XYZ(array[i].X, array[i].Y, array[i].Z);
                                AddPt(li_vertexX, onesec);
                                jj++;
                                continue;
                            }
                            else if (jj == 1)
                            {
                                jj++;
                                jk++;
                                continue;
                            }

                            // A point equal to the loop start closes the loop and is not added.
                            // Example: lines A-B, B-C, C-D, D-A give the loop A, B, C, D.
                            if (REXGeometryRvt.PointsAreAlmostEqual(array[i], tmpPt))
                            {
                                jk = 1;
                                continue;
                            }

                            XYZ bufXYZ = new XYZ(li_vertexX.X, li_vertexX.Y, li_vertexX.Z);
                            AddPt(bufXYZ, onesec);
                            jj++;
                            jk++;
                        }
                    }

                    // Replace to desired location
                    XYZArray c_Section = new XYZArray();
                    // Looks for the loop that contains, in XY, every point of all other loops.
                    for (int i = 0; i < giesec.Count; i++)
                    {
                        bool foundSec = true;
                        c_Section = giesec[i];
                        jj = 0;
                        for (; jj < giesec.Count; jj++)
                        {
                            if (jj != i)
                            {
                                foreach (XYZ pt in (List<XYZ>)giesec[jj])
                                {
                                    if (!REXGeometryRvt.InsideObjectXY(c_Section, pt))
                                    {
                                        foundSec = false;
                                        break;
                                    }
                                }

                                if (!foundSec)
                                {
                                    break;
                                }
                            }
                        }

                        // The first loop that qualifies is returned; if none qualifies, an empty
                        // array is returned.
                        if (foundSec)
                        {
                            break;
                        }

                        c_Section = new XYZArray();
                    }

                    // A single loop qualifies automatically.
                    return c_Section;
                }

                return new XYZArray();
            }

            private TransformRvt GetTransformFromCurve(IList<Curve> curves)
            {
                // Curves are scanned in order for the first whose ends differ in Z by more than
                // EpsilonDouble.
                for (int i = 0; i < curves.Count; i++)
                {
                    var curve = curves[i];
                    var startPoint = curve.GetEndPoint(0);
                    var endPoint = curve.GetEndPoint(1);

                    if (System.Math.Abs(startPoint.Z - endPoint.Z) > Geo.EpsilonDouble)
                    {
                        return CreateTransformFromCurve(curve);
                    }                    
                }

                // The fallback needs at least one curve; RunMain ensures two.
                return CreateTransformFromCurve(curves[0]);
            }
        }

        /// <summary>
        /// A working copy used only for coordinate conversion; it has no Revit element or document.
        /// </summary>
        private class REXConvert : REXElement
        {
            /// <summary>
            /// Coordinate transform. None input parameters
            /// </summary>
            public REXConvert()
                : base(null, (Document)null)
            {
            }

            // Get element
            /// <summary>
            /// Transform structural element in new coordinate base
            /// </summary>  
            public REXElement ConvertModel(REXElement rexElem, TransformRvt transform)
            {
                // Copies the input's fields into this object; m_transform is still the old frame.
                this.SetMe = rexElem;

                // Computed before any field changes, because it reads the old transform.
                TransformRvt transformNew = this.CreateTransform(rexElem, transform);
                // These conversions read m_transform as the source frame, so it must stay
                // unchanged until the return.
                this.m_EndPoint = this.TransformToNewCoordinate(m_EndPoint, transform);
                this.m_StartPoint = this.TransformToNewCoordinate(m_StartPoint, transform);
                this.m_Box = this.TransformToNewCoordinate(this.m_Box, transform);

                if (this.m_sectionTop != null)
                {                    
                    // Each section frame goes from the computed frame into the target transform.
                    this.m_sectionTop.transformFace = this.TransformFaceSection(
                        this.m_sectionTop.transformFace, transformNew, transform);
                }
                
                if (m_sectionBase != null)
                {                    
                    this.m_sectionBase.transformFace = this.TransformFaceSection(
                        this.m_sectionBase.transformFace, transformNew, transform);
                }
                
                if (m_sectionLong != null)
                {                    
                    this.m_sectionLong.transformFace = this.TransformFaceSection(
                        this.m_sectionLong.transformFace, transformNew, transform);
                }

                if (m_sectionWidth != null)
                {                    
                    this.m_sectionWidth.transformFace = this.TransformFaceSection(
                        this.m_sectionWidth.transformFace, transformNew, transform);
                }

                // The result type follows the input's curve type; any other type gives null.
                if (rexElem.typeCurveObj == REXCurveType.IS_LINE)
                {
                    m_transform = transform;
                    return new REXElementLine(this);
                }

                if (rexElem.typeCurveObj == REXCurveType.IS_ARC)
                {
                    // The input must be an REXElementArc here.
                    var rexARC = (REXElementArc)rexElem;
                    Autodesk.Revit.DB.XYZ centerArc = this.TransformToNewCoordinate(rexARC.rvtCenterPoint, transform);
                    m_transform = transform;

                    // Arc data is copied, and the center is converted like the other points.
                    return new REXElementArc(this){
                        Length = rexARC.Length,
                        radius = rexARC.radius,
                        sideOrient = rexARC.sideOrient,
                        rvtCenterPoint = centerArc
                    };
                }

                if (rexElem.typeCurveObj == REXCurveType.IS_OTHER)
                {
                    m_transform = transform;
                    return this;
                }

                return null;
            }

            private REXElement SetMe
            {
                set
                {
                    // Copies each field of the given element into this object.
                    m_Box = value.rvtBox;
                    m_EndPoint = value.rvtEndPoint;
                    m_StartPoint = value.rvtStartPoint;
                    m_transform = value.rvtTransform;
                    m_sectionBase = value.sectionBase;
                    m_sectionLong = value.sectionLong;
                    m_sectionTop = value.sectionTop;
                    m_sectionWidth = value.sectionWidth;
                    m_familyInst = value.familyInst;
                    m_typeCurveObj = value.typeCurveObj;
                    m_typeElement = value.typeElement;
                    m_typeElement = value.typeElement;
                }
            }

            /// <summary>
            /// TransformSinglePt in local coordinate and stored in container
            /// </summary>
            /// <param name="rexElem">Element with base coordinate</param>
            /// <param name="transform">New coordinate</param>
            /// <returns>TransformRvt</returns> 
            private TransformRvt CreateTransform(REXElement rexElem, TransformRvt transform)
            {
                // Compares the target X axis with the current one.
                var basisx1 = transform.BasisX;
                var basisx2 = this.m_transform.BasisX;

                // 2D section does not change 
                if (this.GetTheSameDirectionVector(basisx1, basisx2))
                {
                    // Same direction: the new axes are used with the old origin.
                    TransformRvt tran = this.GetTheSameTransform(transform);

                    return tran;
                }

                if (rexElem.typeCurveObj == REXCurveType.IS_ARC)
                {
                    var arccenter = rexElem as REXElementArc;
                    var center = REXGeometryRvt.TransformSinglePt2Global(arccenter.rvtCenterPoint, this.m_transform);
                    var pt1 = REXGeometryRvt.TransformSinglePt2Global(arccenter.rvtStartPoint, this.m_transform);
                    var pt2 = REXGeometryRvt.TransformSinglePt2Global(arccenter.rvtEndPoint, this.m_transform);
                    
                    // Angles of the start and end points around the center, measured from X.
                    var angle1 = REXGeometryRvt.AngleBetweenX(center, pt1);
                    var angle2 = REXGeometryRvt.AngleBetweenX(center, pt2);

                    if (arccenter.sideOrient)
                    {
                        // When sideOrient is set, negative angles are moved into the range 0 to
                        // 2π.
                        if (angle1 < 0)
                        {
                            angle1 += System.Math.PI * 2;
                        }

                        if (angle2 < 0)
                        {
                            angle2 += System.Math.PI * 2;
                        }                        
                    }

                    // Example: angle1 = π/2 and angle2 = 0 give -π/2.
                    var angle = (angle1 - angle2) - System.Math.PI;
                    basisx2 = REXGeometryRvt.RotateXYClockwise(this.m_transform.BasisX, angle);
                    
                    if (this.GetTheSameDirectionVector(basisx1, basisx2))
                    {
                        TransformRvt tran = this.GetTheSameTransform(transform);
                        // A match through the arc rotation puts the origin at the global end
                        // point.
                        tran.Origin = REXGeometryRvt.TransformSinglePt2Global(this.m_EndPoint, this.m_transform);

                        return tran;
                    }
                }

                // Otherwise the current transform is kept.
                return this.m_transform;
            }

            private TransformRvt GetTheSameTransform(TransformRvt transform)
            {
                // Clones the target axes and the current origin.
                var tran = new TransformRvt()
                {
                    BasisX = transform.BasisX.Clone(),
                    BasisY = transform.BasisY.Clone(),
                    BasisZ = transform.BasisZ.Clone(),
                    Origin = this.m_transform.Origin.Clone()
                };

                return tran;
            }

            private bool GetTheSameDirectionVector(XYZ Vect1, XYZ Vect2)
            {
                var dot = REXGeometryRvt.DotProduct(Vect1, Vect2);

                // For unit vectors this accepts angles up to about 0.8 degrees; opposite vectors
                // give 2 and fail.
                if (1 - dot < 0.0001)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Point transformation to form the global to a new form
            /// </summary>
            /// <param name="pt">Location</param>
            /// <param name="transformNew">Ransformation by origin and 3 vector axis</param>
            /// <returns>XYZ</returns>
            private XYZ TransformToNewCoordinate(XYZ pt, TransformRvt transformNew)
            {
                // The source frame is always this object's m_transform.
                pt = REXGeometryRvt.TransformSinglePt2Global(pt, this.m_transform);
                return REXGeometryRvt.TransformSinglePt2Local(pt, transformNew);
            }

            /// <summary>
            /// ArrayPoint transformation to form the global to a new form
            /// </summary>
            /// <param name="ptArray">Array of locations</param>
            /// <param name="transformNew">Ransformation by origin and 3 vector axis</param>
            /// <returns>XYZArray</returns>
            private XYZArray TransformToNewCoordinate(XYZArray ptArray, TransformRvt transformNew)
            {
                // Old local to global, then into the new frame.
                ptArray = REXGeometryRvt.TransformManyPt2Global(ptArray, m_transform);
                return REXGeometryRvt.TransformManyPt2Local(ptArray, transformNew);
            }

            /// <summary>
            /// TransformSinglePt in local coordinate and stored in container
            /// </summary>
            /// <param name="transformFace">Face transform</param>
            /// <param name="transformOld">Driving line transform</param>
            /// <param name="transformNew">New transform</param>
            /// <returns>TransformRvt</returns>
            private TransformRvt TransformFaceSection(
                TransformRvt transformFace,
                TransformRvt transformOld,
                TransformRvt transformNew)
            {
                TransformRvt transform = new TransformRvt();

                // Axes go from the old frame to global, then into the new frame.
                var n1 = REXGeometryRvt.TransformVector2Global(transformFace.BasisX, transformOld);
                var n2 = REXGeometryRvt.TransformVector2Global(transformFace.BasisY, transformOld);
                var n3 = REXGeometryRvt.TransformVector2Global(transformFace.BasisZ, transformOld);
                
                transform.BasisX = REXGeometryRvt.TransformVector2Local(n1, transformNew);
                transform.BasisY = REXGeometryRvt.TransformVector2Local(n2, transformNew);
                transform.BasisZ = REXGeometryRvt.TransformVector2Local(n3, transformNew);
                // The origin is converted the same way.
                transform.Origin = REXGeometryRvt.TransformSinglePt2Global(transformFace.Origin, transformOld);
                transform.Origin = REXGeometryRvt.TransformSinglePt2Local(transform.Origin, transformNew);

                return transform;
            }
        }
    }
}
