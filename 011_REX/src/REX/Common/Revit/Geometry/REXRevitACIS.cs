/*
 * Exports one Revit element's geometry to an ACIS .sat file. It builds a temporary isometric 3D
 * view in which only that element stays visible, then runs the SAT exporter on that view. The
 * element overload computes bounding boxes to find the target's entry, and the bounding-box
 * overload supplies that entry's potential neighbor ids. Both end in the id-based overload, which
 * does the work inside a SubTransaction that is rolled back in every path, so the view, hidden
 * states and deletions are discarded. SubTransaction needs a transaction already open by the
 * caller.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using REX.Common.Geometry;
using REX.Common.Revit.Geometry;

namespace REX.Common.Revit.Geometry
{
        public class REXRevitACIS
        {
            /// <summary>
            /// Metodo que genera el ACIS de un elemento
            /// </summary>
            public static void GenerateFile(Element el, Document doc, string folder, string fileName, double minBox, ViewDetailLevel detLevel)
            {
                // Every non-type element in the model goes into the bounding-box build, with
                // minBox used as all three minimum dimensions.
                var collEl = new FilteredElementCollector(doc).WhereElementIsNotElementType();

                var resboundbox = REXBoundBoxExtended.BuildElementsBoundingBox(collEl.ToElements(), minBox, minBox, minBox, REXGeometry.EpsilonLength, detLevel, out var fullsolid);

                // The target's entry is looked up by its integer id in the result filled in by the
                // call above.
                var boundBox = fullsolid[el.Id.IntegerValue];

                GenerateFile(boundBox, doc, folder, fileName, detLevel);
            }

            /// <summary>
            /// Metodo que genera el ACIS de un elemento
            /// </summary>
            public static void GenerateFile(REXBoundBoxRevitElement el, Document doc, string folder, string fileName, ViewDetailLevel detLevel)
            {

                GenerateFile(el.Id, el.GetPotentialNeighborsIds(), doc, folder, fileName, detLevel);

            }

            /// <summary>
            /// Metodo que genera el ACIS de un elemento
            /// </summary>
            public static void GenerateFile(ElementId elId, IEnumerable<ElementId> neighborsId, Document doc, string folder, string fileName, ViewDetailLevel detLevel)
            {
                var el = doc.GetElement(elId);

                var neighbors = new List<Element>();

                // Ids that no longer resolve to an element are skipped.
                foreach (var neighbor in neighborsId)
                {
                    var elem = doc.GetElement(neighbor);
                    if (elem != null)
                        neighbors.Add(elem);
                }

                var st = new SubTransaction(doc);

                st.Start();

                try
                {

                var viewTypes = REXGeometryRvt.FilterElements(doc, typeof(ViewFamilyType));

                ElementId typeId = null;
                // The first 3D view family type found is the one used for the temporary view.
                foreach (var viewType in viewTypes)
                {
                    if (viewType is ViewFamilyType viewFamilyType && viewFamilyType.ViewFamily == ViewFamily.ThreeDimensional)
                    {
                        typeId = viewFamilyType.Id;
                        break;
                    }
                }

                if (typeId == null)
                {
                    // Without a 3D view type nothing is exported, and the finally block still
                    // rolls back.
                    return;
                }

                var isometricView = View3D.CreateIsometric(doc, typeId);

                // The new view is regenerated before its visibility and parameters are changed.
                doc.Regenerate();

                var elementsToShow = new ElementSet();
                var elementsToHide = new ElementSet();
                //mostramos solo la que nos interesa
                elementsToShow.Insert(el);
                REXGeometryRvt.SetParameter(isometricView, BuiltInParameter.VIEW_DETAIL_LEVEL, (int)detLevel);
                var coll = new FilteredElementCollector(doc);
                foreach (var elementToHide in coll.WhereElementIsNotElementType().ToElements())
                {
                    // The target and its neighbors are never hidden here, because neighbors are
                    // deleted further down instead.
                    if (!ContainsElement(neighbors, elementToHide) && elId.IntegerValue != elementToHide.Id.IntegerValue)
                    {
                        // Since && binds tighter than ||, boundary conditions are hidden
                        // regardless of the visibility and geometry checks.
                        if (elementToHide.CanBeHidden(isometricView) && !elementToHide.IsHidden(isometricView) &&
                            elementToHide.get_Geometry(new Options()) != null ||
                            elementToHide is BoundaryConditions)
                        {
                            elementsToHide.Insert(elementToHide);
                        }
                    }
                }

                // Add revit links
                var revitLinks = coll.OfClass(typeof(RevitLinkInstance)).ToElements();

                // Link instances are hidden so linked-model geometry does not reach the export.
                foreach (var elementToHide in revitLinks)
                {
                    if (elementToHide.CanBeHidden(isometricView) && !elementToHide.IsHidden(isometricView))
                        elementsToHide.Insert(elementToHide);
                }

                if (elementsToHide.Size > 0)
                {
                    var listEToHide = new List<ElementId>();
                    foreach (Element elem in elementsToHide)
                        listEToHide.Add(elem.Id);

                    isometricView.HideElements(listEToHide);

                }

                var listEToUnHide = new List<ElementId>();
                foreach (Element elem in elementsToShow)
                    listEToUnHide.Add(elem.Id);

                // The target is unhidden explicitly so it stays visible even if the new view hid
                // it.
                isometricView.UnhideElements(listEToUnHide);

                //Se borran los vecinos encontrados
                foreach (var elementToDelete in neighbors)
                {
                    // Each deletion is guarded on its own, so one failing neighbor does not stop
                    // the remaining deletions or the export.
                    try
                    {
                        if (elementToDelete.get_Geometry(new Options()) != null)
                            doc.Delete(elementToDelete.Id);
                    }
                    catch { }

                }

                try
                {
                    doc.Regenerate();
                }
                catch { }

                var elementsId = new List<ElementId>() { isometricView.Id };
                var options = new SATExportOptions();
                var filename = fileName;
                // The extension check is case-sensitive, so "beam" becomes "beam.sat" and
                // "beam.SAT" becomes "beam.SAT.sat".
                if (!filename.EndsWith(".sat"))
                    filename += ".sat";

                doc.Export(folder, filename, elementsId, options);
                }
                finally
                {
                    // Rolling back after the export keeps the written file but discards every
                    // model change made above.
                    st.RollBack();
                }
            }

            /// <summary>
            /// Elements are compared by integer id with a linear scan, so the caller's loop costs
            /// elements times neighbors comparisons.
            /// </summary>
            private static bool ContainsElement(IEnumerable<Element> elements, Element elem)
            {
                foreach (Element element in elements)
                    if (element.Id.IntegerValue == elem.Id.IntegerValue)
                        return true;
                return false;
            }
        }

    }
