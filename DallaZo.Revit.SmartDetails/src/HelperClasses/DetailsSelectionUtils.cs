using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using DallaZo.Revit.SmartDetails.HelperClasses.SelectionFilters;
using Ac.Mui;
using DallaZo.CollectionExtensions;
using DallaZo.Revit.InsertExtensions.Model.Hosts;

namespace DallaZo.Revit.SmartDetails.HelperClasses {
    public static class DetailsSelectionUtils {
        /// <summary>
        /// Searches the currently selected elements and returns only those that support detail placements. It first collects all the selected highlighted
        /// elements that fall under the supported categories and that are accepted by the user defined ISmartDetailSelectionFilter. If nothig was found to be 
        /// highlighted, the user is promtped to select elements in the model that abide to the above criteria. The method finally returns the a list that includes
        /// both the highlighted selected elements and the one selected by the user.
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns>A list that includes both the highlighted selected elements and the one selected by the user.</returns>
        public static List<Element> GetSelectedHostElementsOrPrompt(UIDocument uiDoc) {
            // The prompt text lists the labels of every supported host category in the current
            // document's language.
            string selectionMessage = GetSelectionMessage(uiDoc.Document);
            return GetSelectedHostElementsOrPrompt(uiDoc, selectionMessage);
        }

        public static List<Element> GetSelectedHostElementsForGravityPointOrPrompt(UIDocument uiDoc, bool prompt = true) {
            string selectionMessage = GetSelectionMessage(uiDoc.Document);
            if (prompt) {
                return uiDoc.GetSelectedElementsOrPrompt(new SmartDetailsCreateGravityPointFilter(), selectionMessage);
            } else {
                return uiDoc.GetElementsFromSelection(new SmartDetailsCreateGravityPointFilter());
            }
        }

        public static Element PropmtToSelectSingleHostElementForGravityPoint(UIDocument uiDoc) {
            // The selection is cleared first so that the prompt always appears, instead of the
            // current highlight being reused. Only the first chosen element is returned, or null
            // if nothing is picked.
            uiDoc.ClearSelection();
            return GetSelectedHostElementsForGravityPointOrPrompt(uiDoc).FirstOrDefault();
        }

        /// <summary>
        /// Searches the currently selected elements and returns only those that support detail placements or
        /// the selected elements that are already details and have a host. It first collects all the selected highlighted
        /// elements that fall under the supported categories and that are accepted by the user defined ISmartDetailSelectionFilter. 
        /// If nothig was found to be highlighted, the user is promtped to select elements in the model that abide to the above criteria. 
        /// The method finally returns the a list that includes both the highlighted selected elements and the one selected by the user.
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns>A list that includes both the highlighted selected elements and the one selected by the user.</returns>
        public static List<Element> GetSelectedHostElementsOrDetailsOrPrompt(UIDocument uiDoc) {
            string selectionMessage = GetSelectionMessage(uiDoc.Document);
            return uiDoc.GetSelectedElementsOrPrompt(new IsSupportedHostOrDetailSelectionFilter(), selectionMessage);
        }

        /// <summary>
        /// Prompst user to select one or more elements that are designated/validated to have SmartDetails IHInfo. This element enlists the options
        /// available for deleting the detailds from the host or to modify the host's configurations. If no element is selected, an empty list is returned.
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <returns>A collection of SmartDEtailsHost</returns>
        public static List<SmartDetailHost> GetSelectedHostElementsHavingSmartDetails(UIDocument uiDoc) {
            string selectionMessage = GetSelectionMessage(uiDoc.Document);
            IsElementHostForSmartDetailsSelectionFilter selectionFilter = new IsElementHostForSmartDetailsSelectionFilter();
            var selectedHostElementsHavingSmartDetails = uiDoc.GetSelectedElementsOrPrompt(selectionFilter, selectionMessage);
            var result = new List<SmartDetailHost>();
            foreach (var hostElement in selectedHostElementsHavingSmartDetails) {
                // The filter turns each accepted element into a host. Nulls are skipped, so the
                // result may be shorter than the selection or empty.
                var host = selectionFilter.GetSmartDetailsHost(hostElement);
                if (host != null) {
                    result.Add(host);
                }
            }
            return result;
        }

        public static List<InsertedDetailAndHost> GetSelectedInsertedDetails(UIDocument uiDoc) {
            string selectionMessage = GetSelectionMessage(uiDoc.Document);
            IsInsertedDetailSelectionFilter selectionFilter = new IsInsertedDetailSelectionFilter();
            var selectedElements = uiDoc.GetSelectedElementsOrPrompt(selectionFilter, selectionMessage);
            var result = new List<InsertedDetailAndHost>();
            foreach (var element in selectedElements) {
                // Elements for which the filter finds no detail and host pair are left out without
                // notice.
                var host = selectionFilter.GetSmartDetailsHost(element);
                if (host != null) {
                    result.Add(host);
                }
            }
            return result;
        }

        /// <summary>
        /// Searches the currently selected elements and returns only those that support detail placements. It first collects all the selected highlighted
        /// elements that fall under the supported categories and that are accepted by the user defined ISmartDetailSelectionFilter. If nothig was found to be 
        /// highlighted, the user is promtped to select elements in the model that abide to the above criteria. The method finally returns the a list that includes
        /// both the highlighted selected elements and the one selected by the user.
        /// </summary>
        /// <param name="uiDoc">The document in which selection of elements will be perform</param>
        /// <param name="selectionMessage">A message that will appear on th bottom left of the syatus bar of Revit, asking the user to select some elements.</param> 
        /// <returns>A list that includes both the highlighted selected elements and the one selected by the user.</returns>
        public static List<Element> GetSelectedHostElementsOrPrompt(UIDocument uiDoc, string selectionMessage) {
            var filter = new SmartDetailsSelectionFilter();
            return uiDoc.GetSelectedElementsOrPrompt(filter, selectionMessage);
        }

        public static Element PropmtToSelectSingleHostElement(UIDocument uiDoc) {
            // The selection is cleared so that the user must pick again. Only the first chosen
            // element is kept.
            uiDoc.ClearSelection();
            return GetSelectedHostElementsOrPrompt(uiDoc, GetSelectionMessage(uiDoc.Document)).FirstOrDefault();
        }

        public static List<Element> GetHostElementsFromSelection(UIDocument uiDoc) {
            return uiDoc.GetElementsFromSelection(new SmartDetailsSelectionFilter());
        }

        private static string GetSelectionMessage(Document doc) {
            string selectionMessage = Localization.GetString("messageSelectElementByCategory");
            // Aggregate with no seed throws when the supported category list is empty. Category
            // labels are joined as "A, B, C" and put into the localized message's {0} placeholder.
            string catNames = SmartDetailSupportedCategories.GetSmartDetailBasedToolSupportedHostCategories()
                .Select(x => doc.GetLabelForBuiltinCategory(x))
                .Aggregate((a, b) => a + ", " + b);
            selectionMessage = string.Format(selectionMessage, catNames);
            return selectionMessage;
        }

        public static List<Element> GetSelectedInsertedElement(UIDocument uiDoc) {
            //Get the selected elements from teh current selection
            var selectedElements = uiDoc.GetElementsFromSelection(SmartDetailSupportedCategories.DetailCategoryToNameMap.Select(x => (int)x.Key).ToList());

            //Select elements from the model if none are highlighted or selected
            if (selectedElements.Count == 0) {
                // The category filter uses the same keys as the detail category map, so the prompt
                // only offers detail elements.
                Element element = uiDoc.PromptUserToSelectInModel(ObjectType.Element,
                    new DallaZo.ElementUtils.SelectionFilter.ElementCategoryFilter(SmartDetailSupportedCategories.DetailCategoryToNameMap.Keys.ToArray()),
                    "Select Structural Connection Element");
                // A picked element is added only if it is a FamilyInstance. Elements of the right
                // category but any other type are ignored.
                if (element != null && element is FamilyInstance) {
                    selectedElements.Add(element);
                }
            }
            return selectedElements;
        }
        /// <summary>
        /// Returns all the currently selected highlighted elements. If nothing is heighlighted the user is asked to select
        /// an element in the model, which is then selected and returned.
        /// </summary>
        /// <param name="uiDoc"></param>
        /// <param name="message"></param>
        /// <returns>A list of collected selected elements</returns>
        public static List<Element> GetSelectedElementsOrPrompt(UIDocument uiDoc, string message) {
            //Get the selected elements from teh current selection
            var selectedElements = uiDoc.GetElementsFromSelection();

            //Select elements from the model if none are highlighted or selected
            if (selectedElements.Count == 0) {
                // Only one element is picked. It is also made the active selection so that the UI
                // shows what will be acted on.
                Element element = uiDoc.PromptUserToSelectInModel(ObjectType.Element, message);
                if (element != null) {
                    uiDoc.SelectElement(element);
                    selectedElements.Add(element);
                }
            }

            return selectedElements;
        }

        /// <summary>
        /// Collects the currently selected elements accepted by the AvailableHostsFilter and returns, as SmartDetailHost,
        /// those that are valid to host inserted details.
        /// </summary>
        /// <param name="uiApp"></param>
        /// <returns>A list of valid hosts</returns>
        public static List<SmartDetailHost> GetValidElementsForInserting(UIApplication uiApp) {
            var filter = new AvailableHostsFilter();
            List<Element> selectedElements = uiApp.ActiveUIDocument.GetElementsFromSelection(filter);

            var validElements = new List<SmartDetailHost>();

            // Fabrication parts are dropped up front unless they pass the fabrication check. All
            // other element types go on to the hosting tests below.
            selectedElements.RemoveAll(x => x is FabricationPart && !FabricationMepHost.IsFabricationPartValidForDetailInsert(x as FabricationPart));
            foreach (Element element in selectedElements) {
                var instancesHostedByElement = element.FindElementsHostetByElement(uiApp.ActiveUIDocument.Document);
                // An element that already hosts instances is accepted only through its category.
                // The super component checks below are not applied to it.
                if (instancesHostedByElement.Count > 0) {
                    //
                    // If instances are hosted by this element, 
                    // and if the element's category is in the list of supported categories
                    // then this element is valid to be added to a structural connection
                    //
                    if (SmartDetailSupportedCategories.IsCategorySupported(element)) {
                        validElements.Add(IHInfo.GetPersisteDetailHost(element));
                    }

                } else {
                    //
                    // No instance is hosted by this element,
                    // Check if the element is the super component of family instance. (e.g. a column or a beam that is a 
                    // family instance)
                    //
                    List<Element> inputElements = new List<Element> { element };
                    List<Element> superComponents = inputElements.GetSuperComponents<Element>();
                    // An empty result means the element is neither a super component nor nested.
                    // It is accepted with no further checks, as with rebar.
                    if (superComponents.Count == 0) {
                        //
                        // If it is not a super component and the above test didnt find any instance hosted by this element,
                        // then the element can be included in structural connection and no further test must be perform
                        // e.g. rebar
                        //           
                        validElements.Add(IHInfo.GetPersisteDetailHost(element));

                    } else if (superComponents.Count == 1) {
                        if (superComponents[0] is FamilyInstance) {
                            //
                            // IN case where the element is not its own 
                            // super component
                            // One of the superComponents is a family instance
                            // 
                            FamilyInstance fi = superComponents[0] as FamilyInstance;

                            //
                            // If the family instance has no host then it is probably nested inside 
                            // another family
                            //
                            if (fi.Host == null) {

                                //
                                // Work plane based families are not accepted here
                                //
                                if (fi.Symbol.Family.FamilyPlacementType != FamilyPlacementType.WorkPlaneBased) {
                                    validElements.Add(IHInfo.GetPersisteDetailHost(element));
                                }

                            } else if (fi.Host is Level) {
                                //
                                // If the family instance component element is directly hosted in a level, then it is level base family and
                                // structural connection can be associated with it.
                                //
                                validElements.Add(IHInfo.GetPersisteDetailHost(element));

                            } else if (SmartDetailSupportedCategories.IsCategorySupported(element)) {
                                //
                                // If the family instance component element is directly hosted in another element
                                // then the supported categories for structural connection 
                                //
                                validElements.Add(IHInfo.GetPersisteDetailHost(element));

                            } else {
                                // If the host element already carries host info, this element is
                                // rejected, so details are never attached at two levels.
                                IHInfo hostInfoOfHost = IHInfo.GetPersisted(fi.Host);
                                if (hostInfoOfHost == null) {
                                    validElements.Add(IHInfo.GetPersisteDetailHost(element));
                                }

                            }
                        } else if (superComponents[0].Id == element.Id) {
                            //
                            // In cases where the element is its own superComponent
                            // 
                            if (element.IsElementOfCategory(BuiltInCategory.OST_Parts)) {
                                //
                                // In cases where the element is a part, it is accepted
                                // only if parts are supported for details.
                                //
                                if (SmartDetailSupportedCategories.IsPartSupportedForDetails(element)) {
                                    validElements.Add(IHInfo.GetPersisteDetailHost(element));
                                }

                            } else if (element.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Walls) {
                                //
                                // In cases where the element is a wall, it is accepted
                                // only if the wall is supported for details.
                                //
                                if (SmartDetailSupportedCategories.IsWallSupportedForDetails(element as Wall)) {
                                    validElements.Add(IHInfo.GetPersisteDetailHost(element));
                                }

                            } else if (element is RoofBase) {
                                // The true argument is passed on to the roof check as given.
                                if (SmartDetailSupportedCategories.IsRoofSupportedForDetailsHost(element as RoofBase, true)) {
                                    validElements.Add(IHInfo.GetPersisteDetailHost(element));
                                }

                            } else if (SmartDetailSupportedCategories.IsCategorySupported(element)) {
                                //
                                // In cases where the element is its own superComponent
                                // then the supported categories for structural connection can be attached directly to this element
                                //
                                validElements.Add(IHInfo.GetPersisteDetailHost(element));
                            }
                        }
                    }
                }
            }
            return validElements;
        }


        public static List<SmartDetailHost> FilterOutElementsWithNoInsertInformation(List<SmartDetailHost> elements) {
            // The list is changed in place and the same instance is returned. A null input gives
            // null.
            elements?.RemoveAll(x => x.HostInfo == null);
            return elements;
        }

        /// <summary>
        /// A host counts as copied when the unique id stored in its host info differs from the
        /// element's own unique id, which means the stored data came along with a copy. Elements
        /// with no host info are kept unchanged. A null list is returned as null.
        /// </summary>
        public static List<SmartDetailHost> FilterOutCopiedElementsAndRemoveInsertedEntity(this List<SmartDetailHost> elements) {
            if (elements != null) {
                // The stored entity is deleted from every copied host before the list is pruned.
                // Running RemoveAll first would drop these items, and their entities would stay on
                // the elements.
                elements.Where(x => x.HostInfo != null && x.HostInfo.HostInfo.UId != x.Host.UniqueId)
                    .ForEachExt(x => RemoveIHInfoEntity(x));
                // This uses the same predicate as the deletion step, so exactly the hosts whose
                // entity was just removed are dropped. Since RemoveIHInfoEntity sets HostInfo to
                // null, this pass drops none of them, and those hosts stay in the list with no
                // host info.
                elements.RemoveAll(x => x.HostInfo != null && x.HostInfo.HostInfo.UId != x.Host.UniqueId);
            }
            return elements;
        }

        public static void RemoveIHInfoEntity(SmartDetailHost element) {
            if (element != null) {
                IHInfo.DeleteEntity(element.Host);
                // HostInfo is cleared on the wrapper as well, so it agrees with the element after
                // the entity is deleted.
                element.HostInfo = null;
            }
        }

        public static List<SmartDetailHost> ExtractInvalidElementsWithConfigsDeleteAllHostedDetails(UIApplication uiApp, List<SmartDetailHost> selectedElements, bool deleteSchema = true) {
            List<SmartDetailHost> copiedElements = new List<SmartDetailHost>();
            if (selectedElements != null) {
                foreach (var element in selectedElements) {
                    // An element with no host info also counts as mismatched, because null is
                    // never equal to the UniqueId. Such elements are reported and have their
                    // hosted details deleted too. A null item in the list throws here when
                    // element.Host is read.
                    if (element?.HostInfo?.HostInfo.UId != element.Host.UniqueId) {
                        IHInfo carried = element.HostInfo;
                        // Deletion runs one host at a time, so each call only sees the host that
                        // was just found to be mismatched.
                        DeleteHelperClass.DeleteAllHostedDetails(uiApp, deleteSchema, new List<SmartDetailHost> { element }, false);
                        // A copy whose record was dropped is handed on with the configurations it
                        // carried, so that its details are inserted again by them.
                        copiedElements.Add(element.HostInfo == null ? new SmartDetailHost(element.Host, carried) : element);
                    }
                }
            }
            return copiedElements;
        }

        public static List<SmartDetailHost> GetInsertedSmartDetailHostsFromElements(List<Element> elements) {
            List<SmartDetailHost> insertedElements = new List<SmartDetailHost>();
            if (elements != null) {
                foreach (var element in elements) {
                    if (element != null) {
                        var persisted = IHInfo.GetPersisteDetailHost(element);
                        // Only elements whose stored host info is present are kept. Null elements
                        // are skipped.
                        if (persisted.HostInfo != null) {
                            insertedElements.Add(persisted);
                        }
                    }
                }
            }
            return insertedElements;
        }

        public static List<SmartDetailHost> GetInsertedOrNewSmartDetailHostsFromElements(List<Element> elements) {
            List<SmartDetailHost> insertedElements = new List<SmartDetailHost>();
            if (elements != null) {
                foreach (var element in elements) {
                    if (element != null) {
                        var persisted = IHInfo.GetPersisteDetailHost(element);
                        if (persisted.HostInfo != null) {
                            insertedElements.Add(persisted);
                        } else {
                            // Elements without stored info are still returned, wrapped with null
                            // host info, so callers can treat them as new hosts.
                            insertedElements.Add(new SmartDetailHost(element, null));
                        }
                    }
                }
            }
            return insertedElements;
        }

        public static InsertedDetailAndHost GetInsertedDetailInfo(Element detail) {
            if (detail != null) {
                var persisted = IEInfo.GetPersisted(detail);
                //
                // Check in case where Detail element is copied without Entity
                //
                Element detailHost;
                // A detail copied without its entity has no stored host id. The host is then read
                // from the element's own host relation.
                if (persisted != null) {
                    detailHost = detail.Document.GetElement(persisted.HostGuid);
                } else {
                    detailHost = detail.GetHost();
                }

                // The result is null when no host is found or the host carries no host info.
                return InsertedDetailAndHost(detail, detailHost, persisted);
            }
            return null;
        }


        public static InsertedDetailAndHost InsertedDetailAndHost(Element detail, Element host, IEInfo ie) {
            if (host != null) {
                var persisted = IHInfo.GetPersisteDetailHost(host);
                // Details on hosts that have no stored host info are not reported.
                if (persisted.HostInfo != null) {
                    var persistedDetail = IHInfo.GetPersisteDetailHost(detail);
                    InsertedSmartDetailsByConfig insertedDetails;
                    // With a stored entity, the configuration is looked up by its id. Without one,
                    // it is matched from the detail element itself.
                    if (ie != null) {
                        insertedDetails = persisted.HostInfo.GetInsertedSmartDetailsByConfig(ie.DetailsConfigurationId);
                    } else {
                        insertedDetails = persisted.HostInfo.GetInsertedSmartDetailsByConfig(detail);
                    }
                    return new InsertedDetailAndHost(ie, persisted, insertedDetails, detail, persistedDetail);
                }
            }
            return null;
        }

    }
}
