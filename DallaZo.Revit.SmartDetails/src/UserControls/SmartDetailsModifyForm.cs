/*
 * Opens the Revit element browser for one category, either modeless or modal, and turns it into a
 * panel for inserting, updating and deleting smart details and gravity points on the listed host
 * elements. ShowModifyCategory stores the UI application, title and update flag in static fields.
 * One of two show paths then builds a Runner, loads a SettingsConfigurationRepository, picks a row
 * filter from the update flag and customizes the form. AddFloorManagementButtons docks an
 * SDManager panel into the browser and wires its buttons to handlers that read the grid selection,
 * call the static delegates or Core helpers, and refresh the affected rows. All state sits in
 * static fields shared by every handler, and closing the form saves its size, location and two
 * checkbox states for ShowModal to restore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Ac.Mui;
using Ac.ProgressBar;
using Ac.Revit.Extensions.Forms.GravityPointErrorReport;
using DallaZo.Common.Excecutors.AppDomainBasedStatic;
using DallaZo.Common.UI;
using DallaZo.ElementExtentions;
using DallaZo.ElementUtils;
using DallaZo.Repository.Common;
using DallaZo.Revit.Extentions;
using DallaZo.Revit.Extentions.Common.Controls;
using DallaZo.Revit.Extentions.Common.Controls.Modify2.Controllers.ModifyModlessFormControls;
using DallaZo.Revit.FramingExtensions4D;
using DallaZo.Revit.FramingExtensions4D.Forms;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Controllers;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model.Configurations;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Rules;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.VM.Tabs;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.View.SmartDetailsErrorLogItem;
using DallaZo.Revit.SmartDetails.Commands;
using DallaZo.Revit.SmartDetails.Core;
using DallaZo.Revit.SmartDetails.Forms;
using DallaZo.Revit.SmartDetails.HelperClasses;
using DallaZo.Revit.SmartDetails.Properties;
using DallaZo.Revit.SmartDetails.Resources;
using DallaZo.Utilities;
using Sp.Agent;
using AppDomainUtils = DallaZo.Utilities.AppDomainUtils;

namespace DallaZo.Revit.SmartDetails.UserControls
{
    /// <summary>
    /// Every member declared here is static; the shown code never creates an instance, and the
    /// handlers reach the live window only through runner.modifyFormBimTreeModless.
    /// </summary>
    public class SmartDetailsModifyForm : ElementBrowserModify2
    {
        /// <summary>
        /// buttonInsertDetails_Click calls this with (UiApp, hosts, configuration, false, true,
        /// gravity checkbox) and buttonUpdateToCurentWDCType_Click with (..., true, true, false).
        /// The returned FamilyInstance is ignored. It starts as null and is called without a check,
        /// so it must be assigned before those buttons are clicked.
        /// </summary>
        public static Func<UIApplication, List<SmartDetailHost>, SmartDetailsConfiguration, bool, bool, bool, FamilyInstance> InsertElementsFromForm = null;
        /// <summary>
        /// Called with (UiApp, false, true, elements) by the update button and with (UiApp, false,
        /// false, elements) by the update-by-geometry button. Only the third argument tells the two
        /// apart. It must be assigned before either button is clicked.
        /// </summary>
        public static Func<UIApplication, bool, bool, List<Element>, Result> UpdateElements = null;
        /// <summary>
        /// Called once for each selected row with (UiApp, element, true, true, false). Its Result
        /// is ignored, and the rows are removed afterwards whatever it returned.
        /// </summary>
        public static Func<UIApplication, Element, bool, bool, bool, Result> DeleteDetails = null;
        /// <summary>
        /// Assigned as the Name of the browser form on both paths. FormUtilities looks it up by
        /// this name, so a second open request activates the existing window instead of building a
        /// new one.
        /// </summary>
        public const string ModelessFormName = "MODIFY2_TEST_ASSEMBLIES";
        /// <summary>
        /// Replaced by each show path and by buttonEditDC_Click after a confirmed edit. The
        /// modeless path loads it from the workshop drawing path, and the modal path loads it from
        /// a per-category folder. It feeds the configuration combobox and the row status data.
        /// </summary>
        public static SettingsConfigurationRepository Repository;
        /// <summary>
        /// Runner built by the most recent show call. Every button handler reaches the grid and the
        /// selection through its modifyFormBimTreeModless.
        /// </summary>
        public static Runner runner;
        /// <summary>
        /// Panel built by AddFloorManagementButtons. Its combobox supplies the configuration used
        /// for insert and reapply, and its gravity checkbox state is saved and restored with the
        /// window.
        /// </summary>
        public static SDManager sDManager;
        /// <summary>
        /// Kept static because ShowModal receives only the form from the runner hook, so it reads
        /// the title and the update flag from here.
        /// </summary>
        private static string Title;
        private static bool IsUpdate;
        public static UIApplication UiApp;
        
        /// <summary>
        /// Set to false for Modal 
        /// </summary>
        public static bool MODIFY_ASEMBLIES_IS_MODELESS = false;
          
        /// <summary>
        /// Reloads the repository from the workshop drawing path, triggers the refresh button
        /// handler with null arguments and rebinds the configuration combobox. It does this only
        /// while the named form is open. runner and sDManager must already exist, and any exception
        /// is swallowed, leaving the form unchanged.
        /// </summary>
        public static void UpdateWorkshopConfigs()
        {
            try
            {
                if (FormUtilities.IsFormOpen(ModelessFormName))
                {
                    Repository = new SettingsConfigurationRepository(GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath(), runner.uiApp.ActiveUIDocument.Document);
                    runner.modifyFormBimTreeModless.buttonAdjustView_Click(null, null);
                    sDManager.BindWTCTypesToCombobox(Repository);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets UiApp, Title and IsUpdate before dispatching, because ShowModal,
        /// AddFloorManagementButtons, the default window sizes and the row removal in
        /// RefresfDataHridViewAfterUpdate all read them later.
        /// </summary>
        public static Result ShowModifyCategory(bool isUpdate, Category cat, string title, string formTitle, UIApplication uiApp)
        {
            // The flag defaults to false, so the modal path runs unless something sets it first.
            if (MODIFY_ASEMBLIES_IS_MODELESS)
            {
                UiApp = uiApp;
                Title = title;
                IsUpdate = isUpdate;
                return ShowModifyAssembliesModeless(isUpdate, cat, title, formTitle, uiApp);
            }
            else
            {
                UiApp = uiApp;
                Title = title;
                IsUpdate = isUpdate;
                return ShowModifyCategoryModal(isUpdate, cat, title, formTitle, uiApp);
            }
        }

        /// <summary>
        /// Main form method
        /// </summary>
        public static Result ShowModifyAssembliesModeless(bool isUpdate, Category cat, string title, string formTitle, UIApplication uiApp)
        {
            // Registers Runner.EnqueueTask with TaskExecutor under the given key before anything
            // else, so the executor is in place before the modeless window is opened.
            TaskExecutor.SetModellesTaskExecutor(Runner.EnqueueTask, "DallaZo.Revit.Extentions.Modeless_Task_Executor");
            var modivyFormOpen = FormUtilities.GetFormOpen(ModelessFormName);
            // An already open window is brought to the front, and the method returns Succeeded
            // without rebuilding runner, Repository or sDManager. The state from the first opening
            // stays in use.
            if (FormUtilities.IsFormOpen(ModelessFormName))
            {
                FormUtilities.ActivateForm(modivyFormOpen);
                return Result.Succeeded;
            }

            // Seeds the per-category selection filter XML files in the application data folder
            // before the runner reads its settings.
            CopySelectedParametersFiles(cat);
            runner = new Runner(uiApp, formTitle);
            var elementInfoController = new ElementInfoControlerModify2();
            // The modeless path reads configurations from the workshop drawing path. The modal
            // path reads them from a per-category subfolder instead.
            Repository = new SettingsConfigurationRepository(GLOBAL_PARAMETERS.GetWorkshopDrawingConfigurationPath(), uiApp.ActiveUIDocument.Document);
            runner.enableMultipleCategories = false;
            runner.IncludeSharedParametersCreationMenuItem = false;

            // Every listed element gets status data from CollectAditionalAssembliesInfo.
            // DataGridView_CellFormatting later reads that data to color the row.
            runner.CollectAdditionalInfoForElement = CollectAditionalAssembliesInfo;
            // Update mode lists only elements that already carry extended data. Insert mode lists
            // the candidate hosts that pass FilterOutElementsCreateAssembly.
            if(isUpdate)
            {
                runner.FilterElementFunction = FilterOutElements;

            }
            else
            {
                runner.FilterElementFunction = FilterOutElementsCreateAssembly;
            }
            runner.CellFormatting += DataGridView_CellFormatting;
            // The browser is restricted to a single category id. The boolean argument is passed as
            // false on both paths.
            var res = runner.ModifyElementsModless(elementInfoController, "", new HashSet<int> { cat.Id.IntegerValue }, false);

            // The form may be null after ModifyElementsModless, so all customization and event
            // wiring is skipped in that case.
            if (runner.modifyFormBimTreeModless != null)
            {
                runner.modifyFormBimTreeModless.ShowIcon = true;
                if(isUpdate)
                {
                    runner.modifyFormBimTreeModless.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.Update_16x16.GetHicon());
                }
                else
                {
                    runner.modifyFormBimTreeModless.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.Insert_16x16.GetHicon());
                }
                runner.modifyFormBimTreeModless.Name = ModelessFormName;
                // Appends the caller's title to the text the runner already set, rather than
                // replacing it.
                runner.modifyFormBimTreeModless.Text += title;
                runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.GenericButton.Visible = true;
                runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.buttonDrawTable.Visible = false;
                runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.buttonExport2Excel.Visible = false;
                runner.modifyFormBimTreeModless.buttonAdjustView.Text = Localization.GetString("buttonRefreshData");
                runner.modifyFormBimTreeModless.buttonAdjustView.Visible = false;
                runner.modifyFormBimTreeModless.buttonCancel.Text = Localization.GetString("buttonClose");
                runner.modifyFormBimTreeModless.elementBrowser.FormMultiConfigurationController._checkBoxUpdateParametersByFormulas.Visible = false;
                runner.modifyFormBimTreeModless.elementBrowser.FormMultiConfigurationController._tableLayoutPanelConfigurationControls.Visible = false;
                runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.GridContextMenu.Items["menuItemDeleteRows"].Visible = false;

                // The built-in default size is applied only when MODIFY2_TEST.height is 0. The
                // update layout is 477 high and the insert layout is 500 high, both 1273 wide.
                if (MODIFY2_TEST.height == 0)
                {
                    if (IsUpdate)
                    {
                        runner.modifyFormBimTreeModless.Height = 477;
                        runner.modifyFormBimTreeModless.Width = 1273;
                    }
                    else
                    {
                        runner.modifyFormBimTreeModless.Height = 500;
                        runner.modifyFormBimTreeModless.Width = 1273;
                    }
                }

                // Must come after IsUpdate has been set, because the SDManager built inside
                // chooses its gravity point controls from that flag.
                AddFloorManagementButtons(runner.modifyFormBimTreeModless.elementBrowser);
                runner.modifyFormBimTreeModless.FormClosing += modifyFormModless_FormClosing;
                runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView.DataSourceChanged += dataGridView_DataSourceChanged;
                // Column auto-sizing is deferred to the Load event of the form.
                runner.modifyFormBimTreeModless.Load += (sender, args) =>
                {
                    DallaZo.Utilities.DgvUtils.SetAutoColumnWidths(runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView);
                };
            }
            return res;
        }

        public static Result ShowModifyCategoryModal(bool isUpdate, Category cat, string title, string formTitle, UIApplication uiApp)
        {
            var modivyFormOpen = FormUtilities.GetFormOpen(ModelessFormName);
            // Same single-window check as the modeless path: an open window is activated and no
            // new runner is created.
            if (FormUtilities.IsFormOpen(ModelessFormName))
            {
                FormUtilities.ActivateForm(modivyFormOpen);
                return Result.Succeeded;
            }

            CopySelectedParametersFiles(cat);
            runner = new Runner(uiApp, formTitle);
            var elementInfoController = new ElementInfoControlerModify2();
            // Builds the root configuration path plus a backslash and the localized category
            // label. For example, a walls category whose label reads Walls gives root\Walls.
            var path = ConfigManagerSettings.GetConfigurationPath() + GetCategoryName(cat);
            Repository = new SettingsConfigurationRepository(path, uiApp.ActiveUIDocument.Document);
            
            // Only an empty repository triggers a default configuration, so existing
            // configurations are never overwritten here.
            if (!Repository.Configurations.Any() && ConfigManagerSettings.GetConfigurationPath() != path) 
            {
                // The configuration is named after the category label, with the leading backslash
                // removed by Replace.
                Repository.CreateDefaultConfiguration(path, null, Repository.GetConfigBaseInfo(false), GetCategoryName(cat).Replace("\\", ""));
            }

            runner.enableMultipleCategories = false;
            runner.IncludeSharedParametersCreationMenuItem = false;

            runner.CollectAdditionalInfoForElement = CollectAditionalAssembliesInfo;
            if (isUpdate)
            {
                runner.FilterElementFunction = FilterOutElements;

            }
            else
            {
                runner.FilterElementFunction = FilterOutElementsCreateAssembly;
            }
            runner.CellFormatting += DataGridView_CellFormatting;
            
            // ShowModal is handed to the runner as its BeforeShowModal hook. It performs the
            // customization that the modeless path does inline after ModifyElementsModless
            // returns.
            runner.BeforeShowModal = ShowModal;
            return runner.ModifyElementsModal(elementInfoController, "", new HashSet<int> { cat.Id.IntegerValue }, false);
        }

        /// <summary>
        /// Returns a backslash-prefixed localized folder name so it can be appended directly to the
        /// configuration root. Walls, floors, structural framing and generic models have their own
        /// labels, and every other category, including parts, falls back to labelParts.
        /// </summary>
        public static string GetCategoryName(Category cat)
        {
            if (cat.Id.IntegerValue == (int)BuiltInCategory.OST_Walls)
            {
                return "\\" + Localization.GetString("labelWalls");
            }
            if (cat.Id.IntegerValue == (int)BuiltInCategory.OST_Floors)
            {
                return "\\" + Localization.GetString("labelFloors");
            }
            if (cat.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming)
            {
                return "\\" + Localization.GetString("labelStructFraming");
            }
            if (cat.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
            {
                return "\\" + Localization.GetString("labelGenericModel");
            }
            return "\\" + Localization.GetString("labelParts");
        }

        /// <summary>
        /// Applies the modal window's customization: icon, name, title, hidden buttons and menu
        /// items, the SDManager panel, the saved or default size, and the event handlers. The whole
        /// body sits in one try with an empty catch, so a failure part way through leaves the form
        /// partly customized but still shown.
        /// </summary>
        public static void ShowModal(MODIFY2_TEST modifyFormBimTreeModless)
        {
            try
            {
                if (modifyFormBimTreeModless != null)
                {
                    modifyFormBimTreeModless.ModalFormAsModeless = true;
                    modifyFormBimTreeModless.ShowIcon = true;
                    if (IsUpdate)
                    {
                        modifyFormBimTreeModless.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.Update_16x16.GetHicon());

                    }
                    else
                    {
                        modifyFormBimTreeModless.Icon = System.Drawing.Icon.FromHandle(Properties.Resources.Insert_16x16.GetHicon());
                    }
                    modifyFormBimTreeModless.Name = ModelessFormName;
                    modifyFormBimTreeModless.Text += Title;
                    modifyFormBimTreeModless.elementBrowser.bidBrowser.GenericButton.Visible = true;
                    modifyFormBimTreeModless.elementBrowser.bidBrowser.buttonDrawTable.Visible = false;
                    modifyFormBimTreeModless.elementBrowser.bidBrowser.buttonExport2Excel.Visible = false;
                    modifyFormBimTreeModless.buttonAdjustView.Text = Localization.GetString("buttonRefreshData");
                    modifyFormBimTreeModless.buttonAdjustView.Visible = false;
                    modifyFormBimTreeModless.buttonCancel.Text = Localization.GetString("buttonClose");
                    modifyFormBimTreeModless.elementBrowser.FormMultiConfigurationController._checkBoxUpdateParametersByFormulas.Visible = false;
                    modifyFormBimTreeModless.elementBrowser.FormMultiConfigurationController._tableLayoutPanelConfigurationControls.Visible = false;
                    modifyFormBimTreeModless.elementBrowser.bidBrowser.GridContextMenu.Items["menuItemDeleteRows"].Visible = false;
                    // Hiding menuItemCopyValue has its own try, so a failure there does not skip
                    // the rest of the setup.
                    try
                    {
                        modifyFormBimTreeModless.elementBrowser.bidBrowser.GridContextMenu.Items["menuItemCopyValue"].Visible = false;
                    }
                    catch
                    {

                    }

                    // Must run before the saved settings are applied, because it creates
                    // sDManager, whose gravity checkbox is set from windowSettings.IsExpanded a
                    // few lines below.
                    AddFloorManagementButtons(modifyFormBimTreeModless.elementBrowser);
                    try
                    {
                        modifyFormBimTreeModless.Refresh();
                    }
                    catch { }
                    // Reads the file that modifyFormModless_FormClosing writes, so a window
                    // reopens at its last size and position.
                    var windowSettings = ConfigurableWindowSettings.Get("ElementsManagerWindowSettings.xml");
                    if (windowSettings != null)
                    {
                        // Saved sizes are doubles and are floored to whole pixels, so for example
                        // 548.7 becomes 548.
                        runner.modifyFormBimTreeModless.Height = (int)System.Math.Floor(windowSettings.WindowSize.Height);
                        runner.modifyFormBimTreeModless.Width = (int)System.Math.Floor(windowSettings.WindowSize.Width);
                        runner.modifyFormBimTreeModless.Location = new System.Drawing.Point((int)System.Math.Floor(windowSettings.WindowLocation.X), (int)System.Math.Floor(windowSettings.WindowLocation.Y));
                        // IsExpanded holds the gravity point checkbox and CheckedComboBox holds
                        // the dynamic section box checkbox, matching what the closing handler
                        // writes.
                        sDManager.checkBoxGravityPoint.Checked = windowSettings.IsExpanded;
                        runner.modifyFormBimTreeModless.elementBrowser._bem.CheckBoxDynamicSectionBox.Checked = windowSettings.CheckedComboBox;
                    }
                    else
                    {
                        // Without saved settings the update layout opens 548 high and the insert
                        // layout 639 high, both 1273 wide.
                        if (IsUpdate)
                        {
                            runner.modifyFormBimTreeModless.Height = 548;
                            runner.modifyFormBimTreeModless.Width = 1273;
                        }
                        else
                        {
                            runner.modifyFormBimTreeModless.Height = 639;
                            runner.modifyFormBimTreeModless.Width = 1273;
                        }
                    }
                    // Only the modal path sets this flag on the element browser; the modeless path
                    // leaves it as the browser has it.
                    runner.modifyFormBimTreeModless.elementBrowser.TryToUseTransactionForChangeValue = true;

                    modifyFormBimTreeModless.FormClosing += modifyFormModless_FormClosing;
                    modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView.DataSourceChanged += dataGridView_DataSourceChanged;
                    modifyFormBimTreeModless.Load += (sender, args) =>
                    {
                        DallaZo.Utilities.DgvUtils.SetAutoColumnWidths(modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView);
                    };
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Narrows the grid to one column of the left-side table and docks a new SDManager into
        /// column 1, row 0. It then sets the gravity controls from IsUpdate, binds the
        /// configurations and wires the panel buttons. Layout is suspended while controls are
        /// added, and any exception is swallowed.
        /// </summary>
        private static void AddFloorManagementButtons(ElementBrowserModify2 elementBrowser)
        {
            try
            {
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.SuspendLayout();
                // Reducing the grid's column span to 1 frees column 1 of the table for the
                // SDManager panel added below.
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.SetColumnSpan(elementBrowser.bidBrowser.dataGridView, 1);

                // IsUpdate must be set before this call, because it decides which gravity point
                // controls are shown. ShowModifyCategory sets it for both paths.
                sDManager = new SDManager(elementBrowser, IsUpdate);
                // Insert mode shows the gravity checkbox and insert button and hides the delete
                // button. Update mode hides the checkbox and insert button and leaves the delete
                // button as SDManager set it.
                if (!IsUpdate)
                {
                    sDManager.checkBoxGravityPoint.Visible = true;
                    sDManager.buttonInsertGravityPoint.Visible = true;
                    sDManager.buttonDeleteGravityPoint.Visible = false;
                }
                else
                {
                    sDManager.checkBoxGravityPoint.Visible = false;
                    sDManager.buttonInsertGravityPoint.Visible = false;
                }
                // Subscribed before BindWTCTypesToCombobox, so a selection change raised during
                // binding already runs the missing-family check.
                sDManager.comboBoxCurrentWTC.SelectedValueChanged += comboBoxCurrentWTC_Changed;
                sDManager.BindWTCTypesToCombobox(Repository);
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.Controls.Add(sDManager, 1, 0);
                sDManager.Dock = System.Windows.Forms.DockStyle.Fill;

                try
                {
                    // The Russian package widens the form by 150 pixels. A failure reading the
                    // package language is ignored and the width stays unchanged.
                    if (CurrentComponent.InstalledComponent.Package.Language == "ru")
                    {
                        elementBrowser.FindForm().Width += 150;
                    }
                }
                catch
                {

                }
                // ResumeLayout(false) followed by PerformLayout applies the suspended layout once,
                // after all controls are in place.
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.ResumeLayout(false);
                elementBrowser.bidBrowser.tableLayoutPanelLeftSide.PerformLayout();


                // Each call builds a fresh SDManager, so these subscriptions are never stacked
                // twice on the same buttons.
                sDManager.buttonCreateAssemblies.Click += buttonInsertDetails_Click;

                sDManager.buttonEditWDCType.Click += buttonEditDC_Click;
                sDManager.buttonUpdateAssemblies.Click += buttonUpdateAssemblies_Click;
                sDManager.buttonUpdateToCurentWDCType.Click += buttonUpdateToCurentWDCType_Click;
                sDManager.buttonUpdateByGeometry.Click += buttonUpdateByGeometry_Click;
                sDManager.buttonDeletaDetails.Click += buttonDeleteDetails_Click;

                sDManager.buttonDeleteGravityPoint.Click += buttonDeleteGravityPoint_Click;
                sDManager.buttonInsertGravityPoint.Click += buttonInsertGravityPoint_Click;
            }
            catch
            {
            }

        }

        /// <summary>
        /// Runs whenever the grid's data source is replaced. It forces the DC and DETAILS_CREATED
        /// columns to read-only again and gives the DC column its tooltip. It uses the runner's
        /// grid, not the sender, and ignores any error.
        /// </summary>
        static void dataGridView_DataSourceChanged(object sender, EventArgs e)
        {
            try
            {
                foreach (System.Windows.Forms.DataGridViewColumn col in runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView.Columns)
                {
                    if (col.Name == GLOBAL_DIMENSION_SETTINGS.DC)
                    {
                        col.ReadOnly = true;

                        col.ToolTipText = Localization.GetString("labelWDCType");
                    }
                    if (col.Name == GLOBAL_DIMENSION_SETTINGS.DETAILS_CREATED)
                    {
                        col.ReadOnly = true;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Checks every rule of the selected configuration that inserts details for a usable family
        /// symbol. It looks the symbol up by FamilySymboUID in the active document and, failing
        /// that, through SmartDetailsCacheController. The first rule with no symbol shows the error
        /// box, disables the create button and stops. For rules A found and B missing, A enables
        /// the button and B then disables it.
        /// </summary>
        public static void comboBoxCurrentWTC_Changed(object sender, EventArgs e)
        {
            var conf = sDManager.comboBoxCurrentWTC.SelectedItem as SmartDetailsConfiguration;
            // A null or non-SmartDetailsConfiguration selection, or a configuration with no
            // inserting rules, leaves the error box and button state as they were.
            if (conf != null)
            {
                // DetailSettings.doc is a static document reference, set to the active document
                // before the rules are read.
                DetailSettings.doc = UiApp.ActiveUIDocument.Document;
                var rules = conf.GetAllConfigRules();
                foreach (var rule in rules)
                {
                    if (rule.DetailSettings.InsertDetails)
                    {
                        var element = CollectorUtils.GetElement(UiApp.ActiveUIDocument.Document, rule.DetailSettings.FamilySymboUID);
                        if (element == null)
                        {
                            element = SmartDetailsCacheController.CheckElementInDocument(rule.DetailSettings);
                            if (element == null)
                            {
                                sDManager.errorTextBox.Visible = true;
                                sDManager.buttonCreateAssemblies.Enabled = false;

                                return;
                            }
                        }
                        sDManager.errorTextBox.Visible = false;
                        sDManager.buttonCreateAssemblies.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// Copies the default grouping and parameter filter files into the application data folder
        /// under names built from the category name. For walls these are grouping_sp_Walls.xml and
        /// sp_Walls.xml. Assemblies use the Details sources, and every other category uses the Wall
        /// Details sources.
        /// </summary>
        private static void CopySelectedParametersFiles(Category cat)
        {
            try
            {
                var appDataPath = AppDomainUtils.ApplicationData.GetApplicationDataAndToolFolder();

                if (!Directory.Exists(appDataPath))
                {
                    Directory.CreateDirectory(appDataPath);
                }
                // Only the grouping file is checked. If it already exists nothing is copied, even
                // when the sp_ file is absent.
                if (!File.Exists(Path.Combine(appDataPath, "grouping_sp_" + cat.Name + ".xml")))
                {
                    if (cat.Id.IntegerValue == (int)BuiltInCategory.OST_Assemblies)
                    {
                        File.Copy(Path.Combine(AppDomainUtils.ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "SelectionFilters", "sg_Details.xml"), Path.Combine(appDataPath, "grouping_sp_" + cat.Name + ".xml"));
                        File.Copy(Path.Combine(AppDomainUtils.ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "SelectionFilters", "sp_Details.xml"), Path.Combine(appDataPath, "sp_" + cat.Name + ".xml"));
                    }
                    else
                    {
                        File.Copy(Path.Combine(AppDomainUtils.ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "SelectionFilters", "sg_Wall Details.xml"), Path.Combine(appDataPath, "grouping_sp_" + cat.Name + ".xml"));
                        File.Copy(Path.Combine(AppDomainUtils.ConfigAppDomain.GetComponentLibaryPathToMetricOrImperial(), "SelectionFilters", "sp_Wall Details.xml"), Path.Combine(appDataPath, "sp_" + cat.Name + ".xml"));
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Attaches an AssemblyDataForMoifyForm, filled against the current Repository, to each row
        /// whose element has persisted IHInfo. Repository must therefore be loaded first. Rows
        /// without persisted info get no AdditionalData and no status color. buttonEditDC_Click
        /// calls this again after reloading the repository.
        /// </summary>
        public static void CollectAditionalAssembliesInfo(ElementInfoCS e)
        {
            try
            {
                if (e?.Element != null)
                {
                    var info = IHInfo.GetPersisted(e.Element);
                    if (info != null)
                    {
                        var res = new AssemblyDataForMoifyForm { ExtendedData = info };
                        res.FillInfo(Repository, e.Element);
                        e.AdditionalData = res;
                    }
                }
                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Filter delegates
        /// </summary>
        public static bool FilterOutElements(Element e)
        {
            // Row filter for update mode: only elements with extended data are listed. A null
            // element or an exception returns false, so the element is left out.
            try
            {
                if (e != null)
                {
                    return IHInfo.HasExtendedData(e);
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Row filter for insert mode. Nested family instances and instances hosted by anything
        /// other than a Level are excluded. Generic models are listed only if their family is
        /// shared. Parts, roofs and walls defer to SmartDetailSupportedCategories. Any other
        /// element, such as a floor, or any exception returns true, so the element is listed.
        /// </summary>
        public static bool FilterOutElementsCreateAssembly(Element elem)
        {
            try
            {
                if (elem is FamilyInstance)
                {
                    var fi = (elem as FamilyInstance);
                    var superComponent = fi.GetSuperComponentFromElement();
                    // A super component equal to the element itself does not exclude it; only a
                    // different parent does.
                    if (superComponent != null && superComponent.Id != elem.Id)
                    {
                        return false;
                    }
                    var host = fi.GetHost();
                    if (host != null && !(host is Level))
                    {
                        return false;
                    }
                }
                // Generic models also need to be family instances. Any other element in this
                // category returns false.
                if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_GenericModel)
                {
                    var fi = elem as FamilyInstance;
                    return fi != null && fi.Symbol.Family.GetParameterValueAsBooleanNotNullable(BuiltInParameter.FAMILY_SHARED);
                }
                else if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Parts)
                {
                    return SmartDetailSupportedCategories.IsPartSupportedForDetails(elem as Part);
                }
                else if (elem is RoofBase)
                {
                    return SmartDetailSupportedCategories.IsRoofSupportedForDetailsHost(elem as RoofBase);
                }
                else if (elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_Walls)
                {
                    return SmartDetailSupportedCategories.IsWallSupportedForDetails(elem as Wall);
                }
            }
            catch
            {
            }
            return true;
        }

        /// <summary>
        /// Form event handlers
        /// </summary>
        private static void DataGridView_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
            // Runs for each cell painted. It reads the hidden AGAElementHIDParameters column, the
            // set of parameter names that stay editable, and AGAElementHid, the row's
            // ElementInfoCS. Cells outside that set, or in read-only rows, become read-only with
            // the read-only color. The row's change type then sets the background, overriding that
            // color.
            try
            {
                var grid = (System.Windows.Forms.DataGridView)sender;
                try
                {
                    var typeHIDParameters = (HashSet<string>)grid.Rows[e.RowIndex].Cells["AGAElementHIDParameters"].Value;
                    var elementInfoCS = (ElementInfoCS)grid.Rows[e.RowIndex].Cells["AGAElementHid"].Value;
                    // Only columns that are not already read-only are recolored and locked cell by
                    // cell; read-only columns keep their own style.
                    if (!typeHIDParameters.Contains(grid.Columns[e.ColumnIndex].Name) || elementInfoCS.ReadOnly)
                    {
                        if (!grid.Columns[e.ColumnIndex].ReadOnly)
                        {
                            e.CellStyle.BackColor = GlobalColorValues.ReadOnlyAndType;
                            grid.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                        }
                    }
                    // The status color is assigned after the read-only color and replaces it.
                    // INVALID, or a row without AssemblyDataForMoifyForm, keeps whatever color was
                    // set before.
                    if (elementInfoCS.AdditionalData != null)
                    {
                        var data = elementInfoCS.AdditionalData as AssemblyDataForMoifyForm;
                        if (data != null)
                        {
                            switch (data.ChangeType)
                            {
                                case ElementChangeType.INVALID: break;
                                case ElementChangeType.UpToDate: e.CellStyle.BackColor = GlobalConstants.UpToDate; break;
                                case ElementChangeType.UpToDateWithGravityPoint: e.CellStyle.BackColor = GlobalConstants.UpToDateWithGravityPoint; break;

                                case ElementChangeType.NeedUpdate: e.CellStyle.BackColor = GlobalConstants.NeedsUpdate; break;
                                case ElementChangeType.ConfigurationDeleted: e.CellStyle.BackColor = GlobalConstants.DeletedWTC; break;
                                case ElementChangeType.ElementWithCopieSchema: e.CellStyle.BackColor = GlobalConstants.InvalidElementSchema; break;
                                case ElementChangeType.GeometryChanged: e.CellStyle.BackColor = GlobalConstants.GeometryChanged; break;
                            }
                        }
                    }
                }
                catch { }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets both error logs, turns each selected row into a SmartDetailHost, and inserts
        /// details with the combobox configuration and the gravity checkbox state. It then
        /// refreshes each host's row. It expects a SmartDetailsConfiguration to be selected, and
        /// any exception is swallowed.
        /// </summary>
        private static void buttonInsertDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // Fresh log lists make sure the logs hold only the entries produced by this click.
                SmartDetailsErrorLoger.LogItems = new List<SmartDetailsErrorLogItem>();
                GravityPointErrorLoger.LogItems = new List<AssemblyErrorLogItem>();
                var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
                var hosts = new List<SmartDetailHost>();
                foreach (var el in selectedElements)
                {
                    hosts.Add(IHInfo.GetPersisteDetailHost(el.Element));
                }
                if (hosts.Count > 0)
                {
                    var conf = sDManager.comboBoxCurrentWTC.SelectedItem as SmartDetailsConfiguration;
                    // ConfigBySave is set on the shared configuration object before insertion, so
                    // it stays set on that object afterwards.
                    conf.ConfigBySave = true;
                    InsertElementsFromForm(UiApp, hosts, conf, false, true, sDManager.checkBoxGravityPoint.Checked);
                    foreach (var host in hosts)
                    {
                        runner.modifyFormBimTreeModless.elementBrowser.UpdateData(host.Host);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the configuration window for the default configuration of the first host left
        /// after filtering, with UIHelperClass.InvokeDetailInsertion as the window's insert
        /// delegate. A true result reloads the per-category repository and recomputes the status
        /// data for every originally selected row. The browser is reloaded in every case once at
        /// least one host was selected.
        /// </summary>
        public static void buttonEditDC_Click(object sender, EventArgs e)
        {
            try
            {
                var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
                var hosts = new List<SmartDetailHost>();
                foreach (var el in selectedElements)
                {
                    hosts.Add(IHInfo.GetPersisteDetailHost(el.Element));
                }
                if (hosts.Count > 0)
                {
                    // The document is taken from the first selected host before filtering, so it
                    // comes from the unfiltered list.
                    DetailSettings.doc = hosts[0].Host.Document;
                    // After this call hosts holds the filtered list, and every later hosts[0]
                    // refers to it.
                    hosts = hosts.FilterOutCopiedElementsAndRemoveInsertedEntity();
                    var wtc = hosts.FirstOrDefault()?.HostInfo.GetDefaultSmartDetailsConfigutationFromHost();
                    wtc.SetDefaultLocationValue();
                    var conguration = new ConfigurationTreeWindowVM(wtc);
                    conguration.RDOC = new WPF_DOC_HACk();
                    conguration.RDOC.ProjectDocument = hosts[0].Host.Document;
                    ConfigManagerSettings.DetailsInsertUpdateDelegate = new Func<UIApplication, List<SmartDetailHost>, SmartDetailsConfiguration, bool, bool, bool, FamilyInstance>(UIHelperClass.InvokeDetailInsertion);
                    var result = TMainWindow2PartConfigurationShower.ShowForm(Localization.GetString("tConfiguration"), conguration, UiApp, commandEHelp.GetHelpURL(), false, hosts, wtc);

                    if (result.HasValue && result.Value)
                    {
                        // Uses the same category-folder rule as ShowModifyCategoryModal, so the
                        // reloaded repository matches the modal path's one.
                        var path = ConfigManagerSettings.GetConfigurationPath() + GetCategoryName(hosts[0].Host.Category);
                        Repository = new SettingsConfigurationRepository(path, UiApp.ActiveUIDocument.Document);

                        // Iterates the original selection rather than the filtered hosts, so rows
                        // removed by the filter are refreshed too.
                        foreach (var el in selectedElements)
                        {
                            CollectAditionalAssembliesInfo(el);
                            runner.modifyFormBimTreeModless.elementBrowser.UpdateData(el.Element);
                        }
                    }

                    runner.modifyFormBimTreeModless.elementBrowser.ReloadSelectedParameterAndRefreshBidBrowser();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Resets the error logs, collects the selected elements and runs UpdateElements with its
        /// third argument true. It then refreshes or removes the affected rows. Nothing happens on
        /// an empty selection, and exceptions are swallowed.
        /// </summary>
        private static void buttonUpdateAssemblies_Click(object sender, EventArgs e)
        {
            try
            {
                SmartDetailsErrorLoger.LogItems = new List<SmartDetailsErrorLogItem>();
                GravityPointErrorLoger.LogItems = new List<AssemblyErrorLogItem>();

                var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
                var allSelectedElements = new List<Element>();
                foreach (var el in selectedElements)
                {
                    allSelectedElements.Add(el.Element);
                }
                if (allSelectedElements.Count > 0)
                {
                    UpdateElements(UiApp, false, true, allSelectedElements);
                    RefresfDataHridViewAfterUpdate(allSelectedElements);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// For each element it calls UpdateData on the row. In update mode it first removes the row
        /// if the element no longer has persisted info, for example after its details were
        /// stripped. It has no try of its own, so it relies on its callers' handlers.
        /// </summary>
        private static void RefresfDataHridViewAfterUpdate(List<Element> elements)
        {
            foreach (var el in elements)
            {
                if (IsUpdate)
                {
                    var persisted = IHInfo.GetPersisted(el);
                    if (persisted == null)
                    {
                        var rowToDelete = runner.modifyFormBimTreeModless.elementBrowser.GetRow(el);
                        if (rowToDelete != null)
                        {
                            runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView.Rows.Remove(rowToDelete);
                        }
                    }
                }
                runner.modifyFormBimTreeModless.elementBrowser.UpdateData(el);
            }
        }

        /// <summary>
        /// Same flow as buttonUpdateAssemblies_Click, except that UpdateElements receives false as
        /// its third argument.
        /// </summary>
        private static void buttonUpdateByGeometry_Click(object sender, EventArgs e)
        {
            try
            {
                SmartDetailsErrorLoger.LogItems = new List<SmartDetailsErrorLogItem>();
                GravityPointErrorLoger.LogItems = new List<AssemblyErrorLogItem>();

                var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
                var allSelectedElements = new List<Element>();
                foreach (var el in selectedElements)
                {
                    allSelectedElements.Add(el.Element);
                }
                if (allSelectedElements.Count > 0)
                {
                    UpdateElements(UiApp, false, false, allSelectedElements);
                    RefresfDataHridViewAfterUpdate(allSelectedElements);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reapplies the combobox configuration to the selected hosts through
        /// InsertElementsFromForm, with the fourth argument true and gravity points off. A null
        /// configuration skips the call and the refresh.
        /// </summary>
        private static void buttonUpdateToCurentWDCType_Click(object sender, EventArgs e)
        {
            try
            {
                SmartDetailsErrorLoger.LogItems = new List<SmartDetailsErrorLogItem>();
                GravityPointErrorLoger.LogItems = new List<AssemblyErrorLogItem>();
                var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
                var hosts = new List<SmartDetailHost>();
                foreach (var el in selectedElements)
                {
                    hosts.Add(IHInfo.GetPersisteDetailHost(el.Element));
                }
                if (hosts.Count > 0)
                {
                    var conf = sDManager.comboBoxCurrentWTC.SelectedItem as SmartDetailsConfiguration;
                    if (conf != null)
                    {
                        InsertElementsFromForm(UiApp, hosts, conf, true, true, false);
                        RefresfDataHridViewAfterUpdate(hosts.Select(x => x.Host).ToList());
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Inserts gravity points one element at a time, each in a single-element list, and
        /// refreshes each row right after its insertion.
        /// </summary>
        private static void buttonInsertGravityPoint_Click(object sender, EventArgs e)
        {
            var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
            foreach (var el in selectedElements)
            {
                var toAdd = new List<Element> { el.Element };
                Core.Core.InsertGravityPoint(UiApp, toAdd, true, false, true, false);
                runner.modifyFormBimTreeModless.elementBrowser.UpdateData(el.Element);
            }
        }

        /// <summary>
        /// For each selected element whose persisted info holds a gravity point with a non-empty
        /// InsertedGravityPointGuid, it finds that element by GUID and deletes it. It then clears
        /// the reference, persists the info back and refreshes the row. The progress counter counts
        /// only actual deletions, so the status can read 2 of 5 when three of the five rows had no
        /// point.
        /// </summary>
        private static void buttonDeleteGravityPoint_Click(object sender, EventArgs e)
        {
            var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
            if (selectedElements.Count > 0)
            {
                Progress.Show(true);
                Progress.SetTitle(Localization.GetString("titleDeletingGravityPoints"));
                var howManyDeleted = 0;
                foreach (var elementInfo in selectedElements)
                {
                    var topHost = elementInfo.Element.FindElementsHostetByElement(UiApp.ActiveUIDocument.Document);
                    var info = IHInfo.GetPersisted(elementInfo.Element);
                    if (info != null && info.ElementGravityPoint != null  && info.ElementGravityPoint.InsertedGravityPointGuid != "") 
                    {
                        // A GUID that no longer resolves to an element leaves the stored info
                        // untouched, so that row keeps its reference.
                        var elementToDelete = CollectorUtils.GetElement(elementInfo.Element.Document, info.ElementGravityPoint.InsertedGravityPointGuid);
                        if (elementToDelete != null)
                        {
                            howManyDeleted++;
                            Progress.SetStatus(string.Format(Localization.GetString("titleDeleting") + " {0} of {1} " + Localization.GetString("labelGravityPoints") + ".", howManyDeleted.ToString(), selectedElements.Count.ToString()));
                            DocumentUtils.DeleteElement(elementToDelete);
                            // The reference is cleared and persisted only after the deletion, so
                            // the stored info no longer points at the removed element.
                            info.ElementGravityPoint = null;
                            info.PersistOn(elementInfo.Element);
                            runner.modifyFormBimTreeModless.elementBrowser.UpdateData(elementInfo.Element);
                        }
                    }
                }
                // Hide is called only while the progress window is still shown.
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
                runner.modifyFormBimTreeModless.elementBrowser.ReloadSelectedParameterAndRefreshBidBrowser();
            }
        }

        /// <summary>
        /// Calls DeleteDetails once per selected element, advancing the counter for each attempt.
        /// It then removes every selected row from the grid whatever each call returned.
        /// </summary>
        private static void buttonDeleteDetails_Click(object sender, EventArgs e)
        {
            var selectedElements = runner.modifyFormBimTreeModless.elementBrowser.GetSelectedElementInfoCSList();
            if (selectedElements.Count > 0)
            {
                Progress.Show(true);
                Progress.SetTitle(Localization.GetString("titleDeletingDetails"));
                var howManyDeleted = 0;
                foreach (var elementInfo in selectedElements)
                {
                    howManyDeleted++;
                    Progress.SetStatus(string.Format(Localization.GetString("titleDeleting") + " {0} of {1} " + Localization.GetString("titleElements") + ".", howManyDeleted.ToString(), selectedElements.Count.ToString()));
                    DeleteDetails(UiApp, elementInfo.Element, true, true, false);
                }
                RemoveDeletedRows(true);
                if (Progress.IsShown)
                {
                    Progress.Hide(true);
                }
            }
        }

        /// <summary>
        /// Collects the rows owning the selected cells, with Distinct so that a row with several
        /// selected cells is removed once. When delete is false no row is removed, but the document
        /// is still regenerated and the row count label updated.
        /// </summary>
        private static void RemoveDeletedRows(bool delete)
        {
            var rowsToDelete = (from System.Windows.Forms.DataGridViewCell cell in runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView.SelectedCells select cell.OwningRow).Distinct();

            if (rowsToDelete != null)
            {
                foreach (var row in rowsToDelete)
                {
                    if (delete)
                    {
                        runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView.Rows.Remove(row);
                    }
                }
            }
            // Regenerates the active document after the rows are removed and before the row count
            // label is refreshed.
            UiApp.ActiveUIDocument.Document.Regenerate();

            runner.modifyFormBimTreeModless.elementBrowser.labelNumberOfRowsValue.Text = runner.modifyFormBimTreeModless.elementBrowser.bidBrowser.dataGridView.Rows.Count.ToString();
        }

        /// <summary>
        /// Form closing
        /// </summary>
        private static void modifyFormModless_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Saves the window size, location, gravity checkbox and dynamic section box checkbox
            // to the file that ShowModal reads back. Any failure while saving is ignored.
            try
            {
                var form = (System.Windows.Forms.Form)sender;

                // Converts the form's integer size and position into WPF Size and Point values for
                // the settings object.
                var settings = new ConfigurableWindowSettings
                {
                    WindowSize = new System.Windows.Size(form.Width, form.Height),
                    WindowLocation = new System.Windows.Point(form.Left, form.Top),
                    IsExpanded = sDManager.checkBoxGravityPoint.Checked,
                    CheckedComboBox = runner.modifyFormBimTreeModless.elementBrowser._bem.CheckBoxDynamicSectionBox.Checked
                };
                settings.Pesisit("ElementsManagerWindowSettings.xml");
            }
            catch
            {

            }
            // Outside the try, so it runs even when saving the window settings failed.
            FormUtilities.CloseFormElementsBidInsert();
        }
    }
}
