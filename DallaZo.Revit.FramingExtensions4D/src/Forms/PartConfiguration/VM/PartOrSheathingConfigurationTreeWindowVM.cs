/*
 * Builds the configuration tree for one settings object of type T and keeps the tab images in step
 * with it. The constructor takes the supplied settings, or a fresh T, and subscribes to its
 * PropertyChanged event if it has one. It then fills the inherited TreeNodes: a
 * PartConfigurationVM gets single-layer tabs, a SheathingConfigurationVM gets inner and outer
 * sheathing tabs, and any other T adds no nodes. Every node and tab gets a Data reference into
 * that one settings instance, so all of them share its state. After the build, and again on each
 * property change, SettingsChangeed uses reflection to call RefreshTabImages on every tab, passing
 * SAS.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes;
using DallaZo.CommonControls.UI.TreeConfiguration.Classes.Interfaces;
using DallaZo.Repository.Configuration;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Cnc;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.L;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Layout;
using DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.Shared;
using DallaZo.Revit.WPFStyles.ObservableCollections;
using DallaZo.Utilities.ErrorLogUtils;
using F_Tabs = DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM.Tabs.F;

namespace DallaZo.Revit.FramingExtensions4D.Forms.PartConfiguration.VM
{
    /// <summary>
    /// The new() constraint lets the _sas field initializer create a default instance. The class
    /// constraint lets the constructor take null as its default argument.
    /// </summary>
    public class PartOrSheathingConfigurationTreeWindowVM<T> : TreeWindowVM
        where T : class, IXmlConfiguration, IXmlConfigurationWithPersistance<T>, new()
    {
        public WPF_DOC_HACk RDOC
        {
            get { return _RDOC; }
            set { _RDOC = value; }
        }

        /// <summary>
        /// SettingsChangeed reads this property when it refreshes tab images. Setting it swaps _sas
        /// only: the nodes built by InitTabs and the PropertyChanged subscription still point at
        /// the instance that was present at construction.
        /// </summary>
        public T SAS
        {
            get { return _sas; }
            set { _sas = value; }
        }

        private WPF_DOC_HACk _RDOC;
        /// <summary>
        /// Field initializers run before the constructor body, so a usable instance exists before
        /// the null-coalescing step. An argument passed to the constructor replaces this default,
        /// and the default is dropped.
        /// </summary>
        private T _sas = new T();

        /// <summary>
        /// A null argument keeps the default new T() from the field initializer.
        /// </summary>
        public PartOrSheathingConfigurationTreeWindowVM(T sas = null)
        {
            _sas = sas ?? _sas;

            // The subscription comes before InitTabs. Notifications raised while InitTabs calls
            // InitDisplayAttributes therefore already reach SettingsChangeed, which walks only the
            // nodes added so far.
            if (_sas is System.ComponentModel.INotifyPropertyChanged notify)
            {
                // Nothing in this class removes the handler. The settings object holds a reference
                // to this view model for as long as the subscription lasts.
                notify.PropertyChanged += SettingsChangeed;
            }

            // Runs last, so _sas already holds the final instance that the builders bind every
            // node and tab to.
            InitTabs();
        }

        /// <summary>
        /// Picks the node-image folder for the part tree from global state each time it is read.
        /// For example, FRAME_HOST_TYPE 0 with IsSteelTool false gives the
        /// NonSheathingParts\Images\Tree\ folder, while a nonzero host type with IsSteelTool true
        /// gives ImagesFloorMetal. The trailing backslash lets callers append a file name directly.
        /// Each path is fixed into a node when that node is built, so later changes to global state
        /// do not move existing images.
        /// </summary>
        string TreeImagesBasePathPartConf
        {
            get
            {
                if (GLOBAL_STATE.FRAME_HOST_TYPE != 0)
                {
                    if (GLOBAL_STATE.IsSteelTool())
                    {
                        return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\ImagesFloorMetal\Tree\";
                    }

                    return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\ImagesFloorWood\Tree\";
                }

                if (GLOBAL_STATE.IsSteelTool())
                {
                    return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\ImagesM\Tree\";
                }
                return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tree\";
            }
        }
        /// <summary>
        /// Same four-way choice as the part-tree folder, but under Resources directly instead of
        /// NonSheathingParts. Only the sheathing builder reads it.
        /// </summary>
        string TreeImagesBasePathSheathingConf
        {
            get
            {
                if (GLOBAL_STATE.FRAME_HOST_TYPE != 0)
                {
                    if (GLOBAL_STATE.IsSteelTool())
                    {
                        return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\ImagesFloorMetal\Tree\";
                    }

                    return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\ImagesFloorWood\Tree\";
                }

                if (GLOBAL_STATE.IsSteelTool())
                {
                    return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\ImagesM\Tree\";
                }
                return @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tree\";
            }
        }



        void InitTabs()
        {
            // The flag starts as true and becomes false only when FRAME_HOST_TYPE is nonzero and
            // OPEN_ALL_TREE is false. For example, host type 2 with OPEN_ALL_TREE false hides the
            // flagged nodes and tabs, and host type 0 shows them whatever OPEN_ALL_TREE is.
            bool isVisibleTreeOrTab = true;
            // Any exception while building is logged, and construction still finishes. Nodes added
            // before the failure stay in TreeNodes, so the tree can be left partly built, and the
            // image refresh below is skipped.
            try
            {
                if (GLOBAL_STATE.FRAME_HOST_TYPE != 0 && !GLOBAL_SETTINGS.OPEN_ALL_TREE)
                {
                    isVisibleTreeOrTab = false;
                }

                // T is generic, so the builder is chosen by testing the runtime type. The two
                // tests are independent ifs, and an instance matching neither leaves TreeNodes
                // empty.
                if (this._sas is PartConfigurationVM sas)
                {
                    InitTabsPartConfiguration(sas, isVisibleTreeOrTab);
                }

                if (this._sas is SheathingConfigurationVM sasSheating)
                {
                    InitTabsSheathingConfiguration(sasSheating, isVisibleTreeOrTab);
                }

                // Runs the first image refresh once all nodes exist. The handler reads neither
                // argument, so nulls are accepted.
                SettingsChangeed(null, null);
            }
            catch (Exception ex)
            {
                ErrorLogger.LogError(ex);
            }



        }

        /// <summary>
        /// Adds ten nodes in a fixed order: dimensions, layout, division profile, mark, opening, L,
        /// V, free end, T and CNC nailing. The Add order is the display order. Tab image folders
        /// are literal NonSheathingParts\Images\Tabs paths that do not depend on global state; only
        /// the node images follow TreeImagesBasePathPartConf.
        /// </summary>
        void InitTabsPartConfiguration(PartConfigurationVM sas, bool isVisibleTreeOrTab)
        {
            // Refresh Combobox Items

            sas.InitDisplayAttributes();

            // Sheathing Dimensions
            GenericMouseMoveChangeImageTabProviderBase sheathingDimensionsTab1 = new GenericMouseMoveChangeImageTabProviderBase("SheathingDimensionsTree_Tab1", Ac.Mui.Localization.GetString("globalCaptionPartDimensions"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\SheatingDimensions\", "SheathingDimensionsTree_Tab1");
            // The tab and its node below both hold the same SheatingDimensionSettings instance.
            sheathingDimensionsTab1.Data = sas.SheatingDimensionSettings;

            string nodeCaption1 = Ac.Mui.Localization.GetString("globalCaptionPartDimensions");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection1 = new ObservableCollectionEx<ITreeViewTabProvider>() { sheathingDimensionsTab1 };

            // The third argument is a string key per node. In this builder the L and V nodes both
            // pass "LOutterCornerInner".
            TreeViewNodeProvider nodeSheathingDimensions1 = new TreeViewNodeProvider(nodeCaption1, tabProivderCollection1, "SheatingDimensions");
            nodeSheathingDimensions1.ImageResourceName = this.TreeImagesBasePathPartConf + "SheathingDimensionsTree.png";
            nodeSheathingDimensions1.Data = sas.SheatingDimensionSettings;
            this.TreeNodes.Add(nodeSheathingDimensions1);

            // Sheathing Layout
            GenericMouseMoveChangeImageTabProviderBase layoutTab1 = new GenericMouseMoveChangeImageTabProviderBase("SheathingLayoutTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionPartLayout", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\SheathingLayout\", "Sheathing_LayoutTree_Tab1");
            layoutTab1.Data = sas.SheatingLayoutSettings;

            SplitSettingsTabProvider splitSettings1 = new SplitSettingsTabProvider();
            // Creates a default SplitS before binding, so the split tab is never handed a null
            // SplitS. Opening the tree can therefore change the settings object it was given.
            if (sas.SplitSettings.SplitS == null)
            {
                sas.SplitSettings.SplitS = new SplitExtentions.SplitSettings();

            }
            splitSettings1.Data = sas.SplitSettings;

            string nodeCaption2 = Ac.Mui.Localization.GetString("globalCaptionPartLayout");
            // The layout node shows two tabs, in this order: the generic layout tab, then the
            // split-settings tab.
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection2 = new ObservableCollectionEx<ITreeViewTabProvider>() { layoutTab1, splitSettings1 };

            TreeViewNodeProvider nodeLayout1 = new TreeViewNodeProvider(nodeCaption2, tabProivderCollection2, "SheathingLayout");
            nodeLayout1.ImageResourceName = this.TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
            nodeLayout1.Data = sas.SheatingLayoutSettings;
            this.TreeNodes.Add(nodeLayout1);

            // Division Profile

            GenericMouseMoveChangeImageTabProviderBase divisionProfileTab1 = new GenericMouseMoveChangeImageTabProviderBase("DivisionProfileSingleLayerTab", FramingLocalizationUtils.GetString("globalCaptionPartLayout", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\SheathingLayout\", "Sheathing_LayoutTree_Tab1");
            // The division-profile tab gets the same SheatingLayoutSettings as the layout tab. It
            // also passes the same caption key, image folder and last argument, so both nodes work
            // on one layout settings object.
            divisionProfileTab1.Data = sas.SheatingLayoutSettings;

            string divisionProfileCaption = Ac.Mui.Localization.GetString("globalCaptionDivisionProfile");
            ObservableCollectionEx<ITreeViewTabProvider> divisionProfiletabProivderCollection = new ObservableCollectionEx<ITreeViewTabProvider>() { divisionProfileTab1 };

            TreeViewNodeProvider divisionProfilenode = new TreeViewNodeProvider(divisionProfileCaption, divisionProfiletabProivderCollection, "DivisionProfile");
            divisionProfilenode.ImageResourceName = this.TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
            divisionProfilenode.Data = sas.SheatingLayoutSettings;
            this.TreeNodes.Add(divisionProfilenode);


            // Sheathing Mark
            GenericMouseMoveChangeImageTabProviderBase markTab1 = new GenericMouseMoveChangeImageTabProviderBase("SheatingMarkTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionSheathingMark", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\Mark\", "Sheathing_MarkTree_Tab1");
            markTab1.Data = sas.SheatingMarkSettings;


            string nodeCaption3 = Ac.Mui.Localization.GetString("globalCaptionSheathingMark");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection3 = new ObservableCollectionEx<ITreeViewTabProvider>() { markTab1 };

            TreeViewNodeProvider nodeMark1 = new TreeViewNodeProvider(nodeCaption3, tabProivderCollection3, "SheathingMark");
            // The mark node reuses the layout node's image file rather than a mark-specific one.
            nodeMark1.ImageResourceName = this.TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
            nodeMark1.Data = sas.SheatingMarkSettings;
            this.TreeNodes.Add(nodeMark1);


            // Opening Offsets
            GenericMouseMoveChangeImageTabProviderBase adiditionalOpeningOffsetsTab1 = new GenericMouseMoveChangeImageTabProviderBase("AdditionalOpeningOffsetTabTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionOpening", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\Opening\", "Sheathing_OpeningTree_Tab1");
            adiditionalOpeningOffsetsTab1.Data = sas.AdditionalOpeningOffsets;


            string nodeCaption4 = Ac.Mui.Localization.GetString("globalCaptionOpening");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection4 = new ObservableCollectionEx<ITreeViewTabProvider>() { adiditionalOpeningOffsetsTab1 };

            TreeViewNodeProvider nodeAdditionalOpeningOffset1 = new TreeViewNodeProvider(nodeCaption4, tabProivderCollection4, "Opening");
            nodeAdditionalOpeningOffset1.ImageResourceName = this.TreeImagesBasePathPartConf + "OpeningTree.png";
            nodeAdditionalOpeningOffset1.Data = sas.AdditionalOpeningOffsets;
            this.TreeNodes.Add(nodeAdditionalOpeningOffset1);

            // L CORNER
            GenericMouseMoveChangeImageTabProviderBase lConnectionOuterCornerTab1 = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Ac.Mui.Localization.GetString("globalCaptionOuterCorner"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\L\Outer-Corner-Inner-Sheating\", "LConnectionTree_Tab1");
            // The L outer-corner and inner-corner tabs are bound to the two sub-objects of
            // LConnectionSettings, while the node itself holds the parent object.
            lConnectionOuterCornerTab1.Data = sas.LConnectionSettings.OuterCorner;

            GenericMouseMoveChangeImageTabProviderBase lConnectionInnerCornerTab2 = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Ac.Mui.Localization.GetString("globalCaptionInnerInnerCorner"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\L\Inner-Corner-Inner-Sheating\", "LConnectionTree_Tab2");
            lConnectionInnerCornerTab2.Data = sas.LConnectionSettings.InnerCorner;

            string nodeCaption5 = Ac.Mui.Localization.GetString("globalCaptionLConnection");
            // The inner-corner tab is listed before the outer-corner tab, the reverse of the order
            // in which they were created.
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection5 = new ObservableCollectionEx<ITreeViewTabProvider>() { lConnectionInnerCornerTab2, lConnectionOuterCornerTab1 };
            TreeViewNodeProvider nodeLConnection = new TreeViewNodeProvider(nodeCaption5, tabProivderCollection5, "LOutterCornerInner");
            nodeLConnection.ImageResourceName = this.TreeImagesBasePathPartConf + "LConnectionTree.png";
            nodeLConnection.Data = sas.LConnectionSettings;
            // Only the L, V and T nodes take the visibility flag. In this builder the dimension,
            // layout, division, mark, opening and free-end nodes keep the provider's default
            // visibility.
            nodeLConnection.IsVisible = isVisibleTreeOrTab;
            this.TreeNodes.Add(nodeLConnection);

            // V CORNER

            GenericMouseMoveChangeImageTabProviderBase vConnectionOuterCornerTab1 = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Ac.Mui.Localization.GetString("globalCaptionOuterCorner"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\V\Outer-Corner-Inner-Sheating\", "LConnectionTree_Tab1");
            // The V tabs reuse the L tabs' first and last string arguments but read images from
            // the V folders, and are bound to VConnectionSettings.
            vConnectionOuterCornerTab1.Data = sas.VConnectionSettings.OuterCorner;

            GenericMouseMoveChangeImageTabProviderBase vConnectionInnerCornerTab2 = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Ac.Mui.Localization.GetString("globalCaptionInnerInnerCorner"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\V\Inner-Corner-Inner-Sheating\", "LConnectionTree_Tab2");
            vConnectionInnerCornerTab2.Data = sas.VConnectionSettings.InnerCorner;


            string nodeCaption6 = Ac.Mui.Localization.GetString("globalCaptionVConnectionTree");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection6 = new ObservableCollectionEx<ITreeViewTabProvider>() { vConnectionInnerCornerTab2, vConnectionOuterCornerTab1 };
            TreeViewNodeProvider nodeVConnection = new TreeViewNodeProvider(nodeCaption6, tabProivderCollection6, "LOutterCornerInner");
            nodeVConnection.ImageResourceName = this.TreeImagesBasePathPartConf + "VConnectionTree.png";
            nodeVConnection.Data = sas.VConnectionSettings;
            nodeVConnection.IsVisible = isVisibleTreeOrTab;
            this.TreeNodes.Add(nodeVConnection);


            // FREE END CONNECTION
            // START-END

            GenericMouseMoveChangeImageTabProviderBase freeEndStartEndTab = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Ac.Mui.Localization.GetString("globalCaptionStartEndConnection"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\EndConnection\Start-End-Connection-Inner\", "EndConnectionTree_Tab1");
            freeEndStartEndTab.Data = sas.FreeEndConnectionSettings.StartEndConnectionSheatingSettings;
            // Only the start-end tab follows the flag. The free-end node and its start and end
            // tabs keep their default visibility.
            freeEndStartEndTab.IsVisible = isVisibleTreeOrTab;
            // FREE END START

            GenericMouseMoveChangeImageTabProviderBase freeEndStartTab = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSingleSettingsTabSingleLayer", FramingLocalizationUtils.GetString("globalCaptionFreeEndStart", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\EndConnection\Free-End-Outer-Inner\", "EndConnectionTree_Tab3");
            // The free-end start tab takes its caption from FramingLocalizationUtils, and the end
            // tab below takes its caption from the other lookup.
            freeEndStartTab.Data = sas.FreeEndConnectionSettings.FreeEndConnectionSheatingSettings;


            // FREE END END
            GenericMouseMoveChangeImageTabProviderBase freeEndEndTab = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSingleSettingsTabSingleLayer", Ac.Mui.Localization.GetString("globalCaptionFreeEndEnd"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\EndConnection\Free-End-End-Outer-Inner\", "EndConnectionTree_Tab4");
            freeEndEndTab.Data = sas.FreeEndConnectionSettings.FreeEndEndConnectionSheatingSettings;

            string nodeCaption7 = Ac.Mui.Localization.GetString("globalCaptionFreeEndConnection");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection7 = new ObservableCollectionEx<ITreeViewTabProvider>() { freeEndStartEndTab, freeEndStartTab, freeEndEndTab };

            TreeViewNodeProvider nodeFreeEndConnection = new TreeViewNodeProvider(nodeCaption7, tabProivderCollection7, "FConnection");
            nodeFreeEndConnection.ImageResourceName = this.TreeImagesBasePathPartConf + "EndConnectionTree.png";
            nodeFreeEndConnection.Data = sas.FreeEndConnectionSettings;
            this.TreeNodes.Add(nodeFreeEndConnection);

            // T CONNECTIONN
            // T


            GenericMouseMoveChangeImageTabProviderBase tConnectionTab1 = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTabSingleLayer", Ac.Mui.Localization.GetString("globalCaptionTConnection"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\NonSheathingParts\Images\Tabs\T\", "TConnectionTree_Tab1");
            tConnectionTab1.Data = sas.TConnectionSettings;


            string nodeCaption8 = Ac.Mui.Localization.GetString("globalCaptionTConnection");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection8 = new ObservableCollectionEx<ITreeViewTabProvider>() { tConnectionTab1 };

            TreeViewNodeProvider nodeTConnection = new TreeViewNodeProvider(nodeCaption8, tabProivderCollection8, "TConnection");
            nodeTConnection.ImageResourceName = this.TreeImagesBasePathPartConf + "TConnectionTree.png";
            nodeTConnection.Data = sas.TConnectionSettings;
            nodeTConnection.IsVisible = isVisibleTreeOrTab;
            this.TreeNodes.Add(nodeTConnection);

            // CNC NAILING
            CncNailingTab cncNailingTab = new CncNailingTab();
            // The CNC tab is created without constructor arguments, so its display name is set
            // here.
            cncNailingTab.DisplayName = Ac.Mui.Localization.GetString("globalCaptionPartCncNailing");
            cncNailingTab.Data = sas.CncNailingSettings;
            string nodeCaption9 = Ac.Mui.Localization.GetString("globalCaptionPartCncNailing");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection9 = new ObservableCollectionEx<ITreeViewTabProvider>() { cncNailingTab };

            TreeViewNodeProvider nodeNodeCncNailing = new TreeViewNodeProvider(nodeCaption9, tabProivderCollection9, "SheathingCncNailing");
            nodeNodeCncNailing.ImageResourceName = this.TreeImagesBasePathPartConf + "SheathingLayoutTree.png";
            // The CNC tab edits CncNailingSettings, but the node's own Data is
            // SheatingLayoutSettings. Code reading node.Data sees the layout settings.
            nodeNodeCncNailing.Data = sas.SheatingLayoutSettings;
            // CNC visibility follows OPEN_ALL_TREE alone and ignores FRAME_HOST_TYPE. For example,
            // host type 0 with OPEN_ALL_TREE false shows the L, V and T nodes but hides this one.
            nodeNodeCncNailing.IsVisible = GLOBAL_SETTINGS.OPEN_ALL_TREE;
            this.TreeNodes.Add(nodeNodeCncNailing);
        }

        /// <summary>
        /// Produces the same ten nodes in the same order as the part builder. Here most areas get a
        /// dedicated provider type with separate inner and outer sheathing tabs, and node images
        /// follow TreeImagesBasePathSheathingConf.
        /// </summary>
        void InitTabsSheathingConfiguration(SheathingConfigurationVM sas, bool isVisibleTreeOrTab)
        {
            // Refresh Combobox Items

            sas.SheatingDimensionSettings.InitDisplayAttributes(false);
            // The boolean argument differs per call: false for the dimension and L settings, true
            // for V, and none for the rest. Keep these values when reordering the calls.
            sas.LConnectionSettings.InitDisplayAttributes(false);
            sas.VConnectionSettings.InitDisplayAttributes(true);
            sas.TConnectionSettings.InitDisplayAttributes();
            sas.FreeEndConnectionSettings.InitDisplayAttributes();
            sas.SheatingLayoutSettings.InitDisplayAttributes();
            sas.SheatingMarkSettings.InitDisplayAttributes();
            sas.AdditionalOpeningOffsets.InitDisplayAttributes();
            // Sheathing Dimensions
            SheatingDimensionsTabProvider sheathingDimensionsTab1 = new SheatingDimensionsTabProvider();
            // The dedicated providers take no constructor arguments, so Data is the only link
            // between each tab and its settings.
            sheathingDimensionsTab1.Data = sas.SheatingDimensionSettings;

            string nodeCaption0 = Ac.Mui.Localization.GetString("globalCaptionSheatingDimensions");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection0 = new ObservableCollectionEx<ITreeViewTabProvider>() { sheathingDimensionsTab1 };

            TreeViewNodeProvider nodeSheathingDimensions = new TreeViewNodeProvider(nodeCaption0, tabProivderCollection0, "SheatingDimensions");
            nodeSheathingDimensions.ImageResourceName = this.TreeImagesBasePathSheathingConf + "SheathingDimensionsTree.png";
            nodeSheathingDimensions.Data = sas.SheatingDimensionSettings;
            this.TreeNodes.Add(nodeSheathingDimensions);

            // Sheathing Layout
            SheatingLayoutInnerTabProvider layoutInnerTab = new SheatingLayoutInnerTabProvider();
            // The inner and outer layout tabs each get one side's sub-object, while the layout
            // node holds the parent SheatingLayoutSettings.
            layoutInnerTab.Data = sas.SheatingLayoutSettings.InnerSheathing;
            SheatingLayoutOuterTabProvider layoutOuterTab = new SheatingLayoutOuterTabProvider();
            layoutOuterTab.Data = sas.SheatingLayoutSettings.OuterSheathing;


            // The inner-sheathing division tab is bound to InnerSheathing and the outer one to
            // OuterSheathing. Both division tabs edit the same layout settings as the layout tabs.
            DivisionProfileInnerTabProvider divisionProfileInnerTab = new DivisionProfileInnerTabProvider();
            divisionProfileInnerTab.Data = sas.SheatingLayoutSettings.InnerSheathing;
            DivisionProfileOuterTabProvider divisionProfileOuterTab = new DivisionProfileOuterTabProvider();
            divisionProfileOuterTab.Data = sas.SheatingLayoutSettings.OuterSheathing;

            string nodeCaption1 = Ac.Mui.Localization.GetString("globalCaptionSheathingLayout");
            // Only the two layout tabs go on this node. The division-profile tabs created above go
            // on a separate node.
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection1 = new ObservableCollectionEx<ITreeViewTabProvider>() { layoutInnerTab, layoutOuterTab };

            TreeViewNodeProvider nodeLayout = new TreeViewNodeProvider(nodeCaption1, tabProivderCollection1, "SheathingLayout");
            nodeLayout.ImageResourceName = this.TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
            nodeLayout.Data = sas.SheatingLayoutSettings;
            this.TreeNodes.Add(nodeLayout);


            string divisionProfileCaption = Ac.Mui.Localization.GetString("globalCaptionDivisionProfile");
            ObservableCollectionEx<ITreeViewTabProvider> divisionProfiletabProivderCollection = new ObservableCollectionEx<ITreeViewTabProvider>() { divisionProfileInnerTab, divisionProfileOuterTab };

            TreeViewNodeProvider divisionProfilenode = new TreeViewNodeProvider(divisionProfileCaption, divisionProfiletabProivderCollection, "DivisionProfile");
            divisionProfilenode.ImageResourceName = this.TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
            divisionProfilenode.Data = sas.SheatingLayoutSettings;
            this.TreeNodes.Add(divisionProfilenode);
            // Sheathing Mark
            SheatingMarkInnerTabProvider markMarkInnerTab = new SheatingMarkInnerTabProvider();
            // The mark tabs split inner and outer in the same way as the layout tabs.
            markMarkInnerTab.Data = sas.SheatingMarkSettings.InnerSheathing;
            SheatingMarkOuterTabProvider markMarkOuterTab = new SheatingMarkOuterTabProvider();
            markMarkOuterTab.Data = sas.SheatingMarkSettings.OuterSheathing;


            string nodeCaption2 = Ac.Mui.Localization.GetString("globalCaptionSheathingMark");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection2 = new ObservableCollectionEx<ITreeViewTabProvider>() { markMarkInnerTab, markMarkOuterTab };

            TreeViewNodeProvider nodeMark = new TreeViewNodeProvider(nodeCaption2, tabProivderCollection2, "SheathingMark");
            nodeMark.ImageResourceName = this.TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
            nodeMark.Data = sas.SheatingMarkSettings;
            this.TreeNodes.Add(nodeMark);

            // Opening Offsets
            AdditionalOpeningOffsetInnerTabProvider openingOffsetInnerTab = new AdditionalOpeningOffsetInnerTabProvider();
            // The opening tabs split inner and outer as well. The outer provider type's name
            // spells it "Outter", and it must be referenced exactly that way.
            openingOffsetInnerTab.Data = sas.AdditionalOpeningOffsets.InnerSheathing;
            AdditionalOpeningOffsetOutterTabProvider openingOffsetOutterTab = new AdditionalOpeningOffsetOutterTabProvider();
            openingOffsetOutterTab.Data = sas.AdditionalOpeningOffsets.OuterSheathing;


            string nodeCaption3 = Ac.Mui.Localization.GetString("globalCaptionOpening");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection3 = new ObservableCollectionEx<ITreeViewTabProvider>() { openingOffsetInnerTab, openingOffsetOutterTab };

            TreeViewNodeProvider nodeAdditionalOpeningOffset = new TreeViewNodeProvider(nodeCaption3, tabProivderCollection3, "Opening");
            nodeAdditionalOpeningOffset.ImageResourceName = this.TreeImagesBasePathSheathingConf + "OpeningTree.png";
            nodeAdditionalOpeningOffset.Data = sas.AdditionalOpeningOffsets;
            this.TreeNodes.Add(nodeAdditionalOpeningOffset);


            // L CORNER 
            LOutterCornerInnerTabProvider lConnectionOuterCornerInnerTab = new LOutterCornerInnerTabProvider();
            lConnectionOuterCornerInnerTab.Data = sas.LConnectionSettings.OuterCornerInnerSheatingSettings;
            LOuterCornerOuterTabProvider lConnectionOuterCornerOuterTab = new LOuterCornerOuterTabProvider();
            lConnectionOuterCornerOuterTab.Data = sas.LConnectionSettings.OuterCornerOuterSheatingSettings;
            LInnerCornerOuterTabProvider lConnectionInnerCornerOuterTab = new LInnerCornerOuterTabProvider();
            lConnectionInnerCornerOuterTab.Data = sas.LConnectionSettings.InnerCornerOuterSheatingSettings;
            LInnerCornerInnerTabProvider lConnectionInnerCornerInnerTab = new LInnerCornerInnerTabProvider();
            lConnectionInnerCornerInnerTab.Data = sas.LConnectionSettings.InnerCornerInnerSheatingSettings;
            // The T tab is created here but added to its node only later. It is bound to
            // TConnectionSettings.Settings, while the T node's Data is TConnectionSettings itself.
            ConnectionTabProvider tConnectionTab = new ConnectionTabProvider();
            tConnectionTab.Data = sas.TConnectionSettings.Settings;


            string nodeCaption4 = Ac.Mui.Localization.GetString("globalCaptionLConnection");
            // Tab order puts both inner-sheathing corners first: outer corner inner, inner corner
            // inner, then outer corner outer and inner corner outer.
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection4 = new ObservableCollectionEx<ITreeViewTabProvider>() { lConnectionOuterCornerInnerTab, lConnectionInnerCornerInnerTab, lConnectionOuterCornerOuterTab, lConnectionInnerCornerOuterTab };
            TreeViewNodeProvider nodeLConnection = new TreeViewNodeProvider(nodeCaption4, tabProivderCollection4, "LOutterCornerInner");
            nodeLConnection.ImageResourceName = this.TreeImagesBasePathSheathingConf + "LConnectionTree.png";
            nodeLConnection.Data = sas.LConnectionSettings;
            // The same visibility flag as in the part builder, with the same rule.
            nodeLConnection.IsVisible = isVisibleTreeOrTab;
            this.TreeNodes.Add(nodeLConnection);

            // V CORNER
            GenericMouseMoveChangeImageTabProviderBase vConnectionOuterCornerInnerTab = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Ac.Mui.Localization.GetString("globalCaptionOuterInnerSheating"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\V\Outer-Corner-Inner-Sheating\", "LConnectionTree_Tab1");
            // The V tabs use the generic provider with the key "PartConnectionSettingsTab", unlike
            // the SingleLayer key in the part builder. Their image folders are fixed literal paths
            // under Resources\Images\Tabs\V and do not depend on global state.
            vConnectionOuterCornerInnerTab.Data = sas.VConnectionSettings.OuterCornerInnerSheatingSettings;

            GenericMouseMoveChangeImageTabProviderBase vConnectionOuterCornerOuterTab = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Ac.Mui.Localization.GetString("globalCaptionOuterOutterSheating"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\V\Outer-Corner-Outer-Sheating\", "LConnectionTree_Tab3");
            // The last argument does not follow creation order: Tab3 is outer corner outer and
            // Tab4 inner corner outer, while Tab1 and Tab2 are the inner-sheathing corners.
            vConnectionOuterCornerOuterTab.Data = sas.VConnectionSettings.OuterCornerOuterSheatingSettings;
            GenericMouseMoveChangeImageTabProviderBase vConnectionInnerCornerOuterTab = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Ac.Mui.Localization.GetString("globalCaptionInnerOuterSheating"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\V\Inner-Corner-Outer-Sheating\", "LConnectionTree_Tab4");
            vConnectionInnerCornerOuterTab.Data = sas.VConnectionSettings.InnerCornerOuterSheatingSettings;

            GenericMouseMoveChangeImageTabProviderBase vConnectionInnerCornerInnerTab = new GenericMouseMoveChangeImageTabProviderBase("PartConnectionSettingsTab", Ac.Mui.Localization.GetString("globalCaptionInnerInnerSheating"), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\PartConfiguration\Resources\Images\Tabs\V\Inner-Corner-Inner-Sheating\", "LConnectionTree_Tab2");
            vConnectionInnerCornerInnerTab.Data = sas.VConnectionSettings.InnerCornerInnerSheatingSettings;

            string nodeCaption5 = Ac.Mui.Localization.GetString("globalCaptionVConnectionTree");
            // The tab order matches the L node: both inner-sheathing tabs, then both
            // outer-sheathing tabs.
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection5 = new ObservableCollectionEx<ITreeViewTabProvider>() { vConnectionOuterCornerInnerTab, vConnectionInnerCornerInnerTab, vConnectionOuterCornerOuterTab, vConnectionInnerCornerOuterTab };
            TreeViewNodeProvider nodeVConnection = new TreeViewNodeProvider(nodeCaption5, tabProivderCollection5, "LOutterCornerInner");
            nodeVConnection.ImageResourceName = this.TreeImagesBasePathSheathingConf + "VConnectionTree.png";
            nodeVConnection.Data = sas.VConnectionSettings;
            // As in the part builder, the V node passes the same key string as the L node.
            nodeVConnection.IsVisible = isVisibleTreeOrTab;
            this.TreeNodes.Add(nodeVConnection);


            // FREE END CONNECTION
            // START-END
            F_Tabs.FreeStartEndInner freeEndStartEndInnerTab = new F_Tabs.FreeStartEndInner();
            freeEndStartEndInnerTab.Data = sas.FreeEndConnectionSettings.StartEndConnectionInnerSheatingSettings;
            // Both start-end tabs take the flag, and so does the outer one below. The free-end
            // start and end tabs and the node itself keep their default visibility.
            freeEndStartEndInnerTab.IsVisible = isVisibleTreeOrTab;
            F_Tabs.FreeStartEndOuter freeEndStartEndOuterTab = new F_Tabs.FreeStartEndOuter();
            freeEndStartEndOuterTab.Data = sas.FreeEndConnectionSettings.StartEndConnectionOuterSheatingSettings;
            freeEndStartEndOuterTab.IsVisible = isVisibleTreeOrTab;
            FreeEndStartTabProvider freeEndFreeEndStartTab = new FreeEndStartTabProvider();
            // FreeEndStartTabProvider comes from a namespace imported directly, while the
            // start-end and end tabs come through the F_Tabs alias.
            freeEndFreeEndStartTab.Data = sas.FreeEndConnectionSettings.FreeEndConnectionSheatingSettings;
            // END-END

            F_Tabs.FreeEndEndTabProvider freeEndFreeEndEndTab = new F_Tabs.FreeEndEndTabProvider();
            // Collection order is start-end inner, start-end outer, free-end start, then free-end
            // end.
            freeEndFreeEndEndTab.Data = sas.FreeEndConnectionSettings.FreeEndEndConnectionSheatingSettings;

            string nodeCaption6 = Ac.Mui.Localization.GetString("globalCaptionFreeEndConnection");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection6 = new ObservableCollectionEx<ITreeViewTabProvider>() { freeEndStartEndInnerTab, freeEndStartEndOuterTab, freeEndFreeEndStartTab, freeEndFreeEndEndTab };

            TreeViewNodeProvider nodeFreeEndConnection = new TreeViewNodeProvider(nodeCaption6, tabProivderCollection6, "FConnection");
            nodeFreeEndConnection.ImageResourceName = this.TreeImagesBasePathSheathingConf + "EndConnectionTree.png";
            nodeFreeEndConnection.Data = sas.FreeEndConnectionSettings;
            this.TreeNodes.Add(nodeFreeEndConnection);

            // T CONNECTIONN
            // T
            string nodeCaption7 = Ac.Mui.Localization.GetString("globalCaptionTConnection");
            // Reuses the T tab created with the L tabs. Only this collection adds it to the tree.
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection7 = new ObservableCollectionEx<ITreeViewTabProvider>() { tConnectionTab };

            TreeViewNodeProvider nodeTConnection = new TreeViewNodeProvider(nodeCaption7, tabProivderCollection7, "TConnection");
            nodeTConnection.ImageResourceName = this.TreeImagesBasePathSheathingConf + "TConnectionTree.png";
            nodeTConnection.Data = sas.TConnectionSettings;
            nodeTConnection.IsVisible = isVisibleTreeOrTab;
            this.TreeNodes.Add(nodeTConnection);
            // CNC NAILING
            CncNailingTab cncNailingTab = new CncNailingTab();
            // Unlike the part builder, this CNC tab gets no DisplayName here, so it keeps whatever
            // the tab type supplies.
            cncNailingTab.Data = sas.CncNailingSettings;
            string nodeCaption8 = Ac.Mui.Localization.GetString("globalCaptionSheathingCncNailing");
            ObservableCollectionEx<ITreeViewTabProvider> tabProivderCollection8 = new ObservableCollectionEx<ITreeViewTabProvider>() { cncNailingTab };

            TreeViewNodeProvider nodeNodeCncNailing = new TreeViewNodeProvider(nodeCaption8, tabProivderCollection8, "SheathingCncNailing");
            nodeNodeCncNailing.ImageResourceName = this.TreeImagesBasePathSheathingConf + "SheathingLayoutTree.png";
            // As in the part builder, the CNC node's Data is the layout settings while its tab
            // edits CncNailingSettings, and only OPEN_ALL_TREE decides its visibility.
            nodeNodeCncNailing.Data = sas.SheatingLayoutSettings;
            nodeNodeCncNailing.IsVisible = GLOBAL_SETTINGS.OPEN_ALL_TREE;
            this.TreeNodes.Add(nodeNodeCncNailing);

        }

        /// <summary>
        /// Refreshes every tab's images from the current settings. Neither sender nor e is read,
        /// which is why InitTabs can call this with nulls. It runs on every PropertyChanged raised
        /// by the settings object.
        /// </summary>
        public void SettingsChangeed(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                // Walks every node and then every tab in that node's TabsProvider. An exception
                // outside a single tab's refresh, such as one raised while enumerating, is caught
                // by the outer catch and ends the whole pass.
                foreach (TreeViewNodeProvider node in this.TreeNodes)
                {
                    foreach (ITreeViewTabProvider tab in
                        node.TabsProvider)
                    {
                        // Each tab has its own try, so one failing tab does not stop the others.
                        // An exception thrown inside RefreshTabImages reaches here wrapped by
                        // Invoke and is discarded.
                        try
                        {
                            // GetMethod(string) searches public members only, and it throws
                            // AmbiguousMatchException when the name is overloaded, which the inner
                            // catch absorbs. The lookup runs again for every tab on every change
                            // notification.
                            MethodInfo refreshTabImagesMethod = tab.GetType().GetMethod("RefreshTabImages");
                            // A call needs two things: the method's first parameter type must be
                            // exactly PartConfigurationVM or SheathingConfigurationVM, and SAS
                            // must match that type. An exact match is required, so a base-class
                            // parameter is skipped. A parameterless method makes the [0] index
                            // throw, which the catch absorbs. If SAS's runtime type differs from
                            // the parameter, for example a part configuration passed to a
                            // SheathingConfigurationVM parameter, Invoke throws and that tab is
                            // skipped.
                            if (refreshTabImagesMethod != null)
                                if (refreshTabImagesMethod.GetParameters()[0].ParameterType == typeof(PartConfigurationVM) ||
                                    refreshTabImagesMethod.GetParameters()[0].ParameterType == typeof(SheathingConfigurationVM))
                                    refreshTabImagesMethod.Invoke(tab, new object[] { this.SAS });
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch
            {
            }


        }

    }
}
