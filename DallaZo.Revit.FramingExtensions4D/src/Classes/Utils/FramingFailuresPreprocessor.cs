/*
 * Silences a fixed set of Revit warnings and resolves some errors while a transaction's failures
 * are processed. PreprocessFailures walks the failure messages in order. A warning whose
 * definition is in the hide list, or whose GUID text matches one of the fixed GUIDs, is deleted. A
 * matching error is resolved, and the method returns ProceedWithCommit at once, so later messages
 * are not examined in that call. A group atom violation shows a message box, and CannotMakeTypeCB
 * errors are resolved only when GLOBAL_SETTINGS.DeleteCantMakeTypeErrors is set. When nothing is
 * resolved, or an exception escapes the loop, Continue is returned.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

using DallaZo.Revit.Extentions.Utilities;
using DallaZo.Utilities;
using DallaZo.ElementUtils;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Utils
{
    public class FramingFailuresPreprocessor : IFailuresPreprocessor
    {
        /// <summary>
        /// Declared without an initializer, so it holds null until some code assigns an instance.
        /// </summary>
        public static FramingFailuresPreprocessor GetFramingFailuresProcessor;

        /// <summary>
        /// Checked with List.Contains for every message. An id listed here makes matching warnings
        /// get deleted and matching errors go through the resolution checks below, so adding an id
        /// affects both severities.
        /// </summary>
        readonly List<FailureDefinitionId> _failuresToHide =
                new List<FailureDefinitionId>()
                {
                    BuiltInFailures.InaccurateFailures.InaccurateBeamOrBrace,
                    BuiltInFailures.InaccurateFailures.InaccurateLine,
                    BuiltInFailures.ColumnInsideWallFailures.CopingWarningExtension,
                    BuiltInFailures.JoinElementsFailures.CannotJoinElements,
                    BuiltInFailures.JoinElementsFailures.CannotJoinElementsError,
                    BuiltInFailures.JoinElementsFailures.CannotJoinElementsStructural,
                    BuiltInFailures.JoinElementsFailures.CannotJoinElementsStructuralError,
                    BuiltInFailures.JoinElementsFailures.CannotJoinElementsWarn,
                    BuiltInFailures.JoinElementsFailures.CannotKeepJoined,
                    BuiltInFailures.ColumnInsideWallFailures.ColumnInsideWall,
                    BuiltInFailures.DimensionFailures.LinearConstraintNotParallel,
                    BuiltInFailures.DimensionFailures.DimensionOverrideNearByIsLost,
                    BuiltInFailures.AssemblyFailures.DeleteAssemblyInstWithViewsWarn,
                    BuiltInFailures.AssemblyFailures.NoElementsLeftInExistingAssembly,
                    BuiltInFailures.AssemblyFailures.AssemblyDeleteTypeWarn,
                    BuiltInFailures.AssemblyFailures.AssemblyDisassembleInstanceWarn,
                    BuiltInFailures.AssemblyFailures.AddedElementsNotSamePhaseAsAssembly,
                    BuiltInFailures.AssemblyFailures.AssemblyDidNotMatchRequestedTypeWarn,
                    BuiltInFailures.AssemblyFailures.AssemblyInheritTypeWarn,
                    BuiltInFailures.AssemblyFailures.AssemblyInvalidMember,
                    BuiltInFailures.AssemblyFailures.AssemblyNewTypeWarn,
                    BuiltInFailures.AssemblyFailures.AssemblyRenameTypeWarn,
                    BuiltInFailures.AssemblyFailures.CouldNotAcquireAssemblyViews,
                    BuiltInFailures.AssemblyFailures.CouldNotChangeTypeOfAssembly,
                    BuiltInFailures.AssemblyFailures.DeleteAssemblyInstWithViewsWarn,
                    BuiltInFailures.AssemblyFailures.DeleteShopDrawingsWarn,
                    BuiltInFailures.AssemblyFailures.ElementsNotAllowedAreNotAddedToAssembly,
                    BuiltInFailures.AssemblyFailures.IneligibleElementsInAssembly,
                    BuiltInFailures.AssemblyFailures.MixedPhasesInAssembly,
                    BuiltInFailures.AssemblyFailures.NoElementsAddedtoNewAssembly,
                    BuiltInFailures.AssemblyFailures.NoElementsLeftInExistingAssembly,
                    BuiltInFailures.AssemblyFailures.NoEligibleElementsInAssembly,
                    BuiltInFailures.AssemblyFailures.SomeElementsPreventAssemblyTypeChange,
                    BuiltInFailures.CutFailures.CannotCutGeometryWarn,
                    BuiltInFailures.CutFailures.CannotCutGeometry,
                    BuiltInFailures.CutFailures.CantCutHostWithInstance,
                    BuiltInFailures.CutFailures.CannotCutInstanceOut,
                    BuiltInFailures.CutFailures.CannotCutInstanceOutError,
                    BuiltInFailures.CutFailures.CannotCutInstanceOutGen,
                    BuiltInFailures.CutFailures.CannotCutInstanceOutGenError,
                    BuiltInFailures.CutFailures.CannotCutInstanceOutGenWarn,
                    BuiltInFailures.CutFailures.CannotCutInstanceOutWarn,
                    BuiltInFailures.CutFailures.CutoutNotCuttingAnything,
                    BuiltInFailures.CutFailures.HostCutoutForInsertionFailure

                };

        /// <summary>
        /// Each message is handled by several independent checks: the group notice, then the
        /// hide-list check, then the CannotMakeTypeCB check. A message can be deleted by the second
        /// check and still be compared by the third.
        /// </summary>
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            try
            {
                IList<FailureMessageAccessor> failureAccessorMessages = new List<FailureMessageAccessor>();
                failureAccessorMessages = failuresAccessor.GetFailureMessages();
                // Keeps the group message box to one showing per call, even when several group
                // violation messages arrive together.
                var groupFailureAlreadyThrown = false;
                foreach (FailureMessageAccessor failure in failureAccessorMessages)
                {
                    FailureDefinitionId id = failure.GetFailureDefinitionId();
                    var unnamedFailureGuid = Guid.Empty;
                    try
                    {
                        // Parsed again on each iteration. Its text form is compared with the
                        // failure's GUID text in the hide check below.
                        unnamedFailureGuid = Guid.Parse("807adcd9-c8be-4986-a60f-b8fe131c293c");
                    }
                    catch
                    {
                    }


                    // Only informs the user; the group failure itself is not deleted or resolved
                    // here unless a later check matches it.
                    if (id == BuiltInFailures.GroupFailures.AtomViolationWhenMultiPlacedInstances && !groupFailureAlreadyThrown)
                    {
                        MessageBoxUtilities.ShowMessage1("Can't modify frame in Group, first use 'Remove from Group' command", MessageBoxIcon.Exclamation, true, false);
                        groupFailureAlreadyThrown = true;
                    }

                    // GUIDs are compared as text. Guid.ToString() yields lowercase hyphenated
                    // text, which is the same form as these literals.
                    if (_failuresToHide.Contains(id)
                        || id.Guid.ToString() == "cf6d30d0-833d-4334-b550-40fb48e6b314"
                        || id.Guid.ToString() == "306b523c-1844-44ff-b32c-6244ca689fec"
                        || id.Guid.ToString() == "3b1a170d-d127-41f3-beb0-95273f21f98e"
                        || id.Guid.ToString() == unnamedFailureGuid.ToString())
                    {
                        // An exception from deleting or resolving one message is swallowed, and
                        // the loop moves on to the next message.
                        try
                        {
                            if (failure.GetSeverity() == FailureSeverity.Warning)
                            {
                                failuresAccessor.DeleteWarning(failure);
                            }
                            else if (failure.GetSeverity() == FailureSeverity.Error)
                            {
                                // An error is resolved here unless DeleteElements is its one and
                                // only resolution. Example: an error offering DeleteElements plus
                                // one other resolution (count 2) is resolved at once. One offering
                                // just DeleteElements (count 1) falls through to the assembly
                                // check.
                                if (!failure.HasResolutionOfType(FailureResolutionType.DeleteElements) || failure.GetNumberOfResolutions() != 1)
                                {
                                    failuresAccessor.ResolveFailure(failure);
                                    // Returning ends the loop, so messages after this one are not
                                    // looked at in this call.
                                    return FailureProcessingResult.ProceedWithCommit;
                                }
                                else
                                {
                                    // Only assembly failures are allowed to have their sole
                                    // DeleteElements resolution applied. Other hidden errors that
                                    // offer only DeleteElements are left untouched.
                                    if (id == BuiltInFailures.AssemblyFailures.DeleteAssemblyInstWithViewsWarn
                                        || id == BuiltInFailures.AssemblyFailures.NoElementsLeftInExistingAssembly
                                        || id == BuiltInFailures.AssemblyFailures.AssemblyDeleteTypeWarn
                                        || id == BuiltInFailures.AssemblyFailures.AssemblyDisassembleInstanceWarn
                                        || id == BuiltInFailures.AssemblyFailures.AddedElementsNotSamePhaseAsAssembly
                                        || id == BuiltInFailures.AssemblyFailures.AssemblyDidNotMatchRequestedTypeWarn
                                        || id == BuiltInFailures.AssemblyFailures.AssemblyInheritTypeWarn
                                        || id == BuiltInFailures.AssemblyFailures.AssemblyInvalidMember
                                        || id == BuiltInFailures.AssemblyFailures.AssemblyNewTypeWarn
                                        || id == BuiltInFailures.AssemblyFailures.AssemblyRenameTypeWarn
                                        || id == BuiltInFailures.AssemblyFailures.CouldNotAcquireAssemblyViews
                                        || id == BuiltInFailures.AssemblyFailures.CouldNotChangeTypeOfAssembly
                                        || id == BuiltInFailures.AssemblyFailures.DeleteAssemblyInstWithViewsWarn
                                        || id == BuiltInFailures.AssemblyFailures.DeleteShopDrawingsWarn
                                        || id == BuiltInFailures.AssemblyFailures.ElementsNotAllowedAreNotAddedToAssembly
                                        || id == BuiltInFailures.AssemblyFailures.IneligibleElementsInAssembly
                                        || id == BuiltInFailures.AssemblyFailures.MixedPhasesInAssembly
                                        || id == BuiltInFailures.AssemblyFailures.NoElementsAddedtoNewAssembly
                                        || id == BuiltInFailures.AssemblyFailures.NoElementsLeftInExistingAssembly
                                        || id == BuiltInFailures.AssemblyFailures.NoEligibleElementsInAssembly
                                        || id == BuiltInFailures.AssemblyFailures.SomeElementsPreventAssemblyTypeChange
                                        )
                                    {
                                        // In this branch the only resolution is DeleteElements, so
                                        // resolving applies it.
                                        if (failure.HasResolutionOfType(FailureResolutionType.DeleteElements))
                                        {
                                            failuresAccessor.ResolveFailure(failure);
                                            return FailureProcessingResult.ProceedWithCommit;
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                        }
                    }
                    // Runs for every message, whether or not it matched the hide list above.
                    if (id == BuiltInFailures.FamilyFailures.CannotMakeTypeCB)
                    {
                        if (GLOBAL_SETTINGS.DeleteCantMakeTypeErrors)
                        {
                            // The reverse of the earlier test: this error is resolved only when
                            // DeleteElements is its single resolution. With two or more
                            // resolutions it is left for Revit's normal handling.
                            if (failure.HasResolutionOfType(FailureResolutionType.DeleteElements) && failure.GetNumberOfResolutions() == 1)
                            {
                                failuresAccessor.ResolveFailure(failure);
                                return FailureProcessingResult.ProceedWithCommit;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Also reached when the outer catch swallows an exception, so a processing error
            // leaves the failures for Revit to handle as usual.
            return FailureProcessingResult.Continue;
        }
    }
}
