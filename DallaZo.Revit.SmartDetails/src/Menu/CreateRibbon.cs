/*
 * Builds ribbon items for the commands, handing every item to one Menu wrapper created over the
 * supplied MenuBuilder. Each public method returns a single item: a push button bound to a command
 * type, a stack of buttons, or a pull-down list. Several methods take isMepHanges. When it is
 * true, they pass CreatePushItem a string argument ending in Mep for the main command and leave
 * the other items in the group unchanged. The methods only build and return items; placing them on
 * a panel is left to the caller.
 */
using DallaZo.Revit.MenuBuilder.Ribbon;
using DallaZo.Revit.SmartDetails.Commands;
using System.Collections.Generic;

namespace DallaZo.Revit.SmartDetails.Menu
{
    public class CreateRibbon
    {
        #region Fields

        /// <summary>
        /// Shared by every factory method below, so all items come from the same Menu and therefore
        /// from the same MenuBuilder.
        /// </summary>
        private readonly DallaZo.Revit.MenuBuilder.Ribbon.Menu menu;

        #endregion

        #region ctor
        /// <summary>
        /// Wraps the given builder in a new Menu; only the Menu is kept, not the builder itself.
        /// </summary>
        public CreateRibbon(DallaZo.Revit.MenuBuilder.Ribbon.MenuBuilder menuBuilder)
        {
            menu = new DallaZo.Revit.MenuBuilder.Ribbon.Menu(menuBuilder);
        }

        #endregion ctor

        #region SubMenu
        /// <summary>
        /// Returns a cInsertDetails push button; with isMepHanges true it uses the overload taking
        /// "cInsertDetailsMep", otherwise the overload with no string.
        /// </summary>
        public IMenuItem CreateInsertElementsMenuItem(bool isMepHanges)
        {
            if (isMepHanges)
                return menu.CreatePushItem<cInsertDetails>("cInsertDetailsMep");
            else
                return menu.CreatePushItem<cInsertDetails>();
        }
        /// <summary>
        /// Same pattern as the insert button, for cAutoInsert with "cAutoInsertMep".
        /// </summary>
        public IMenuItem CreateAutoInsertMenuItem(bool isMepHanges)
        {
            if (isMepHanges)
                return menu.CreatePushItem<cAutoInsert>("cAutoInsertMep");
            else
                return menu.CreatePushItem<cAutoInsert>();
        }
        /// <summary>
        /// Both branches build the same two-button stack named updateElementsParameters1, with
        /// large images and hidden titles. Only the first button differs: it gets
        /// "cUpdateElementsMep" when isMepHanges is true. The cUpdateDetailsParametersFromHost
        /// button always receives the same string.
        /// </summary>
        public IMenuItem UpdateElementsParametersMenuItem(bool isMepHanges)
        {
            if (isMepHanges)
                return menu.CreateStackMenuItem(new StackMenuItem()
                {
                    Name = "updateElementsParameters1",
                    Items = new List<IMenuItem>() { menu.CreatePushItem<cUpdateElements>("cUpdateElementsMep"), menu.CreatePushItem<cUpdateDetailsParametersFromHost>("cUpdateDetailsParametersFromHostRibbonName") },
                    UseMenuItemLargeImage = true,
                    ShowMenuItemTitle = false
                });
            else
                return menu.CreateStackMenuItem(new StackMenuItem()
                {
                    Name = "updateElementsParameters1",
                    Items = new List<IMenuItem>() { menu.CreatePushItem<cUpdateElements>(), menu.CreatePushItem<cUpdateDetailsParametersFromHost>("cUpdateDetailsParametersFromHostRibbonName") },
                    UseMenuItemLargeImage = true,
                    ShowMenuItemTitle = false
                });
        }
        /// <summary>
        /// A single cModifyUpdateDeletePrompt push button with no string argument; it takes no mode
        /// flag.
        /// </summary>
        public IMenuItem CreateMultiRangeManagerMenuItem()
        {
            return menu.CreatePushItem<cModifyUpdateDeletePrompt>();
        }
        /// <summary>
        /// Stack of cModifyUpdate and cDeleteSmartDetails with large images and hidden titles; it
        /// takes no isMepHanges flag.
        /// </summary>
        public IMenuItem CreateModifyDeleteElementsMenuItem()
        {
            return menu.CreateStackMenuItem(new StackMenuItem()
            {
                Name = "ModifyDeleteElements",
                Items = new List<IMenuItem>() { menu.CreatePushItem<cModifyUpdate>(), menu.CreatePushItem<cDeleteSmartDetails>() },
                UseMenuItemLargeImage = true,
                ShowMenuItemTitle = false
            });
        }
        /// <summary>
        /// Three-button stack named deleteStack in which only the middle cDeleteAllInserted button
        /// changes with isMepHanges. Unlike the other stacks, UseMenuItemLargeImage and
        /// ShowMenuItemTitle are not set here, so they keep the StackMenuItem defaults.
        /// </summary>
        public IMenuItem DeleteStackMenuItem(bool isMepHanges)
        {
            if (isMepHanges)
                return menu.CreateStackMenuItem(new StackMenuItem()
                {
                    Name = "deleteStack",
                    Items = new List<IMenuItem>() { menu.CreatePushItem<cDeleteBySelected>(), menu.CreatePushItem<cDeleteAllInserted>("cDeleteAllInsertedMep"), menu.CreatePushItem<cDeleteAllDetailsWithoutHost>() }
                });
            else
                return menu.CreateStackMenuItem(new StackMenuItem()
                {
                    Name = "deleteStack",
                    Items = new List<IMenuItem>() { menu.CreatePushItem<cDeleteBySelected>(), menu.CreatePushItem<cDeleteAllInserted>(), menu.CreatePushItem<cDeleteAllDetailsWithoutHost>() }
                });

        }
        /// <summary>
        /// Pull-down named menuGravityPoint with an empty second argument, listing the insert,
        /// delete and update gravity point commands in that order.
        /// </summary>
        public IMenuItem CreateGravityPointMenuItem()
        {
            return menu.CreatePullDownItem("menuGravityPoint", string.Empty, new List<IMenuItem>() { menu.CreatePushItem<cInsertGravityPoint>(), menu.CreatePushItem<cDeleteGravityPoint>(), menu.CreatePushItem<cUpdateGravityPoint>() });
        }
        /// <summary>
        /// Pull-down named menuReplaceIfc holding cReplaceIfcConfiguration, cReplaceIfcDucts and
        /// cReplaceIfcPipes; it takes no mode flag.
        /// </summary>
        public IMenuItem CreateReplaceIfcMenuItem()
        {
            return menu.CreatePullDownItem("menuReplaceIfc", string.Empty, new List<IMenuItem>() { menu.CreatePushItem<cReplaceIfcConfiguration>(), menu.CreatePushItem<cReplaceIfcDucts>(), menu.CreatePushItem<cReplaceIfcPipes>() });
        }
        /// <summary>
        /// Stack named settingsStack: two push buttons followed by a PulldownMenuItem built
        /// directly rather than through menu.CreatePullDownItem. Only the two push buttons take Mep
        /// strings when isMepHanges is true. The pull-down's five entries are identical in both
        /// branches, with a separator placed before commandEHelp, and they use small images for the
        /// child items.
        /// </summary>
        public IMenuItem CreateSettingsAndConfigMenuItem(bool isMepHanges)
        {
            if (isMepHanges)
                return menu.CreateStackMenuItem(new StackMenuItem()
                {
                    Name = "settingsStack",
                    Items = new List<IMenuItem>()
                 {
                     menu.CreatePushItem<cUpdateByConfiguration>("cUpdateByConfigurationMep"),
                     menu.CreatePushItem<cPartConfigurationForm>("cPartConfigurationFormMep"),
                     new PulldownMenuItem()
                     {
                         Name = "settingsPullDown",
                         Items = new List<IMenuItem>()
                         {
                             menu.CreatePushItem<cPathConfiguration>(),
                             menu.CreatePushItem<cSetTemplateFileLocation>(),
                             menu.CreatePushItem<cShowProjectFamilyBrowser>(),
                             menu.CreateSeparator(),
                             menu.CreatePushItem<commandEHelp>()
                         },
                         UseSmallImagesForChildItems = true
                     }
                 }
                });
            else
                return menu.CreateStackMenuItem(new StackMenuItem()
                {
                    Name = "settingsStack",
                    Items = new List<IMenuItem>()
                    {
                     menu.CreatePushItem<cUpdateByConfiguration>(),
                     menu.CreatePushItem<cPartConfigurationForm>(),
                     new PulldownMenuItem()
                     {
                         Name = "settingsPullDown",
                         Items = new List<IMenuItem>()
                         {
                             menu.CreatePushItem<cPathConfiguration>(),
                             menu.CreatePushItem<cSetTemplateFileLocation>(),
                             menu.CreatePushItem<cShowProjectFamilyBrowser>(),
                             menu.CreateSeparator(),
                             menu.CreatePushItem<commandEHelp>()
                         },
                         UseSmallImagesForChildItems = true
                     }
                    }
                });
        }
        #endregion SubMenu
    }
}
