/*
 * Runs the assembly dimension calculation as a user command. It takes the selected assemblies, or
 * prompts for them, and keeps those belonging to the current tool. If none remain, it falls back
 * to every matching assembly in the document. The list is sorted and the selection cleared. The
 * user then picks the area calculation options. Only if that dialog succeeds is each assembly
 * processed under a cancellable progress bar. The result is Cancelled when there is nothing to
 * process or the dialog is declined.
 */
using System;
using System.Linq;
using System.Text;
using Ac.ProgressBar;
using DallaZo.Revit.FramingExtensions4D.Classes.Analysis.Area;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection;
using DallaZo.Revit.FramingExtensions4D.Classes.Selection.Filters.Assembly;
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;


namespace DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Services.Parameters
{
    public class CalculateAssemblyDimensionParametersService
    {
        private readonly Autodesk.Revit.UI.UIDocument _uiDoc;
        /// <summary>
        /// One calculator instance is reused for every assembly.
        /// </summary>
        private AssemblyDimensionParametersCalculator _calculator = new AssemblyDimensionParametersCalculator();
        private readonly string _frameHostString;

        public CalculateAssemblyDimensionParametersService(Autodesk.Revit.UI.UIDocument uiDoc)
        {
            _uiDoc = uiDoc;
            // The tool's host string is read once at construction. IsCurrentToolAssembly compares
            // against this stored value.
            _frameHostString = GLOBAL_STATE.GetToolFrameHostString();
        }


        public Autodesk.Revit.UI.Result PromptToCalculateAssemblyDimensionParameters(string title)
        {
            try
            {
                var assemblies =
                    FramedHostObjectSelectionManager.GetSelectedAssembliesOrPrompt(_uiDoc)
                        .Where(IsCurrentToolAssembly)
                        .ToList();

                // With no matching selection, every assembly in the document that passes the
                // assembly filter and the tool check is used.
                if (!assemblies.Any())
                {
                    var filter = new FramingAssemblySelectionFilter(false);

                    assemblies = ElementUtils.CollectorUtils.GetElementsOfCategory(_uiDoc.Document,
                            BuiltInCategory.OST_Assemblies)
                        .Where(x => filter.AllowElement(x))
                        .Where(IsCurrentToolAssembly)
                        .Cast<AssemblyInstance>()
                        .ToList();
                }

                assemblies = FramingExtensions4D.Classes.Selection.SortUtilities.SortByLevelAndId(assemblies);

                ElementUtils.SelectionUtils.ClearSelection(_uiDoc);

                if (assemblies.Any())
                {
                    // The factory must assign this out parameter, so the always-true initial value
                    // is replaced before it is used.
                    Predicate<Element> validToDimensionPredicate = x => true;

                    var areaCalculator = FramingExtensions4D.Classes.Analysis.Area.AssemblyAreaCalculatorFactory
                        .CreateWitUiPrompt(title, _uiDoc.Document,
                            out validToDimensionPredicate,
                            out var success);

                    // When the options dialog fails or is declined, execution falls through to the
                    // Cancelled result at the end.
                    if (success)
                    {
                        Progress.Show(FramingExtensions4D.Classes.Utils.FramingLocalizationUtils.GetString(
                            "messageCalculatingAssemblyDimensions"), true);
                        Progress.ShowCancelButton();

                        var count = 0;
                        foreach (var assembly in assemblies)
                        {
                            Progress.SetStatus(string.Format(FramingLocalizationUtils.GetString("globalCaptionOneOfElements"),
                                ++count, assemblies.Count));

                            _calculator.CalculateAssemblyDimensionParameters(assembly, areaCalculator,
                                validToDimensionPredicate);

                            // Checked after each assembly, so the assembly being processed is
                            // completed before stopping.
                            if (Progress.WasTerminatedByUser)
                                return Autodesk.Revit.UI.Result.Cancelled;
                        }

                        return Autodesk.Revit.UI.Result.Succeeded;
                    }
                }
            }
            catch
            {
                // The finally block below still hides the progress bar after this return.
                return Autodesk.Revit.UI.Result.Failed;
            }
            finally
            {
                if (Progress.IsShown)
                    Progress.Hide(true);
            }

            // Reached when there were no assemblies or the options dialog did not succeed.
            return Autodesk.Revit.UI.Result.Cancelled;
        }

        /// <summary>
        /// An element belongs to the current tool when either its instance or its type parameter
        /// "Framing" equals the stored host string.
        /// </summary>
        public bool IsCurrentToolAssembly(Element element)
        {
            return element.GetParameterValueString("Framing") == _frameHostString ||
                   element.GetTypeParameterValueString("Framing") == _frameHostString;
        }
    }
}
