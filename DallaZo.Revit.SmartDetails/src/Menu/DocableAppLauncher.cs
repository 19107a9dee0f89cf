/*
 * Describes the dockable menu for the commands. CreateDocableAplicationMenus builds a DocableMenu
 * of grouped DockableMenuItem entries, and each entry names a command type by its full name
 * together with this assembly's file path. Groups are added in a fixed order: configuration,
 * create/modify, delete, an IFC group only when the global tool type reports IsMepHanges, then
 * gravity point. Captions and tooltips come from Localization lookups keyed mostly by command
 * names. The class derives from MarshalByRefObject, which lets code in another application domain
 * call it by reference through IDocableMenuCreator.
 */
using DallaZo.Revit.SmartDetails.Commands;
using Ac.Mui;
using Localization = Ac.Mui.Localization;
using System;
using System.Text;
using Ac.AppApi.Controllers.Interfaces;
using Ac.AppApi.Models.Menu;
using System.Windows;
using System.Reflection;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using DallaZo.Revit.SmartDetails.Common.Models;
using DallaZo.Revit.FramingExtensions4D.Forms.SmartDetails.Model;

namespace DallaZo.Revit.SmartDetails.Menu
{
    [Serializable]
    public class DocableAppLauncher : MarshalByRefObject, IDocableMenuCreator
    {
        #region AppControl
        /// <summary>
        /// Builds a new DocableMenu on each call; the order of the MenuGroups.Add calls below sets
        /// the order of the groups in the menu's list.
        /// </summary>
        public DocableMenu CreateDocableAplicationMenus(UIApplication uiApp)
        {
            // Path of the assembly that contains this code, passed to every item alongside the
            // command's type name.
            var fileLocation = Assembly.GetExecutingAssembly().Location;
            var docablemenu = new DocableMenu();

            #region Configuration
            // Each item passes the command's full type name twice, as first and fourth argument,
            // plus the caption looked up by nameof, the assembly path and an optional 16x16 image.
            // Every item below follows this pattern.
            var cPartConfigurationForm = new DockableMenuItem(typeof(Commands.cPartConfigurationForm).FullName, Localization.GetString(nameof(Commands.cPartConfigurationForm)), fileLocation, typeof(Commands.cPartConfigurationForm).FullName, Properties.Resources.ChangeConfiguration_16x16)
            {
                // LongDescription and ToolTip read the same resource key, so both show identical
                // text.
                LongDescription = Localization.GetString("cPartConfigurationFormTooltip"),
                ToolTip = Localization.GetString("cPartConfigurationFormTooltip")
            };
            // Only LongDescription is set here; no ToolTip.
            var cPathConfigurationForm = new DockableMenuItem(typeof(cPathConfiguration).FullName, Localization.GetString(nameof(cPathConfiguration)), fileLocation, typeof(cPathConfiguration).FullName, Properties.Resources.FileLocation_16x16)
            {
                LongDescription = Localization.GetString("cPathConfigurationTooltip")
            };
            // Built without an initializer, so neither tooltip nor long description is set.
            var SetTemplateFileLocation = new DockableMenuItem(typeof(cSetTemplateFileLocation).FullName, Localization.GetString(nameof(cSetTemplateFileLocation)), fileLocation, typeof(cSetTemplateFileLocation).FullName, Properties.Resources.FileLocation_16x16);
            // Passes no image argument, unlike the other configuration items.
            var ShowProjectFamilyBrowser = new DockableMenuItem(typeof(cShowProjectFamilyBrowser).FullName, Localization.GetString(nameof(cShowProjectFamilyBrowser)), fileLocation, typeof(cShowProjectFamilyBrowser).FullName);
            var menuConfiguration = new DocableMenuGroup();
            // nameof here resolves to the local variable cPartConfigurationForm, giving the key
            // "cPartConfigurationForm", with "Configuration" as a second argument.
            menuConfiguration.Definition.Text = Localization.GetString(nameof(cPartConfigurationForm), "Configuration");
            // Items are held in the order added: part configuration, path, template location,
            // family browser.
            menuConfiguration.MenuItems.Add(cPartConfigurationForm);
            menuConfiguration.MenuItems.Add(cPathConfigurationForm);
            menuConfiguration.MenuItems.Add(SetTemplateFileLocation);
            menuConfiguration.MenuItems.Add(ShowProjectFamilyBrowser);
            docablemenu.MenuGroups.Add(menuConfiguration);
            #endregion
            #region ManageAndExecuteSelection
            // The items with LargeImage carry both a 16x16 and a 32x32 image; ModifyUpdate and
            // cUpdateByConfiguration get only the small one.
            var InsertDetails = new DockableMenuItem(typeof(cInsertDetails).FullName, Localization.GetString(nameof(cInsertDetails)), fileLocation, typeof(cInsertDetails).FullName, Properties.Resources.Insert_16x16)
            {
                LongDescription = Localization.GetString("cInsertDetailsTooltipLong"),
                LargeImage = Properties.Resources.Insert_32x32,
                ToolTip = Localization.GetString("cInsertDetailsTooltip")
            };
            var AutoInsert = new DockableMenuItem(typeof(cAutoInsert).FullName, Localization.GetString(nameof(cAutoInsert)), fileLocation, typeof(cAutoInsert).FullName, Properties.Resources.Insert_16x16)
            {
                LongDescription = Localization.GetString("cAutoInsertTooltipLong"),
                LargeImage = Properties.Resources.Insert_32x32,
                ToolTip = Localization.GetString("cAutoInsertTooltip")
            };
            var UpdateElements = new DockableMenuItem(typeof(cUpdateElements).FullName, Localization.GetString(nameof(cUpdateElements)), fileLocation, typeof(cUpdateElements).FullName, Properties.Resources.Update_16x16)
            {
                LongDescription = Localization.GetString("cUpdateElementsTooltipLong"),
                LargeImage = Properties.Resources.Update_32x32,
                ToolTip = Localization.GetString("cUpdateElementsTooltip")
            };
            var cUpdateDetailsParametersFromHost = new DockableMenuItem(typeof(Commands.cUpdateDetailsParametersFromHost).FullName, Localization.GetString(nameof(Commands.cUpdateDetailsParametersFromHost)), fileLocation, typeof(Commands.cUpdateDetailsParametersFromHost).FullName, Properties.Resources.Update_16x16)
            {
                LongDescription = Localization.GetString("cUpdateDetailsParametersFromHostTooltipLong"),
                LargeImage = Properties.Resources.Update_32x32,
                ToolTip = Localization.GetString("cUpdateDetailsParametersFromHostTooltip")
            };
            // Adds only a large image; no tooltip or long description.
            var cModifyUpdateDeletePrompt = new DockableMenuItem(typeof(Commands.cModifyUpdateDeletePrompt).FullName, Localization.GetString(nameof(Commands.cModifyUpdateDeletePrompt)), fileLocation, typeof(Commands.cModifyUpdateDeletePrompt).FullName, Properties.Resources.Update_16x16)
            {
                LargeImage = Properties.Resources.Update_32x32
            };
            var ModifyUpdate = new DockableMenuItem(typeof(cModifyUpdate).FullName, Localization.GetString(nameof(cModifyUpdate)), fileLocation, typeof(cModifyUpdate).FullName, Properties.Resources.EditType_16x16)
            {
                LongDescription = Localization.GetString("cModifyUpdateTooltipLong"),
                ToolTip = Localization.GetString("cModifyUpdateTooltip")
            };
            // Sets only a ToolTip; no long description or large image.
            var cUpdateByConfiguration = new DockableMenuItem(typeof(Commands.cUpdateByConfiguration).FullName, Localization.GetString(nameof(Commands.cUpdateByConfiguration)), fileLocation, typeof(Commands.cUpdateByConfiguration).FullName, Properties.Resources.Update_16x16)
            {
                ToolTip = Localization.GetString("cUpdateByConfigurationTooltip")
            };
            var ManageAndExecuteSelectionGroup = new DocableMenuGroup();
            // Group label uses the key "labelCreateModify" with "Create/Modify" as a second
            // argument.
            ManageAndExecuteSelectionGroup.Definition.Text = Localization.GetString("labelCreateModify", "Create/Modify");
            // Seven items in this order: insert, auto insert, update, update from host, prompt,
            // modify update, update by configuration.
            ManageAndExecuteSelectionGroup.MenuItems.Add(InsertDetails);
            ManageAndExecuteSelectionGroup.MenuItems.Add(AutoInsert);
            ManageAndExecuteSelectionGroup.MenuItems.Add(UpdateElements);
            ManageAndExecuteSelectionGroup.MenuItems.Add(cUpdateDetailsParametersFromHost);
            ManageAndExecuteSelectionGroup.MenuItems.Add(cModifyUpdateDeletePrompt);
            ManageAndExecuteSelectionGroup.MenuItems.Add(ModifyUpdate);
            ManageAndExecuteSelectionGroup.MenuItems.Add(cUpdateByConfiguration);
            docablemenu.MenuGroups.Add(ManageAndExecuteSelectionGroup);
            #endregion
            #region Delete
            // All four delete items reuse the DeleteGravityPoint_16x16 image.
            var deleteDetailsById = new DockableMenuItem(typeof(cDeleteSmartDetails).FullName, Localization.GetString(nameof(cDeleteSmartDetails)), fileLocation, typeof(cDeleteSmartDetails).FullName, Properties.Resources.DeleteGravityPoint_16x16)
            {
                ToolTip = Localization.GetString("cDeleteSmartDetailsTooltip")
            };
            var deleteBySelection = new DockableMenuItem(typeof(cDeleteBySelected).FullName, Localization.GetString(nameof(cDeleteBySelected)), fileLocation, typeof(cDeleteBySelected).FullName, Properties.Resources.DeleteGravityPoint_16x16)
            {
                ToolTip = Localization.GetString("cDeleteBySelectedTooltip")
            };
            var deleteAllInserted = new DockableMenuItem(typeof(cDeleteAllInserted).FullName, Localization.GetString(nameof(cDeleteAllInserted)), fileLocation, typeof(cDeleteAllInserted).FullName, Properties.Resources.DeleteGravityPoint_16x16)
            {
                ToolTip = Localization.GetString("cDeleteAllInsertedTooltip")
            };
            // Built without an initializer, so this item has no tooltip.
            var cDeleteAllDetailsWithoutHost = new DockableMenuItem(typeof(Commands.cDeleteAllDetailsWithoutHost).FullName, Localization.GetString(nameof(Commands.cDeleteAllDetailsWithoutHost)), fileLocation, typeof(Commands.cDeleteAllDetailsWithoutHost).FullName, Properties.Resources.DeleteGravityPoint_16x16);
            var DeleteRange = new DocableMenuGroup();
            // Group label uses the key "labelDelete" with "Delete" as a second argument.
            DeleteRange.Definition.Text = Localization.GetString("labelDelete", "Delete");
            DeleteRange.MenuItems.Add(deleteDetailsById);
            DeleteRange.MenuItems.Add(deleteBySelection);
            DeleteRange.MenuItems.Add(deleteAllInserted);
            DeleteRange.MenuItems.Add(cDeleteAllDetailsWithoutHost);
            docablemenu.MenuGroups.Add(DeleteRange);
            #endregion
            #region IfcReplace
            // The IFC group is created only when SmartDetailsToolType reports IsMepHanges().
            // Otherwise the gravity point group follows the delete group directly.
            if (SmartDetailsGlobalSettings.SmartDetailsToolType.IsMepHanges())
            {
                #region ReplaceIfcGroup
                // The three IFC items get no image and no tooltip.
                var cReplaceIfcConfiguration = new DockableMenuItem(typeof(Commands.cReplaceIfcConfiguration).FullName, Localization.GetString(nameof(Commands.cReplaceIfcConfiguration)), fileLocation, typeof(Commands.cReplaceIfcConfiguration).FullName);
                var cReplaceIfcDucts = new DockableMenuItem(typeof(Commands.cReplaceIfcDucts).FullName, Localization.GetString(nameof(Commands.cReplaceIfcDucts)), fileLocation, typeof(Commands.cReplaceIfcDucts).FullName);
                var cReplaceIfcPipes = new DockableMenuItem(typeof(Commands.cReplaceIfcPipes).FullName, Localization.GetString(nameof(Commands.cReplaceIfcPipes)), fileLocation, typeof(Commands.cReplaceIfcPipes).FullName);
                var ReplaceIfcGroup = new DocableMenuGroup();
                // A literal title rather than a Localization lookup, so it reads "IFC" in every
                // language.
                ReplaceIfcGroup.Definition.Text = "IFC";
                ReplaceIfcGroup.MenuItems.Add(cReplaceIfcConfiguration);
                ReplaceIfcGroup.MenuItems.Add(cReplaceIfcDucts);
                ReplaceIfcGroup.MenuItems.Add(cReplaceIfcPipes);
                docablemenu.MenuGroups.Add(ReplaceIfcGroup);
                #endregion ReplaceIfcGroup

            }
            #endregion IfcReplace
            #region GravityPoint
            // Each gravity point item carries its own 16x16 image and a localized ToolTip.
            var InsertGravityPoint = new DockableMenuItem(typeof(cInsertGravityPoint).FullName, Localization.GetString(nameof(cInsertGravityPoint)), fileLocation, typeof(cInsertGravityPoint).FullName, Properties.Resources.InsertGravityPoint_16x16)
            {
                ToolTip = Localization.GetString("cInsertGravityPointTooltip")
            };
            var DeleteGravityPoint = new DockableMenuItem(typeof(cDeleteGravityPoint).FullName, Localization.GetString(nameof(cDeleteGravityPoint)), fileLocation, typeof(cDeleteGravityPoint).FullName, Properties.Resources.DeleteGravityPoint_16x16)
            {
                ToolTip = Localization.GetString("cDeleteGravityPointTooltip")
            };
            var UpdateGravityPoint = new DockableMenuItem(typeof(cUpdateGravityPoint).FullName, Localization.GetString(nameof(cUpdateGravityPoint)), fileLocation, typeof(cUpdateGravityPoint).FullName, Properties.Resources.UpdateGravityPoint_16x16)
            {
                ToolTip = Localization.GetString("cUpdateGravityPointTooltip")
            };
            var GravityPointGroup = new DocableMenuGroup();
            // Group label uses the key "menuGravityPoint" with "Gravity Point" as a second
            // argument.
            GravityPointGroup.Definition.Text = Localization.GetString("menuGravityPoint", "Gravity Point");
            GravityPointGroup.MenuItems.Add(InsertGravityPoint);
            GravityPointGroup.MenuItems.Add(DeleteGravityPoint);
            GravityPointGroup.MenuItems.Add(UpdateGravityPoint);
            docablemenu.MenuGroups.Add(GravityPointGroup);
            #endregion
            #region Help
            // Help item for commandEHelp, built with the same constructor pattern and the help
            // icon.
            var Help = new DockableMenuItem(typeof(commandEHelp).FullName, Localization.GetString(nameof(commandEHelp)), fileLocation, typeof(commandEHelp).FullName, Properties.Resources.icon_16x16_help);

            var HelpGroup = new DocableMenuGroup();
            // Looks up "labelHelp" with no second string, unlike the other group labels.
            HelpGroup.Definition.Text = Localization.GetString("labelHelp");
            HelpGroup.MenuItems.Add(Help);
            #endregion
            return docablemenu;
        }

        #endregion
    }
}
