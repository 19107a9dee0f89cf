using Ac.Gui.Controls;
using Ac.ProgressBar;
using Ac.Products;
using System;

namespace DallaZo.Utilities.AppDomainUtils
{
    /// <summary>
    /// Static Handling of the app domain.
    /// </summary>
    public class ConfigAppDomain
    {
        #region  3rd party use of the app domain setting
        /// <summary>
        /// These key names address AppDomain data shared by all code in the current domain.
        /// Changing a string changes which entry is used. The fields are public and not readonly,
        /// so assigning them at run time redirects every lookup.
        /// </summary>
        public static string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";
        public static string SmartDockVendorPanelNameDomainKey = "SmartDockVendorPanelName";
        public static string SmartDockVendorDomainKey = "SmartDockVendorDomainValue";

        #endregion

        #region Load Path
        /// <summary>
        /// GetComponentLibaryPathToMetricOrImperial.
        /// </summary>
        /// <returns></returns>
        public static string GetComponentLibaryPathToMetricOrImperial()
        {
            // Reads the LibraryPathFull key, which is not the LibraryPath key written by
            // SetComponentLibaryPath. A missing value gives an empty string.
            return GetValue("PelreLiaRevitBidExtentionsC47.LibraryPathFull", "").ToString();
        }

        /// <summary>
        /// Sets the path of the component library.
        /// </summary>
        /// <param name="path"></param>
        public static void SetComponentLibaryPath(string path)
        {
            try
            {
                SetValue("PelreLiaRevitBidExtentionsC47.LibraryPath", path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the path of the component library.
        /// </summary>
        /// <returns></returns>

        public static string GetComponentLibaryPath()
        {
            return GetValue("PelreLiaRevitBidExtentionsC47.LibraryPath", "").ToString();
        }

        /// <summary>
        /// Sets the Path of the Component in the domain
        /// </summary>
        /// <param name="path"></param>
        public static void SetComponentLibaryPathDomain(string path)
        {
            try
            {
                SetValue("DallaZo.Domain.LibraryPath", path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the Path of the Component in the domain
        /// </summary>
        /// <returns></returns>
        public static string GetComponentLibaryPathDomain()
        {
            try
            {
                return GetValue("DallaZo.Domain.LibraryPath", "").ToString();
            }
            catch
            {
            }
            return "";
        }

        #endregion
        #region dataPath
        /// <summary>
        /// Gets the data folder path of the Component in the domain
        /// </summary>
        /// <returns></returns>
        public static string GetComponentDataFolderPathDomain()
        {
            try
            {
                return GetValue("Ac.Domain.DataFolderPath", "").ToString();
            }
            catch
            {
            }
            return "";
        }
        #endregion

        #region AppDomain

        /// <summary>
        /// Sets a value to the current app domain
        /// </summary>
        public static void SetValue(string code, string value)
        {
            try
            {
                // The value is stored in the current AppDomain, so every add-in loaded there sees
                // it until it is overwritten. Errors are ignored.
                AppDomain.CurrentDomain.SetData(code, value);
                return;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets a value from the current app domain
        /// </summary>
        /// <param name="defaulValue">Default value</param>
        /// <returns></returns>
        public static string GetValue(string code, string defaulValue)
        {
            try
            {
                // Non-string data is returned through ToString. A missing or null entry, or any
                // error, gives defaulValue. A stored empty string is returned as empty and is not
                // replaced by the default.
                Object data = AppDomain.CurrentDomain.GetData(code);
                if (data != null)
                {
                    return data.ToString();
                }
                else
                {
                    return defaulValue;
                }
            }
            catch
            {
            }
            return defaulValue;
        }

        /// <summary>
        /// Is tool installed by Smart Documentation?
        /// </summary>
        /// <returns></returns>
        public static bool IsSmartDocumentation()
        {
            // Matches "DOCUMENTATION" case-sensitively in either the main or the CLT sub product
            // key.
            if (ConfigAppDomain.GetValue("ApplicationData_SubProductC47", "") == "DOCUMENTATION")
            {
                return true;
            }
            if (ConfigAppDomain.GetValue("ApplicationData_SubProductC47CLT", "") == "DOCUMENTATION")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Is tool installed by CLT?
        /// </summary>
        /// <returns></returns>
        public static bool IsWoodFramingClt()
        {
            // Checks only the main sub product key, case-sensitively against "CLT".
            if (ConfigAppDomain.GetValue("ApplicationData_SubProductC47", "") == "CLT")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Is tool installed by CLT or Smart Documentation?
        /// </summary>
        /// <returns></returns>
        public static bool IsWoodFramingCltOrSmartDocumentation()
        {
            if (IsWoodFramingClt())
            {
                return true;
            }
            if (IsSmartDocumentation())
            {
                return true;
            }
            return false;
        }

        #endregion
        #region Init AppDomain

        /// <summary>
        /// Initialisation of the app domain.
        /// </summary>
        /// <param name="LocalizationLanguage"></param>
        /// <param name="ApplicationData_ProductC47"></param>
        /// <param name="ApplicationData_SubProductC47"></param>
        /// <param name="HelpURL"></param>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductC47,
                                         string ApplicationData_SubProductC47, string HelpURL)
        {
            try
            {
              // The keys are set first, then the cancel button is hidden and the active function
              // cleared. Any exception is swallowed, so a failure silently skips the remaining
              // steps.
              ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.LocalizationLanguage", LocalizationLanguage);
              ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.HelpURL", HelpURL);
              ConfigAppDomain.SetValue("ApplicationData_ProductC47", ApplicationData_ProductC47);
              ConfigAppDomain.SetValue("ApplicationData_SubProductC47", ApplicationData_SubProductC47);
              Progress.HideCancelButton();
              ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.ActiveFunction", "");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Initialisation of the app domain.
        /// </summary>
        /// <param name="LocalizationLanguage"></param>
        /// <param name="ApplicationData_ProductC47"></param>
        /// <param name="ApplicationData_SubProductC47"></param>
        /// <param name="HelpURL"></param>
        /// <param name="ComponentDisplayName"></param>
        public static void InitAppDomain(string LocalizationLanguage, string ApplicationData_ProductC47,
                                         string ApplicationData_SubProductC47, string HelpURL, string ComponentDisplayName)
        {
            // The display name is set even if initialisation failed, because the first call
            // swallows its errors.
            InitAppDomain(LocalizationLanguage, ApplicationData_ProductC47, ApplicationData_SubProductC47, HelpURL);
            SetComponentDisplayName(ComponentDisplayName);
        }
        /// <summary>
        /// Sets the display name of the curren tool.
        /// </summary>
        /// <param name="ComponentDisplayName"></param>
        public static void SetComponentDisplayName(string ComponentDisplayName)
        {
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.ComponentDisplayName", ComponentDisplayName);
        }

        /// <summary>
        /// Sets the name of the current tool.
        /// </summary>
        /// <param name="componentName"></param>
        public static void SetComponentName(string componentName)
        {
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.ComponentName", componentName);
        }

        /// <summary>
        /// Gets the display name of the curren tool.
        /// </summary>
        public static string GetComponentDisplayName()
        {
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsC47.ComponentDisplayName", "").ToString();
        }

        /// <summary>
        /// Sets the ActiveFunction
        /// </summary>
        /// <param name="value"></param>
        public static void SetActiveFunction(string value)
        {
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.ActiveFunction", value);
        }

        /// <summary>
        /// Gets the ActiveFunction.
        /// </summary>
        public static string GetActiveFunction()
        {
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsC47.ActiveFunction", "").ToString();
        }

        /// <summary>
        /// Gets the name of the current tool.
        /// </summary>
        public static string GetComponentName()
        {
            // Falls back to "tools4revit" when no name has been set.
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsC47.ComponentName", "tools4revit").ToString();
        }

        /// <summary>
        /// Sets the version of the tool that is to be displayed to the user.
        /// </summary>
        /// <param name="displayVersion"></param>
        public static void SetDisplayVersion(string displayVersion)
        {
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.DisplayVersion", displayVersion);
        }

        /// <summary>
        /// Gets the version of the tool that is to be displayed to the user.
        /// </summary>
        /// <returns></returns>
        public static string GetDisplayVersion()
        {
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsC47.DisplayVersion", "").ToString();
        }

        /// <summary>
        /// Sets the program data folder.
        /// </summary>
        /// <param name="programDataForlder"></param>
        public static void SetComponentProgramDataForlder(string programDataForlder)
        {
            ConfigAppDomain.SetValue("PelreLiaRevitBidExtentionsC47.ProgramDataForlder", programDataForlder);
        }

        /// <summary>
        /// Gets the program data folder.
        /// </summary>
        public static string GetComponentProgramDataForlder()
        {
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsC47.ProgramDataForlder", "").ToString();
        }

        /// <summary>
        /// Opens the default help link of the current tool.
        /// The address is defined in the domain setting: PelreLiaRevitBidExtentionsC47.HelpURL
        /// </summary>
        public static void ShowHelp()
        {
            try
            {
                // Any error while reading the address or opening the link is ignored.
                string helpURL = GetHelpUrl("");
                if (helpURL != null)
                {
                    HttpLinkLauncher.OpenLink(helpURL);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The the Adress of the Help file if given else a default.
        /// </summary>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static string GetHelpUrl (string defaultValue = "")
        {
            return ConfigAppDomain.GetValue("PelreLiaRevitBidExtentionsC47.HelpURL", defaultValue);
        }


        #endregion
        #region Library

        /// <summary>
        /// Sets the Units of the Familys in the  Component Library (Tools4Revit)
        /// </summary>
        /// <param name="unitType"></param>
        /// <example>
        /// string metric = DallaZo.Utilities.AppDomainUtils.UnitSystemProvider.MetricMM;
        /// Utilities.AppDomainUtils.ConfigAppDomain.SetComponentLibraryUnitType(metric);
        /// </example>
        public static void SetComponentLibraryUnitType(string unitType)
        {
            try
            {
                // Errors are ignored. The getter returns an empty string when the value is unset.
                ConfigAppDomain.SetValue("Ac.RevitTRME.Extentions.LibraryUnitType", unitType);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the Units of the Familys in the  Component Library (Tools4Revit)
        /// </summary>
        /// <returns></returns>
        public static string GetComponentLibraryUnitType()
        {
            try
            {
                return ConfigAppDomain.GetValue("Ac.RevitTRME.Extentions.LibraryUnitType", "");
            }
            catch
            {
            }
            return "";
        }

        #endregion
        #region Help

        /// <summary>
        /// Gets the help page of a defined Component
        /// </summary>
        /// <param name="component"></param>
        /// <returns></returns>
        public static string GetHelpAdress(Component component)
        {
            try
            {

                // The help address is stored under the component's AppGuid value plus "HelpUrl",
                // so "X" gives the key "XHelpUrl". A missing parameter, a blank value or a blank
                // address returns an empty string.
                Parameter p = component.Parameters.Find(x => x.Key == "AppGuid");
                if (p != null)
                {
                    if (!String.IsNullOrWhiteSpace(p.Value))
                    {
                        string address = ConfigAppDomain.GetValue(p.Value + "HelpUrl", "");
                        if (!String.IsNullOrWhiteSpace(address))
                        {
                            return address;
                        }
                    }
                }
            }
            catch
            {
            }
            return string.Empty;
        }
        #endregion


        /// <summary>
        /// tools4revit
        /// string DesiredLanguageDomainKey = "SmartDockDesiredLanguage";
        /// value en or sv,de ect..
        /// </summary>
        /// <param name="twoLetterIsoLanguage"></param>
        public static void SetDesiredLanguage(string twoLetterIsoLanguage)
        {
            // A null or blank code is stored as "en", so the key always holds a value after this
            // call.
            if(string.IsNullOrWhiteSpace(twoLetterIsoLanguage))
            {
     
                twoLetterIsoLanguage = "en";
            }
            ConfigAppDomain.SetValue(ConfigAppDomain.DesiredLanguageDomainKey,twoLetterIsoLanguage);
        }
        public static string GetDesiredLanguage(String defaultValue="en")
        {

            // Returns "en" by default when the key has never been set.
            return ConfigAppDomain.GetValue(ConfigAppDomain.DesiredLanguageDomainKey, defaultValue);
        }

        public static string GetDockVendorDomainValue(string defaultValue)
        {
            return ConfigAppDomain.GetValue(ConfigAppDomain.SmartDockVendorDomainKey, defaultValue);
        }

        public static string GetPanelNameBySmartDock()
        {

            // "TOOLS 4 BIM" is used when no vendor panel name is set.
            return ConfigAppDomain.GetValue(ConfigAppDomain.SmartDockVendorPanelNameDomainKey, "TOOLS 4 BIM");
           
        }
    }
}
