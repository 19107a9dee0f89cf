/*
 * Renames a Revit view to a prefixed name, optionally retrying with numeric suffixes, and reports
 * through a bool and the assembly error log whether the view ended up with the requested name.
 */
using Autodesk.Revit.DB;
using DallaZo.ElementUtils;
using DallaZo.Revit.FramingExtensions4D.Resources.ML;
using System;
using DallaZo.Revit.FramingExtensions4D.Forms.AssemblyErrorReport;
using DallaZo.CompoundStructureExtensions;

namespace DallaZo.Revit.FramingExtensions4D.Classes.WorkShop
{
    public class ViewConfigItem
    {

        #region Methods



        public bool SetViewName(View view, string name, string viewNamePrefix = "", bool tryToSetOtherNameIfFailedToSetPassedOne = false, bool addErrorsToLog = true)
        {
            try
            {
                // A null view, or a prefix-plus-name that is only whitespace, skips renaming and
                // falls through to return true.
                if ((view != null) && ((viewNamePrefix + name).Trim().Length > 0))
                {
                    if (tryToSetOtherNameIfFailedToSetPassedOne)
                    {
                        string newName = name;
                        // Each failed attempt swaps in name plus the loop counter, so for name "A"
                        // the tries are A, A1, A2, A3, A4; the A5 set on the last failure is never
                        // tried.
                        for (int i = 1; i <= 5; i++)
                        {
                            try
                            {
                                view.SetViewName(viewNamePrefix + newName);
                                break;
                            }
                            catch
                            {
                                newName = name + i.ToString();
                            }
                        }
                    }
                    else
                        view.SetViewName(viewNamePrefix + name);


                    // The name is read back rather than trusting the setter, so a rename that did
                    // not take effect is caught here.
                    if (view.GetViewName() != viewNamePrefix + name)
                    {
                        if(addErrorsToLog)
                            AssemblyErrorLoger.Log(ReportItemType.SettingAssemblyViewNameFailed, view, string.Format(SmartAssembliesML.GetString(SmartAssemblies.warnSettingAssemblyViewNameFailed), viewNamePrefix + name));
                        return false;
                    }
                }

            }
            catch
            {
                // Any exception, including one thrown by the non-retry setter, yields false
                // without logging.
                return false;
            }
            return true;
        }


        #endregion
    }
}
