/*
 * Removes smart-detail elements inserted on Revit host elements, together with the records of them
 * stored on those hosts. DeleteInstances, DeleteSmartDetails, DeleteSingleConfigurationDetails and
 * DeleteSelectedDetailsRuleElements turn the user's selection into SmartDetailHost or
 * InsertedDetailAndHost items. They then hand the items to SuccessDeleteEntityFromElement,
 * DeleteSingleRuleElements or DeleteAllHostedDetails, or delete one configuration's inserted
 * elements themselves. Those calls delete detail elements and their dependents, optionally the
 * gravity point element, reset mass and DC parameters, and clear or remove the host's stored
 * record. The static Progress window is shared, and each worker shows and hides it only when asked
 * to. Several methods catch exceptions and report failure as false or Result.Failed instead of
 * throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Utils;
using DallaZo.Revit.UnitUtilities;
using Ac.ProgressBar;
using DallaZo.ElementUtils;
using Ac.Mui;
using static DallaZo.ElementUtils.ParameterUtilsAc;
using SelectionUtils = DallaZo.ElementUtils.SelectionUtils;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;

namespace DallaZo.Revit.SmartDetails.HelperClasses
{
    /// <summary>
    /// Stateless helpers: all state they change lives in the document, in the hosts' stored records
    /// and in the shared Progress window.
    /// </summary>
    public static class DeleteHelperClass
    {
        /// <summary>
        /// Returns true as soon as any selected detail's UniqueId appears in one of the GUID lists
        /// recorded for its insertion group, and false for an empty list or when nothing matches.
        /// For example, picking one unrelated element and one recorded detail gives true on the
        /// second item.
        /// </summary>
        public static bool IsSmartDetailElement(List<InsertedDetailAndHost> selectedElements)
        {
            foreach (InsertedDetailAndHost insertedElement in selectedElements)
            {
                // The null-conditional chain yields null for a null item or an item without an
                // insertion group, so such items are skipped instead of throwing.
                List<InsertedRulesList> insertedGuids = insertedElement?.DetailsInsertionGroupInHost?.InsertedElementsToHost;
                if (insertedGuids != null)
                {
                    foreach (InsertedRulesList ruleInstance in insertedGuids)
                    {
                        foreach (string guid in ruleInstance.InsertedElementGUIDS)
                        {
                            // Only the detail's own id is compared; a match in any rule list of
                            // the group is enough.
                            if (guid == insertedElement.Detail.UniqueId)
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Wraps DeleteSingleRuleElements so callers get true when it completes and false when it
        /// throws; the exception itself is dropped.
        /// </summary>
        public static bool DeleteElementRuleElements(Document doc,
             List<InsertedDetailAndHost> selectedElements, bool showProgress = false)
        {
            try
            {
                DeleteSingleRuleElements(doc, selectedElements, showProgress);
                return true;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Handles valid hosts with split-rule insertions last, and for each host whose record
        /// names that same host deletes its inserted elements through IHInfo. With
        /// deleteGravityPoint it also deletes the gravity point element and the whole stored
        /// entity; otherwise the record is emptied and written back. Returns false if anything
        /// throws, hiding the progress window first.
        /// </summary>
        public static bool SuccessDeleteEntityFromElement(UIApplication uiApp,
            List<SmartDetailHost> selectedElements, bool deleteGravityPoint = false, bool showProgress = false)
        {
            try
            {
                // Increases only for hosts whose record matches, while the total counts the whole
                // selection, so the status can stop at, say, 2 of 5.
                int counter = 0;

                if (showProgress)
                {
                    Progress.Show(true);
                    // The MEP title is picked when the tool type's IsMepHanges returns true.
                    if (SmartDetailsGlobalSettings.SmartDetailsToolType.IsMepHanges()) 
                    {
                        Progress.SetTitle(Localization.GetString("titleDeletingSmartDetailsMep")); 
                    }
                    
                    else
                    {
                        Progress.SetTitle(Localization.GetString("titleDeletingSmartDetails"));
                    }
                }

                // This Ordering is needed because otherwise when can't retrive elements for IHInfo and IEInfo as elements have been delted already while being accessed on previous iteration
                List<SmartDetailHost> orderedForIHInfoRetrieval = OrderDeletableHostToHaveSplitedRulesAsLast(selectedElements.Where(
                    el => el.Host.IsValidObject).ToList());

                foreach (SmartDetailHost el in orderedForIHInfoRetrieval)
                {
                    // Mass parameters are reset for every valid host before its record is checked,
                    // so even hosts without a matching record lose their mass values.
                    DeleteMassParameters(el.Host);
                    IHInfo hostInfo = el.HostInfo;
                    if (hostInfo?.HostInfo != null)
                    {
                        // Only a record whose UId equals this host's UniqueId is acted on; any
                        // other host gets just the mass and DC resets.
                        if (el.Host.UniqueId == hostInfo.HostInfo.UId)
                        {
                            // Callback for IHInfo: it re-enters this method for one host with
                            // gravity-point deletion on and progress off, so the nested host is
                            // fully removed without touching the outer progress window.
                            void DeleteHostElement(SmartDetailHost host)
                            {
                                List<SmartDetailHost> hosts = new List<SmartDetailHost> { host };
                                SuccessDeleteEntityFromElement(uiApp, hosts, true, false);
                            }

                            if (showProgress)
                            {
                                counter++;
                                Progress.SetStatus(
                                    string.Format(
                                        Localization.GetString("titleDeleting") + " {0} of {1} " +
                                        Localization.GetString("titleElements") + ".",
                                        counter.ToString(), selectedElements.Count.ToString()));
                            }

                            IHInfo.DeleteInsertedElementsFromHost(el, DeleteHostElement);

                            // If this element has a gravity point, delete the gravity point element
                            if (deleteGravityPoint)
                            {
                                // The gravity point is found by its stored GUID; if that element
                                // no longer exists nothing is deleted, but the entity is still
                                // removed below.
                                if (hostInfo.ElementGravityPoint != null)
                                {
                                    Element gravityPointElement = CollectorUtils.GetElement(uiApp.ActiveUIDocument.Document,
                                        hostInfo.ElementGravityPoint.InsertedGravityPointGuid);
                                    if (gravityPointElement != null)
                                    {
                                        DocumentUtils.DeleteElement(gravityPointElement);
                                    }
                                }

                                IHInfo.DeleteEntity(el.Host);
                            }
                            else
                            {
                                // The entity stays on the host but is emptied of inserted elements
                                // and configurations, and PersistOn stores the emptied record on
                                // the host.
                                hostInfo.ClearInsertedElements();
                                hostInfo.ClearSmartDetailsConfigutations();
                                hostInfo.PersistOn(el.Host);
                            }
                        }
                    }
                    
                    // DC parameters are cleared for every valid host, whether its record matched
                    // or not.
                    DeleteDCParameters(el.Host);
                }

                if (showProgress)
                {
                    if (Progress.IsShown) { Progress.Hide(true); }
                }

                return true;
            }
            catch
            {
                if (showProgress && Progress.IsShown) { Progress.Hide(true); }
            }

            return false;
        }

        // Sometimes smart details are split on multiple same host element selection
        // We want to have Deletion of split elements occur after we remove original host elements
        // If we delete all smart detail elements on host and there are still other hosts of the same type left then smart detail will be restored without us needing to restore it
        private static List<SmartDetailHost> OrderDeletableHostToHaveSplitedRulesAsLast(List<SmartDetailHost> smartDetailHosts)
        {
            // Lists of zero or one host are returned as given. OrderBy on a bool puts false before
            // true and keeps the original order within each group, so hosts without any split-rule
            // insertion come first. If a record or rule is null the lambda throws, ToList runs
            // inside the try, and the unsorted list is returned.
            if (smartDetailHosts.Count > 1)
            {
                try
                {
                    return smartDetailHosts.OrderBy(x => x.HostInfo.GetAllInsertedConfigurations().Any(y => y.InsertedElementsToHost.Any(z => z.Rule.IsSplitRule))).ToList();
                    
                }
                catch
                {
                    // do nothing
                }
            }
            return smartDetailHosts;
        }


        /// <summary>
        /// For each selected detail, reloads its current host record, finds the rule list holding
        /// the detail, merges the configuration without that rule and deletes the rule's elements
        /// and their dependents. It then removes the rule list from the group and stores the
        /// record. An exception on one detail is swallowed and the loop moves on to the next.
        /// </summary>
        public static void DeleteSingleRuleElements(Document doc,
            List<InsertedDetailAndHost> elements, bool showProgress = false)
        {
            int counter = 0;

            if (showProgress)
            {
                Progress.Show(true);
                Progress.SetTitle(Localization.GetString("titleDeletingDetails"));
            }

            for (int i = 0; i < elements.Count; i++)
            {
                if (showProgress)
                {
                    counter++;
                    Progress.SetStatus(string.Format(
                            Localization.GetString("titleDeleting") + " {0} of {1} " +
                            Localization.GetString("titleElements") + ".", counter.ToString(),
                            elements.Count.ToString()));
                }

                try
                {
                    // Looked up again for each detail, so the picked details of one host share
                    // its record as the removals before left it.
                    InsertedDetailAndHost el = DetailsSelectionUtils.GetInsertedDetailInfo(elements[i].Detail);
                    // Nothing is done for a detail whose fresh lookup is null or whose host has no
                    // record.
                    if (el?.DetailHostInfo.HostInfo != null)
                    {
                        InsertedSmartDetailsByConfig configuration =
                            el.DetailsInsertionGroupInHost;

                        // The rule list in this host's group that contains the selected detail;
                        // when it is null nothing is deleted for this detail.
                        InsertedRulesList guidListToDelteForSelectedDetail = el.GetDetailRuleInHost();

                        if (guidListToDelteForSelectedDetail != null)
                        {
                            // The configuration is replaced by the merge result before any element
                            // is removed, so the stored record no longer lists the deleted rule.
                            configuration.SmartDetailsConfiguration = SmartDetailsConfiguration.MergeConfigurationsAfterDeleteBySelected(guidListToDelteForSelectedDetail.Rule, configuration.SmartDetailsConfiguration);
                            // Collects the remaining rules that still insert details, have a
                            // family symbol UID and an integer id of -1, and passes them with the
                            // document to HelperClass.SetSymbolIdInteger.
                            List<DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules.SDRule> sdRules = configuration.SmartDetailsConfiguration.GetAllConfigRules().FindAll(x => x.DetailSettings.FamilySymboUID != string.Empty && x.DetailSettings.FamilySymbolID == -1 && x.DetailSettings.InsertDetails);
                            HelperClass.SetSymbolIdInteger(doc, sdRules);                            
                            try
                            {
                                // Dependents of each inserted detail are removed first; if this
                                // throws it is ignored and the GUID deletion below still runs.
                                guidListToDelteForSelectedDetail.GetInsertedDetails(doc).ForEach(
                                    DeleteElementsFromParent);
                            }
                            catch 
                            {
                                // do nothing, if this step fails it is ok
                            }                                                        
                            
                            // The rule's own inserted elements are deleted by GUID, then the rule
                            // list is dropped from the group and the host record stored, so the
                            // next lookup in this loop sees the reduced record.
                            DocumentUtils.DeleteElements(doc, guidListToDelteForSelectedDetail.InsertedElementGUIDS);
                            configuration.InsertedElementsToHost.Remove(
                                guidListToDelteForSelectedDetail);
                            el.DetailHostInfo.HostInfo.PersistOn(el.DetailHostInfo.Host);
                        }
                    }
                }
                catch
                {
                }
            }

            if (showProgress)
            {
                if (Progress.IsShown) { Progress.Hide(true); }
            }

        }

        /// <summary>
        /// Works from each host outward: for every valid host it deletes the gravity point and all
        /// dependent elements, zeroes mass values and, when deleteSchema is true, removes the
        /// host's record entity. Hosts with a valued Assembly Name parameter are skipped
        /// completely, and one information message follows the loop if any were found.
        /// </summary>
        public static void DeleteAllHostedDetails(UIApplication uiApp, bool deleteSchema,
            List<SmartDetailHost> selectedElements, bool showProgress = true)
        {
            bool assemblyElements = false;
            int counter = 0;
            if (showProgress)
            {
                Progress.Show(true);
                Progress.SetTitle(Localization.GetString("titleDeletingDetails"));
            }

            // Where is evaluated lazily while the loop runs, so a host made invalid by an earlier
            // iteration's deletions is skipped when it is reached.
            foreach (SmartDetailHost it in selectedElements.Where(el => el.Host.IsValidObject))
            {
                try
                {

                    if (it.HostInfo != null)
                    {
                        if (it.Host?.IsValidObject == true)
                        {
                            if (showProgress)
                            {
                                // Counts only hosts that have a record, against the full selection
                                // count.
                                counter++;
                                Progress.SetStatus(
                                    string.Format(
                                        Localization.GetString("titleDeleting") + " {0} of {1} " +
                                        Localization.GetString("titleElements") + " " +
                                        Localization.GetString("titleDetails") + ".",
                                        counter.ToString(), selectedElements.Count.ToString()));
                            }

                            Parameter parameter = ParameterUtilsAc.GetParameter(it.Host, "Assembly Name");
                            // A host in an assembly is skipped with continue, so its gravity
                            // point, dependents, mass parameters and record are all left alone;
                            // the flag only drives the message at the end.
                            if (parameter != null && parameter.HasValue)
                            {
                                assemblyElements = true;
                                continue;
                            }

                            // Gravity point removal happens only for hosts with a record; hosts
                            // without one go straight on to dependent deletion.
                            DeleteGravityPoint(it, uiApp.ActiveUIDocument.Document);
                        }
                    }

                    DeleteElementsFromParent(it.Host);
                    DeleteMassParameters(it.Host);

                    if (deleteSchema)
                    {
                        // The record entity is removed only when the caller asks for it; otherwise
                        // the record remains even though its elements are gone.
                        DetailsSelectionUtils.RemoveIHInfoEntity(it);
                    }
                }
                catch
                {
                }
            }
            if (showProgress)
            {
                if (Progress.IsShown) { Progress.Hide(true); }
            }

            if (assemblyElements)
            {
                // Shown once after the progress window is hidden, however many assembly hosts were
                // skipped.
                System.Windows.Forms.MessageBox.Show(Localization.GetString("messageDetailsCannotBeDeletedFromAssembly"),
                    Localization.GetString("tDeleteAllElements"),
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Deletes the element referenced as the host's gravity point when a record exists and the
        /// stored host id matches the host element's id. The reference is cleared in the in-memory
        /// record whether or not the element is still found, but this method does not call
        /// PersistOn. Returns true only when an element was deleted.
        /// </summary>
        public static bool DeleteGravityPoint(SmartDetailHost host, Document doc)
        {
            if (host?.HostInfo != null && doc != null)
            {
                if (host.HostInfo?.ElementGravityPoint != null && host.IsHostInfoIdEqualToHostElementId())
                {
                    // is correct, because somehow we can get gravity point eleemnt which 
                    // is placed on semth other then orginal
                    Element el =
                        CollectorUtils.GetElement(doc, host.HostInfo.ElementGravityPoint.InsertedGravityPointGuid);

                    host.HostInfo.ElementGravityPoint = null;

                    if (el != null)
                    {
                        DocumentUtils.DeleteElement(el);
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the "DC" and "Details Created-Updated" parameters to empty text; each one is
        /// skipped when the element does not have it.
        /// </summary>
        public static void DeleteDCParameters(Element e)
        {
            Parameter dcParameter = ParameterUtilsAc.GetParameter(e, "DC");

            if (dcParameter != null)
            {
                ParameterUtilsAc.SetParameterValue(dcParameter, "");
            }

            Parameter dcMepParameter = ParameterUtilsAc.GetParameter(e, "Details Created-Updated");
            if (dcMepParameter != null)
            {
                ParameterUtilsAc.SetParameterValue(dcMepParameter, "");
            }
        }

        /// <summary>
        /// Zero kilograms is converted to Revit's internal mass units and written to Element Mass
        /// and Assembly Mass; each parameter is skipped when absent.
        /// </summary>
        public static void DeleteMassParameters(Element e)
        {
            Parameter elementMass = ParameterUtilsAc.GetParameter(e, "Element Mass");

            if (elementMass != null)
            {
                ParameterUtilsAc.SetParameterValue(elementMass,
                    UnitsToApiConversionExtensionMethods.DUT_KILOGRAMS_MASS_ToApi(0));
            }

            Parameter assemblyMass = ParameterUtilsAc.GetParameter(e, "Assembly Mass");

            if (assemblyMass != null)
            {
                ParameterUtilsAc.SetParameterValue(assemblyMass,
                    UnitsToApiConversionExtensionMethods.DUT_KILOGRAMS_MASS_ToApi(0));
            }
        }

        /// <summary>
        /// Clears the element's DC parameters, then deletes the elements FrameAssemblyUtilities
        /// collects for its assembly, except the element itself and any duct or pipe insulation.
        /// Null or invalid elements are ignored, and the element itself is never deleted here.
        /// </summary>
        public static void DeleteElementsFromParent(Element e)
        {
            if (e != null)
            {
                if (e.IsValidObject)
                {
                    DeleteDCParameters(e);

                    List<Element> parents = new List<Element> { e };
                    List<Element> dependents = FrameAssemblyUtilities.GetAllElementsForAssemblyFromElements(parents, false, true, true);
                    // Matched by Id rather than by reference, and only the first matching entry is
                    // removed from the list.
                    Element elemInCollection = dependents.Find(x => x.Id == e.Id);
                    if (elemInCollection != null)
                    {
                        dependents.Remove(elemInCollection);
                    }

                    // Insulation elements are not deleted here, even when they are collected as
                    // dependents.
                    dependents.RemoveAll(x => x is DuctInsulation || x is PipeInsulation);

                    if (dependents.Count > 0)
                    {
                        // Called only when something is left after the exclusions; for example, a
                        // host whose only dependents are pipe insulation triggers no deletion.
                        DocumentUtils.DeleteElementsOneByOne(dependents, e.Document);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes all smart details on the given hosts, or on the selected hosts that have them
        /// when none are given, then removes each still-valid host's record entity. Returns Failed
        /// for an empty list or any exception.
        /// </summary>
        public static Result DeleteSmartDetails(UIApplication uiApp,
            List<SmartDetailHost> selectedElements = null, bool deleteSchema = true)
        {
            try
            {
                if (selectedElements == null)
                {
                    selectedElements =
                        DetailsSelectionUtils.GetSelectedHostElementsHavingSmartDetails(uiApp.ActiveUIDocument);
                }

                if (selectedElements.Count > 0)
                {
                    // Gravity points are deleted and progress is shown; a false result stops
                    // before any record entity is removed.
                    if (!SuccessDeleteEntityFromElement(uiApp, selectedElements, true, true))
                    {
                        return Result.Failed;
                    }
                    foreach (SmartDetailHost el in selectedElements.Where(el => el.Host.IsValidObject))
                    {
                        DetailsSelectionUtils.RemoveIHInfoEntity(el);
                    }

                    return Result.Succeeded;
                }
            }
            catch
            {
            }

            return Result.Failed;
        }

        /// <summary>
        /// With deleteAll, takes hosts from the given grid element, else from the selection, else
        /// from a prompt, and deletes everything inserted on them. If none of them has a record,
        /// the first element's IEInfo leads to the host it was inserted on. Without deleteAll only
        /// the selected details' rules are deleted. Succeeded is returned only after a deletion and
        /// a regeneration.
        /// </summary>
        public static Result DeleteInstances(UIApplication uiApp, Element datagridElement, bool deleteAll = true,
            bool deleteGravityPoint = false, bool showProgress = false)
        {
            UIDocument uiDoc = uiApp.ActiveUIDocument;

            if (deleteAll)
            {
                List<Element> elements = new List<Element>();
                if (datagridElement == null)
                {
                    elements = SelectionUtils.GetSelectionElements(uiDoc);
                }
                else
                {
                    elements.Add(datagridElement);
                }

                // An empty selection falls back to prompting the user for host elements.
                if (elements.Count == 0)
                {
                    elements = DetailsSelectionUtils.GetSelectedHostElementsOrPrompt(uiDoc);
                }

                List<SmartDetailHost> selectedElements = DetailsSelectionUtils.GetInsertedSmartDetailHostsFromElements(elements);
                // At least one host needs a record for this branch; otherwise the elements are
                // treated as inserted details below.
                if (selectedElements.Any(x => x.HostInfo != null))
                {
                    selectedElements = DetailsSelectionUtils.FilterOutCopiedElementsAndRemoveInsertedEntity(selectedElements);
                    if (SuccessDeleteEntityFromElement(uiApp, selectedElements, deleteGravityPoint))
                    {
                        uiDoc.Document.Regenerate();
                        return Result.Succeeded;
                    }
                }
                else
                {
                    // The first element's IEInfo, if present, gives the UId of its host, and that
                    // host's SmartDetailHost replaces the whole list before deletion.
                    IEInfo ieInfo = IEInfo.GetPersisted(elements[0]);
                    if (ieInfo != null)
                    {
                        Element ieInfoHost = CollectorUtils.GetElement(uiDoc.Document, ieInfo.HostInfo.UId);
                        selectedElements.Clear();
                        selectedElements.Add(IHInfo.GetPersisteDetailHost(ieInfoHost));
                        selectedElements = DetailsSelectionUtils.FilterOutCopiedElementsAndRemoveInsertedEntity(selectedElements);
                        if (SuccessDeleteEntityFromElement(uiApp, selectedElements, deleteGravityPoint))
                        {
                            uiDoc.Document.Regenerate();
                            return Result.Succeeded;
                        }
                    }
                    else
                    {
                        string message;
                        if (SmartDetailsGlobalSettings.SmartDetailsToolType.IsMepHanges())
                        {
                            message = Localization.GetString("messageSelectedDontBelongsToSDMep");
                        }
                        else
                        {
                            message = Localization.GetString("messageSelectedDontBelongsToSD");
                        }

                        // Shown when the element is neither a recorded host nor an inserted
                        // detail; the method then returns Failed.
                        System.Windows.Forms.MessageBox.Show(message,
                        Localization.GetString("cDeleteAllInserted"), System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }

                return Result.Failed;
            }

            // Reached only when deleteAll is false.
            return DeleteSelectedDetailsRuleElements(showProgress, uiDoc);
        }

        /// <summary>
        /// Resets the host's mass and DC parameters and then deletes the elements inserted on it
        /// for one configuration. With clearRecordDoNotDeleteToRetainInsertOrder the
        /// configuration's record is cleared but kept in place; otherwise it is removed. Returns
        /// Succeeded for any non-null host, even when nothing was recorded for the configuration.
        /// </summary>
        public static Result DeleteSingleConfigurationDetails(UIApplication uiApp,
            SmartDetailHost detailsHost, SmartDetailsConfiguration configuration, bool clearRecordDoNotDeleteToRetainInsertOrder = false)
        {
            UIDocument uiDoc = uiApp.ActiveUIDocument;

            if (detailsHost != null)
            {
                DeleteMassParameters(detailsHost.Host);
                DeleteDCParameters(detailsHost.Host);

                // Same re-entrant callback as in SuccessDeleteEntityFromElement: hosts handed back
                // by IHInfo are fully deleted with gravity points and no progress window.
                void DeleteHostElement(SmartDetailHost host)
                {
                    List<SmartDetailHost> hosts = new List<SmartDetailHost> { host };
                    SuccessDeleteEntityFromElement(uiApp, hosts, true, false);
                }

                InsertedSmartDetailsByConfig insertedByConfig =
                    detailsHost.HostInfo.GetInsertedSmartDetailsByConfig(configuration);
                if(insertedByConfig != null)
                {
                    IHInfo.DeleteElementOfInsertedConfiguration(insertedByConfig, uiApp.ActiveUIDocument.Document, DeleteHostElement);

                    //old config removed
                    if (clearRecordDoNotDeleteToRetainInsertOrder)
                    {
                        detailsHost.HostInfo.ClearInsertedSmartDetailsRecord(insertedByConfig, configuration);
                    }
                    else
                    {
                        detailsHost.HostInfo.RemoveInsertedSmartDetailsRecord(insertedByConfig);
                    }
                    // Regeneration happens only when a record existed for the configuration.
                    uiDoc.Document.Regenerate();
                }

                
                return Result.Succeeded;
            }

            return Result.Failed;
        }

        /// <summary>
        /// Deletes the rule elements of the currently selected inserted details. If none of them is
        /// a recorded smart detail, an information message is shown; an empty selection or a failed
        /// deletion returns Failed without a message.
        /// </summary>
        public static Result DeleteSelectedDetailsRuleElements(bool showProgress, UIDocument uiDoc)
        {
            List<InsertedDetailAndHost> selectedElements = DetailsSelectionUtils.GetSelectedInsertedDetails(uiDoc);
            if (selectedElements.Count > 0)
            {
                if (IsSmartDetailElement(selectedElements))
                {
                    if (DeleteElementRuleElements(uiDoc.Document, selectedElements, showProgress))
                    {
                        uiDoc.Document.Regenerate();
                        return Result.Succeeded;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(Localization.GetString("labelSelectSmartDetailtoDelete"),
                        Localization.GetString("cDeleteBySelected"), System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Information);
                }
            }

            return Result.Failed;
        }
    }
}
