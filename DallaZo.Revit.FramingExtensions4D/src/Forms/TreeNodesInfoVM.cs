/*
 * Builds and applies the settings-tree metadata for the framing configuration dialogs. For each
 * tree node it holds a caption, a tree icon path, a visibility flag and a preview image key.
 * Static factories start from the default wall layout and layer changes on top: log, then siding,
 * then vertical siding or batten, each building on the one before. Floor variants switch icon
 * folders, captions and visibility. The SetTo overload that takes a tab collection pushes
 * captions, icons and visibility onto the live tabs by TAG, and SetTabNames renames the rule
 * parameters inside those tabs. GetPreviewImage turns a tag and stud type into a preview resource
 * key, using the configuration type as a prefix.
 */
using System.ComponentModel.DataAnnotations;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using DallaZo.Revit.FramingExtensions4D.Classes;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Noggings;
using DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.ViewModel.Openings;
using DallaZo.Revit.FramingExtensions4D.Classes.Mark;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Forms.RP;
using DallaZo.Revit.WPFStyles.ObservableCollections;
using System.Linq;

namespace DallaZo.Revit.FramingExtensions4D.Forms
{
    /// <summary>
    /// Holds one TreeNodeInfoVM per tree node, plus the host type and configuration type that
    /// decide icon folders and preview key prefixes. Every constructor path runs the parameterless
    /// constructor, so the captions set there are applied before any factory or host-specific
    /// change.
    /// </summary>
    public class TreeNodesInfoVM
    {
        /// <summary>
        /// Default host type. An instance made with the parameterless constructor keeps FloorFrame
        /// until a factory, the other constructor or SetTo changes it. GetPreviewImage reads it
        /// only for the Wood configuration, where any non-wall value selects the Floor prefix.
        /// </summary>
        private FrameHostType _ft = FrameHostType.FloorFrame;
        /// <summary>
        /// Each node starts with wall-frame defaults from the root Tree image folder, and the
        /// factories below replace image paths, captions and preview keys per configuration. The
        /// image argument is a WPF pack URI to a resource compiled into this assembly.
        /// </summary>
        private TreeNodeInfoVM _commonSettings = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionCommonSettings", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Common_Settings.png", "CommonSettings", "WallFrame");
        /// <summary>
        /// This English caption never reaches the UI as written: the parameterless constructor,
        /// which every instance runs, replaces it with the host string plus the localized Framing
        /// caption.
        /// </summary>
        private TreeNodeInfoVM _wallFraming = new TreeNodeInfoVM(@"Wall Framing", @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Common_Settings.png", "WallFraming", "OpeningFrame");
        private TreeNodeInfoVM _windowFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionWindowFraming", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Window_Framing.png", "WindowFraming", @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Window_Framing.png");
        private TreeNodeInfoVM _doorFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionDoorFraming", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Door_Framing.png", "DoorFraming", "DoorFraming");
        private TreeNodeInfoVM _openingFraming = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionOpeningFraming", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Opening_Framing.png", "OpeningFraming", "OpeningFrame");
        /// <summary>
        /// The L and T captions here are likewise replaced with localized strings by the
        /// parameterless constructor.
        /// </summary>
        private TreeNodeInfoVM _lConnection = new TreeNodeInfoVM("L Connection", @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\L_Connections.png", "LConnection", "OpeningFrame");
        private TreeNodeInfoVM _tConnection = new TreeNodeInfoVM("T Connection", @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\T_Connections.png", "TConnection", "OpeningFrame");
        /// <summary>
        /// The parameterless constructor replaces this free-end caption with the
        /// globalCaptionFConnection string.
        /// </summary>
        private TreeNodeInfoVM _fConnection = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionFreeEndConnection", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Free_End_Connection.png", "FConnection", "OpeningFrame");
        private TreeNodeInfoVM _vConnection = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionVConnectionTree", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\V_Connections.png", "VConnection", "OpeningFrame");
        private TreeNodeInfoVM _ridge = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionRidgeStud", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Ridge.png", "Ridge", "OpeningFrame");
        /// <summary>
        /// Nogging and Nogging2 start with the same tree image. The steel branch of the host-type
        /// constructor and each factory give them their own images or preview keys.
        /// </summary>
        private TreeNodeInfoVM _nogging = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionNogging1", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png", "Nogging", "Nogging");
        private TreeNodeInfoVM _nogging2 = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionNogging2", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png", "Nogging", "Bridging");
        private TreeNodeInfoVM _verticalNogging = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\SecondaryNoging.png", "Nogging", "SecondaryNoggingNotAlternating");
        private TreeNodeInfoVM _cutOpenings = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabHorizontalServiceHoles", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\CutOpenings.png", "Nogging", "HorizontalServiceHoles");
        private TreeNodeInfoVM _horAdditionalElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("treeHorizontalAdditionalElements", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\AddHor.png", "Nogging", "AddHorElement");
        private TreeNodeInfoVM _vertHolesElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabVerticalServiceHoles", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalHoles.png", "Nogging", "AddVerHoles");
        /// <summary>
        /// DetailsOnStud starts with the vertical-holes image; GetFloorInfo switches it to the
        /// details-on-horizontal image.
        /// </summary>
        private TreeNodeInfoVM _detailsOnStud = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabDetailsOnStud", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalHoles.png", "Nogging", "AddDetailsonHorizontal");
        private TreeNodeInfoVM _detailsOnHorElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("tabDetailsOnHorizontal", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\DetailsOnHorizontal.png", "Nogging", "AddDetailsonHorizontal");
        private TreeNodeInfoVM _verAdditionalElements = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionAdditionalStud", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\AddVer.png", "Nogging", "AddVerElement");
        private TreeNodeInfoVM _brace = new TreeNodeInfoVM(FramingLocalizationUtils.GetString("globalCaptionBracing", ""), @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Bracing.png", "Brace", "Bracing");
        /// <summary>
        /// Configuration type, left at the enum's default value until a factory or SetTo assigns
        /// it. GetPreviewImage picks its key prefix from it and SetTabNames passes it to
        /// StudTypeUtilities, so both depend on it being set first.
        /// </summary>
        private Config.ConfigurationType ct;

        /// <summary>
        /// Plain wrappers over the fields above. The setters replace whole node objects, which is
        /// how SetTo installs one instance's nodes into another.
        /// </summary>
        public FrameHostType Ft { get => _ft; set => _ft = value; }
        public Config.ConfigurationType Ct { get => ct; set => ct = value; }
        public TreeNodeInfoVM CommonSettings { get => _commonSettings; set => _commonSettings = value; }
        public TreeNodeInfoVM WallFraming { get => _wallFraming; set => _wallFraming = value; }
        public TreeNodeInfoVM WindowFraming { get => _windowFraming; set => _windowFraming = value; }
        public TreeNodeInfoVM DoorFraming { get => _doorFraming; set => _doorFraming = value; }
        public TreeNodeInfoVM OpeningFraming { get => _openingFraming; set => _openingFraming = value; }
        public TreeNodeInfoVM LConnection { get => _lConnection; set => _lConnection = value; }
        public TreeNodeInfoVM TConnection { get => _tConnection; set => _tConnection = value; }
        public TreeNodeInfoVM FConnection { get => _fConnection; set => _fConnection = value; }
        public TreeNodeInfoVM VConnection { get => _vConnection; set => _vConnection = value; }
        public TreeNodeInfoVM Ridge { get => _ridge; set => _ridge = value; }
        public TreeNodeInfoVM Nogging { get => _nogging; set => _nogging = value; }
        public TreeNodeInfoVM Nogging2 { get => _nogging2; set => _nogging2 = value; }
        public TreeNodeInfoVM VerticalNogging { get => _verticalNogging; set => _verticalNogging = value; }
        public TreeNodeInfoVM CutOpenings { get => _cutOpenings; set => _cutOpenings = value; }
        public TreeNodeInfoVM HorAdditionalElements { get => _horAdditionalElements; set => _horAdditionalElements = value; }
        public TreeNodeInfoVM VertHolesElements { get => _vertHolesElements; set => _vertHolesElements = value; }
        public TreeNodeInfoVM DetailsOnStud { get => _detailsOnStud; set => _detailsOnStud = value; }
        public TreeNodeInfoVM DetailsOnHorElements { get => _detailsOnHorElements; set => _detailsOnHorElements = value; }
        public TreeNodeInfoVM VerAdditionalElements { get => _verAdditionalElements; set => _verAdditionalElements = value; }
        public TreeNodeInfoVM Brace { get => _brace; set => _brace = value; }

        /// <summary>
        /// Creates the tree for a host type and material. For any host other than WallFrame it
        /// first builds the floor layout and copies it in. Because SetTo also copies Ft and Ct, the
        /// instance ends with Ft = FloorFrame and Ct = Wood for every non-wall ft passed in, not
        /// with ft itself. Only Steel for mt changes anything here.
        /// </summary>
        public TreeNodesInfoVM(FrameHostType ft, StructuralMaterialType mt = StructuralMaterialType.Wood) : this()
        {
            Ft = ft;

            // Runs before the steel block, so the floor node data is already in place when the
            // steel and floor nogging changes below are applied.
            if (ft != FrameHostType.WallFrame)
            {
                GetFloorInfo().SetTo(this);
            }

            // Steel swaps both nogging icons to the bridging image and points both nogging nodes
            // at the Bridging preview key.
            if(mt == StructuralMaterialType.Steel)
            {
                _nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Bridging.png";
                _nogging.TAG = "Nogging";
                _nogging.PreviewResourceImage = "Bridging";
                _nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Bridging.png";
                _nogging2.TAG = "Nogging";
                _nogging2.PreviewResourceImage = "Bridging";
            }

            // Runs after the steel block, so on a steel floor the floor nogging icons win while
            // the Bridging preview keys from the steel block stay. Example: Steel with FloorFrame
            // leaves Nogging showing FloorFrame\Noging.png and previewing Bridging.
            if (ft != FrameHostType.WallFrame)
            {
                _nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Noging.png";
                _nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
            }
        }

        /// <summary>
        /// Runs first for every instance, including those built by the other constructor and by all
        /// factories.
        /// </summary>
        public TreeNodesInfoVM()
        {
            // The wall-framing caption is the current host string, a space, then the localized
            // Framing word. It depends on global state at construction time, so an instance built
            // before that state changes keeps the old caption. Roofs use their own caption
            // instead.
            _wallFraming.DisplayName = GLOBAL_STATE.GetFrameHostString() + " " + FramingLocalizationUtils.GetString("globalCaptionFraming", "");
            if (GLOBAL_STATE.IsRoof())
            {
                _wallFraming.DisplayName = FramingLocalizationUtils.GetString("globalCaptionStudTopBottomPlateTreeNodeTextRoof", "");
            }
            // FConnection switches from the free-end key used by its field to
            // globalCaptionFConnection, and VConnection is set from the same key as its field.
            LConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionLConnection", "");
            TConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionTConnection", "");
            VConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVConnectionTree", "");
            FConnection.DisplayName = FramingLocalizationUtils.GetString("globalCaptionFConnection", "");
        }

        /// <summary>
        /// Builds the wood floor layout: floor icons for all 20 nodes, floor-specific captions,
        /// visibility for the window, door, ridge and connection nodes, and Floor-prefixed preview
        /// keys. It uses the parameterless constructor because the host-type constructor calls back
        /// into this method for non-wall hosts.
        /// </summary>
        public static TreeNodesInfoVM GetFloorInfo()
        {
            TreeNodesInfoVM o = new TreeNodesInfoVM();
            o.Ft = FrameHostType.FloorFrame;
            o.Ct = Config.ConfigurationType.Wood;

            // Floor icons come from the Tree\FloorFrame folder. DetailsOnStud and
            // DetailsOnHorElements share the details-on-horizontal image, and Nogging2 and
            // VerticalNogging share the continuous-nogging image.
            o.CommonSettings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Common_Settings.png";
            o.WallFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Wall_Framing.png";
            o.WindowFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Window_Framing.png";
            o.DoorFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Door_Framing.png";
            o.OpeningFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Opening_Framing.png";
            o.LConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\L_Connections.png";
            o.TConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\T_Connections.png";
            o.FConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Free_End_Connection.png";
            o.VConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\V_Connections.png";
            o.Ridge.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Ridge.png";
            o.Nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Noging.png";
            o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
            o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
            o.Brace.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\Bracing.png";
            o.HorAdditionalElements.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddHor.png";
            o.VerAdditionalElements.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddVer.png";
            o.CutOpenings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\CutOpenings.png";
            o.DetailsOnHorElements.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\DetailsOnHorizontal.png";
            o.DetailsOnStud.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\DetailsOnHorizontal.png";
            o.VertHolesElements.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\VerticalHoles.png";

            // CommonSettings gets a complete key here rather than a prefix, so it is left out of
            // the prefix step below.
            o.CommonSettings.PreviewResourceImage = "FloorWallFrame";
            o.VerAdditionalElements.DisplayName = FramingLocalizationUtils.GetString("globalCaptionAdditionalStud", "");
            o.DetailsOnStud.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnStudFloor", "");
            o.DetailsOnHorElements.DisplayName = FramingLocalizationUtils.GetString("tabDetailsOnHorizontalFloor", "");
            o.CutOpenings.DisplayName = FramingLocalizationUtils.GetString("tabHorizontalServiceHolesFloor", "");
            o.VertHolesElements.DisplayName = FramingLocalizationUtils.GetString("tabVerticalServiceHolesFloor", "");
            // Floor visibility: window and ridge shown, door and the L, T and V connections
            // hidden. The other nodes keep the visibility they already had.
            o.WindowFraming.IsVisible = true;
            o.DoorFraming.IsVisible = false;
            o.Ridge.IsVisible = true;
            o.LConnection.IsVisible = false;
            o.TConnection.IsVisible = false;
            o.VConnection.IsVisible = false;
            o.Ridge.DisplayName = FramingLocalizationUtils.GetString("globalCaptionRidgeStudFloor", "");

            // Prefixes the existing preview keys with Floor so they match the floor preview
            // resources. For example, a key OpeningFrame becomes FloorOpeningFrame. Each key is
            // prefixed once here; applying this step twice would give FloorFloor keys. Brace keeps
            // its key unprefixed, and the additional-element, hole, cut and detail nodes are not
            // touched.
            string floor = "Floor";
            o.WallFraming.PreviewResourceImage = floor + o.WallFraming.PreviewResourceImage;
            o.WindowFraming.PreviewResourceImage = floor + o.WindowFraming.PreviewResourceImage;
            o.DoorFraming.PreviewResourceImage = floor + o.DoorFraming.PreviewResourceImage;
            o.OpeningFraming.PreviewResourceImage = floor + o.OpeningFraming.PreviewResourceImage;
            o.LConnection.PreviewResourceImage = floor + o.LConnection.PreviewResourceImage;
            o.TConnection.PreviewResourceImage = floor + o.TConnection.PreviewResourceImage;
            o.FConnection.PreviewResourceImage = floor + o.FConnection.PreviewResourceImage;
            o.VConnection.PreviewResourceImage = floor + o.VConnection.PreviewResourceImage;
            o.Ridge.PreviewResourceImage = floor + o.Ridge.PreviewResourceImage;
            o.Nogging.PreviewResourceImage = floor + o.Nogging.PreviewResourceImage;
            o.Nogging2.PreviewResourceImage = floor + o.Nogging2.PreviewResourceImage;
            o.VerticalNogging.PreviewResourceImage = floor + o.VerticalNogging.PreviewResourceImage;
            o.Brace.PreviewResourceImage = o.Brace.PreviewResourceImage;
            return o;
        }

        /// <summary>
        /// Wood log layout, built on the wall-frame tree. With WallFrame and the default Wood
        /// material, the host-type constructor skips both its floor and steel branches. Icons move
        /// to the Log folder, the opening, nogging and connection previews move to LogOpeningFrame,
        /// and the detail and hole nodes are hidden. GetSidingInfo starts from this result.
        /// </summary>
        public static TreeNodesInfoVM GetLogInfo(FrameHostType ft)
        {
            TreeNodesInfoVM o = new TreeNodesInfoVM(FrameHostType.WallFrame);
            // Ct does not affect the images chosen here. GetPreviewImage reads it later and maps
            // WoodLog to the Log prefix.
            o.Ct = Config.ConfigurationType.WoodLog;
            o.CommonSettings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Common_Settings.png";
            o.CommonSettings.PreviewResourceImage = "LogWallFrame";
            o.WallFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Wall_Framing.png";
            o.WindowFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Window_Framing.png";
            o.WindowFraming.PreviewResourceImage = "LogOpeningFrame";
            o.DoorFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Door_Framing.png";
            o.DoorFraming.PreviewResourceImage = "LogOpeningFrame";
            o.OpeningFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Opening_Framing.png";
            o.OpeningFraming.PreviewResourceImage = "LogOpeningFrame";
            o.LConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\L_Connections.png";
            o.TConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\T_Connections.png";
            o.FConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Free_End_Connection.png";
            o.VConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\V_Connections.png";
            o.Ridge.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Ridge.png";
            o.Nogging.PreviewResourceImage = "LogOpeningFrame";

            o.Nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Noging.png";
            o.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Noging.png";
            o.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
            o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\SecondaryNoging.png";
            // This fixed English caption is replaced with a localized one when GetSidingInfo
            // builds on this tree.
            o.Nogging.DisplayName = "Wood Log";
            o.Brace.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\Bracing.png";
            // Log trees hide bracing, ridge, cut openings, vertical additional elements and the
            // hole and detail nodes. They show all four connection nodes and the horizontal
            // additional elements.
            o.Brace.IsVisible = false;
            o.Ridge.IsVisible = false;
            o.LConnection.IsVisible = true;
            o.TConnection.IsVisible = true;
            o.VConnection.IsVisible = true;
            o.FConnection.IsVisible = true;
            o.CutOpenings.IsVisible = false;
            o.HorAdditionalElements.IsVisible = true;
            o.DetailsOnStud.IsVisible = false;
            o.VerAdditionalElements.IsVisible = false;
            o.VertHolesElements.IsVisible = false;
            o.DetailsOnHorElements.IsVisible = false;
            // Replaces the LogOpeningFrame key set for DoorFraming above; the later assignment is
            // the one callers see.
            o.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
            o.LConnection.PreviewResourceImage = "LogOpeningFrame";
            o.TConnection.PreviewResourceImage = "LogOpeningFrame";
            o.FConnection.PreviewResourceImage = "LogOpeningFrame";
            o.VConnection.PreviewResourceImage = "LogOpeningFrame";
            // Replaces the Log icon set for Nogging2 above with the generic tree image. This is
            // the value GetSidingInfo inherits.
            o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";

            return o;
        }

        /// <summary>
        /// Nailer layout for configuration cf, also built on the wall-frame tree. Icons come from
        /// the Nail folder and CommonSettings previews NailerWallFrame. The other preview keys keep
        /// the values the constructor gave them.
        /// </summary>
        public static TreeNodesInfoVM GetNailerInfo(FrameHostType ft, Config.ConfigurationType cf)
        {
            TreeNodesInfoVM o = new TreeNodesInfoVM(FrameHostType.WallFrame);
            // Ct comes from the caller, so GetPreviewImage prefixes follow cf. The icon choices
            // here are the same for every cf.
            o.Ct = cf;
            o.CommonSettings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Common_Settings.png";
            o.CommonSettings.PreviewResourceImage = "NailerWallFrame";
            o.WallFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Wall_Framing.png";
            o.WindowFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Window_Framing.png";
            o.DoorFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Door_Framing.png";
            o.OpeningFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Opening_Framing.png";
            o.LConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\L_Connections.png";
            o.TConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\T_Connections.png";
            o.FConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Free_End_Connection.png";
            o.VConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\V_Connections.png";
            o.Ridge.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Ridge.png";
            o.Nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Noging.png";
            o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Noging.png";
            o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\SecondaryNoging.png";
            o.Brace.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Nail\Bracing.png";
            // Bracing and the stud detail, cut, vertical-element and hole nodes are hidden, and
            // horizontal additional elements are shown. Nogging follows the concrete-tool rule
            // while Nogging2 is always shown. TConnection is assigned twice and ends visible,
            // because the later assignment wins.
            o.Brace.IsVisible = false;
            o.Nogging.IsVisible = IsHorizontalNoggingVisible(o.Ct);
            o.Nogging2.IsVisible = true;
            o.TConnection.IsVisible = false;
            o.DetailsOnStud.IsVisible = false;
            o.CutOpenings.IsVisible = false;
            o.HorAdditionalElements.IsVisible = true;
            o.VerAdditionalElements.IsVisible = false;
            o.VertHolesElements.IsVisible = false;
            o.DetailsOnHorElements.IsVisible = false;
            o.TConnection.IsVisible = true;

            return o;
        }

        /// <summary>
        /// Vertical siding layout. It takes the full siding tree, itself built on the log tree, and
        /// changes Ct and the preview keys to the VerticalSiding set. GetSidingInfo has already
        /// applied its floor or wall branch, so these changes land on top of either, and visibility
        /// stays as GetSidingInfo left it.
        /// </summary>
        public static TreeNodesInfoVM GetVerticalSidingInfo(FrameHostType ft)
        {
            TreeNodesInfoVM o = GetSidingInfo(ft);
            // Overrides the Siding value set by GetSidingInfo, so GetPreviewImage uses the
            // VerticalSiding prefix.
            o.Ct = Config.ConfigurationType.VerticalSiding;
            o.CommonSettings.PreviewResourceImage = "VerticalSidingWallFrame";
            o.OpeningFraming.PreviewResourceImage = "VerticalSidingOpeningFrame";
            o.FConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            o.LConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            o.TConnection.PreviewResourceImage = "VerticalSidingOpeningFrame";
            o.DoorFraming.PreviewResourceImage = "VerticalSidingWallFraming_Bottom_Plate_Cut";
            // Nogging2 goes back to the generic tree icon, and both nogging previews reuse the log
            // key.
            o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
            o.Nogging.PreviewResourceImage = "LogOpeningFrame";
            o.Nogging2.PreviewResourceImage = "LogOpeningFrame";
            // VerticalNogging.ResourceImage is written twice in a row, and only the
            // VerticalNoging.png path remains. CommonSettings uses the same image.
            o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\Noging.png";
            o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\VerticalNoging.png";
            o.CommonSettings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\VerticalNoging.png";


            return o;
        }

        /// <summary>
        /// Siding layout built on GetLogInfo. It then takes one of two branches by host type:
        /// non-wall hosts get the flooring icon folder and flooring captions, while wall hosts get
        /// vertical-siding and log preview keys. The block after the branches runs in both cases
        /// and overrides some of their visibility choices. GetVerticalSidingInfo and GetBattenInfo
        /// start from this result.
        /// </summary>
        public static TreeNodesInfoVM GetSidingInfo(FrameHostType ft)
        {
            TreeNodesInfoVM o = GetLogInfo(ft);
            // Set before the visibility helpers below are called with o.Ct.
            o.Ct = Config.ConfigurationType.Siding;
            o.CommonSettings.PreviewResourceImage = "SidingWallFrame";
            o.Nogging.DisplayName = FramingLocalizationUtils.GetString("enumFrameLayerTypeSiding", "Horizontal Siding");
            o.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalSiding", "");
            // Flooring branch. The nodes from CommonSettings to Brace get icons from
            // Floor_Flooring, except VerticalNogging, which gets FLFlooring.png. Both nogging
            // nodes reuse the flooring common-settings image. The additional-element and cut icons
            // come from FloorFrame.
            if (ft != FrameHostType.WallFrame)
            {
                o.CommonSettings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Common_Settings.png";
                o.CommonSettings.PreviewResourceImage = "FlooringWallFrame";
                o.WallFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Wall_Framing.png";
                o.WindowFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Window_Framing.png";
                o.WindowFraming.PreviewResourceImage = "LogOpeningFrame";
                o.DoorFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Door_Framing.png";
                o.DoorFraming.PreviewResourceImage = "LogOpeningFrame";
                o.OpeningFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Opening_Framing.png";
                o.OpeningFraming.PreviewResourceImage = "LogOpeningFrame";
                o.LConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\L_Connections.png";
                o.TConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\T_Connections.png";
                o.FConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Free_End_Connection.png";
                o.VConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\V_Connections.png";
                o.Ridge.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Ridge.png";

                o.Nogging.PreviewResourceImage = "LogOpeningFrame";
                o.Nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Common_Settings.png";
                o.Nogging2.PreviewResourceImage = "LogOpeningFrame";
                o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Common_Settings.png";
                o.VerticalNogging.PreviewResourceImage = "LogOpeningFrame";
                o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\FLFlooring.png";
                // Nogging2 gets a fixed English caption, while the longitudinal and transverse
                // captions below come from localization.
                o.Nogging2.DisplayName = "Flooring";
                o.Brace.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Flooring\Bracing.png";
                o.CommonSettings.PreviewResourceImage = "FlooringWallFrame";
                // Flooring hides the door and the L, T and V connection nodes. It shows wall
                // framing, window, free end and both nogging kinds, with horizontal nogging and
                // ridge following the concrete-tool rule. The Brace value set here is replaced by
                // IsBraceVisible in the shared block after the branches.
                o.WallFraming.IsVisible = true;
                o.WindowFraming.IsVisible = true;
                o.DoorFraming.IsVisible = false;
                o.LConnection.IsVisible = false;
                o.FConnection.IsVisible = true;
                o.Ridge.IsVisible = IsRidgeVisible(o.Ct);
                o.VConnection.IsVisible = false;
                o.TConnection.IsVisible = false;
                o.Nogging2.IsVisible = true;
                o.Brace.IsVisible = false;
                o.VerticalNogging.IsVisible = true;
                o.Nogging.IsVisible = IsHorizontalNoggingVisible(o.Ct);
                o.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionLongitudinalFlooring", "");
                o.Nogging.DisplayName = FramingLocalizationUtils.GetString("glocalCaptionTransverseFlooring", "");
                o.VerAdditionalElements.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddVer.png";
                o.HorAdditionalElements.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\AddHor.png";
                o.CutOpenings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\CutOpenings.png";

            }
            else
            {
                // Wall branch: vertical siding icons and previews, NoggingNotAlternating for
                // Nogging2, log preview keys for the door and connections, and the L, F and T
                // nodes shown. VerticalNogging.ResourceImage is written twice, and the
                // VerticalNoging.png path is what remains.
                o.VerticalNogging.PreviewResourceImage = "VerticalSidingOpeningFrame";
                o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\Noging.png";
                o.Nogging2.PreviewResourceImage = "NoggingNotAlternating";
                o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
                o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\VerticalSiding\VerticalNoging.png";
                o.DoorFraming.PreviewResourceImage = "LogWallFraming_Bottom_Plate_Cut";
                o.LConnection.PreviewResourceImage = "LogOpeningFrame";
                o.TConnection.PreviewResourceImage = "LogOpeningFrame";
                o.FConnection.PreviewResourceImage = "LogOpeningFrame";
                o.VConnection.PreviewResourceImage = "LogOpeningFrame";
                o.LConnection.IsVisible = true;
                o.FConnection.IsVisible = true;
                o.Ridge.IsVisible = IsRidgeVisible(o.Ct);
                o.TConnection.IsVisible = true;
            }

            // Shared block for both branches. It runs last, so it sets the final values of
            // CutOpenings, Ridge, both additional-element nodes, Brace and the three hole and
            // detail nodes. Example: the floor branch set Brace to false, but here it becomes true
            // whenever IsConcreteVisible() is true.
            o.CutOpenings.IsVisible = true;
            o.Ridge.IsVisible = IsRidgeVisible(o.Ct);
            o.HorAdditionalElements.IsVisible = true;
            o.VerAdditionalElements.IsVisible = true;
            o.Brace.IsVisible = IsBraceVisible(o.Ct);
            o.DetailsOnStud.IsVisible = false;
            o.VertHolesElements.IsVisible = false;
            o.DetailsOnHorElements.IsVisible = false;


            return o;
        }

        /// <summary>
        /// Ridge visibility follows the concrete-tool rule from IsConcreteVisible().
        /// </summary>
        static bool IsRidgeVisible(Config.ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        /// <summary>
        /// Brace visibility follows the concrete-tool rule from IsConcreteVisible().
        /// </summary>
        static bool IsBraceVisible(Config.ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        /// <summary>
        /// Horizontal nogging visibility follows the concrete-tool rule from IsConcreteVisible().
        /// </summary>
        static bool IsHorizontalNoggingVisible(Config.ConfigurationType ct)
        {
            return IsConcreteVisible();
        }

        /// <summary>
        /// True unless the concrete tool is active, and OPEN_ALL_TREE forces true. Example:
        /// concrete tool on and OPEN_ALL_TREE off gives false, so the ridge, brace and horizontal
        /// nogging nodes are hidden. With OPEN_ALL_TREE on they show.
        /// </summary>
        public static bool IsConcreteVisible()
        {
            return !GLOBAL_STATE.IsConcreteTool() || GLOBAL_SETTINGS.OPEN_ALL_TREE;
        }

        /// <summary>
        /// Batten layout built on GetSidingInfo, so one of the siding branches has already run. It
        /// sets Ct to Batting, points the opening, nogging and connection previews at
        /// BattenOpeningFrame, then takes its own floor or wall branch. The vertical caption is set
        /// last, after both branches.
        /// </summary>
        public static TreeNodesInfoVM GetBattenInfo(FrameHostType ft)
        {
            TreeNodesInfoVM o = GetSidingInfo(ft);
            // Batting maps to the Batten prefix in GetPreviewImage.
            o.Ct = Config.ConfigurationType.Batting;
            o.CommonSettings.PreviewResourceImage = "SidingWallFrame";
            // Fixed English caption; both branches below replace it.
            o.Nogging.DisplayName = "Horizontal Siding";
            o.WindowFraming.PreviewResourceImage = "BattenOpeningFrame";
            o.DoorFraming.PreviewResourceImage = "BattenOpeningFrame";
            o.OpeningFraming.PreviewResourceImage = "BattenOpeningFrame";
            o.Nogging.PreviewResourceImage = "BattenOpeningFrame";
            o.Nogging2.PreviewResourceImage = "BattenOpeningFrame";
            o.VerticalNogging.PreviewResourceImage = "BattenOpeningFrame";
            o.LConnection.PreviewResourceImage = "BattenOpeningFrame";
            o.TConnection.PreviewResourceImage = "BattenOpeningFrame";
            o.FConnection.PreviewResourceImage = "BattenOpeningFrame";
            o.VConnection.PreviewResourceImage = "BattenOpeningFrame";

            // Floor batten: icons from Floor_Batten, with VerticalNogging using the FloorFrame
            // continuous image, and BattenFreeEnd previews for L, T and F. L, T and Nogging2 are
            // hidden, while wall framing, free end and vertical nogging are shown.
            if (ft != FrameHostType.WallFrame)
            {
                o.CommonSettings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Common_Settings.png";
                o.WallFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Wall_Framing.png";
                o.WindowFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Window_Framing.png";
                o.DoorFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Door_Framing.png";
                o.OpeningFraming.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Opening_Framing.png";
                o.LConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\L_Connections.png";
                o.TConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\T_Connections.png";
                o.FConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Free_End_Connection.png";
                o.VConnection.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\V_Connections.png";
                o.Ridge.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Ridge.png";
                o.Nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Noging.png";
                o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Noging.png";
                o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\FloorFrame\ContinuousNoging.png";
                o.Brace.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Floor_Batten\Bracing.png";
                o.CommonSettings.PreviewResourceImage = "BattenWallFrame";
                o.Nogging.DisplayName = "Batten";
                o.LConnection.PreviewResourceImage = "BattenFreeEnd";
                o.TConnection.PreviewResourceImage = "BattenFreeEnd";
                o.FConnection.PreviewResourceImage = "BattenFreeEnd";

                o.WallFraming.IsVisible = true;
                o.LConnection.IsVisible = false;
                o.FConnection.IsVisible = true;
                o.Ridge.IsVisible = IsRidgeVisible(o.Ct);
                o.TConnection.IsVisible = false;
                o.Nogging2.IsVisible = false;
                o.VerticalNogging.IsVisible = true;
            }
            else
            {
                // Wall batten is shown as horizontal nailers: localized nailer captions for both
                // nogging nodes and HorizontalNailer icons. Nogging.ResourceImage is written twice
                // and keeps the HorizontalNailer path.
                o.VerticalNogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Log\SecondaryNoging.png";
                o.Nogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer", "");
                o.Nogging2.DisplayName = FramingLocalizationUtils.GetString("globalCaptionHorizontalNailer2", "");

                o.Nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
                o.Nogging.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\HorizontalNailer\Noging.png";
                o.CommonSettings.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\HorizontalNailer\Noging.png";
                o.Nogging2.ResourceImage = @"pack://application:,,,/DallaZo.Revit.FramingExtensions4D;component\Forms\Resources\Images\Tree\Noging.png";
                o.CommonSettings.PreviewResourceImage = "HorizontalNailerWallFrame";


                o.LConnection.IsVisible = true;
                o.FConnection.IsVisible = true;
                o.Ridge.IsVisible = IsRidgeVisible(o.Ct);
            }

            // Applies after both branches and overrides the vertical siding caption inherited from
            // GetSidingInfo.
            o.VerticalNogging.DisplayName = FramingLocalizationUtils.GetString("globalCaptionVerticalNoggingTree", "");




            return o;
        }

        /// <summary>
        /// Writes Ct, Ft and every node property of this instance into TreeInfo; a null target is
        /// ignored. The host-type constructor uses this to take over the floor layout. A node
        /// property added to the class must be added here too, or non-wall trees keep the wall
        /// default for it.
        /// </summary>
        public void SetTo(TreeNodesInfoVM TreeInfo)
        {
            if (TreeInfo != null)
            {
                TreeInfo.Ct = this.Ct;
                TreeInfo.Ft = this.Ft;
                TreeInfo.CommonSettings = this.CommonSettings;
                TreeInfo.WallFraming = this.WallFraming;
                TreeInfo.WindowFraming = this.WindowFraming;
                TreeInfo.DoorFraming = this.DoorFraming;
                TreeInfo.OpeningFraming = this.OpeningFraming;
                TreeInfo.LConnection = this.LConnection;
                TreeInfo.TConnection = this.TConnection;
                TreeInfo.FConnection = this.FConnection;
                TreeInfo.VConnection = this.VConnection;
                TreeInfo.Ridge = this.Ridge;
                TreeInfo.Nogging = this.Nogging;
                TreeInfo.Nogging2 = this.Nogging2;
                TreeInfo.VerticalNogging = this.VerticalNogging;
                TreeInfo.Brace = this.Brace;
                TreeInfo.CutOpenings = this.CutOpenings;
                TreeInfo.HorAdditionalElements = this.HorAdditionalElements;
                TreeInfo.VerAdditionalElements = this.VerAdditionalElements;
                TreeInfo.VertHolesElements = this.VertHolesElements;
                TreeInfo.DetailsOnHorElements = this.DetailsOnHorElements;
                TreeInfo.DetailsOnStud = this.DetailsOnStud;
            }
        }

        /// <summary>
        /// Pushes caption, icon and visibility from each node onto the first tab whose TAG matches.
        /// Each lookup has its own try block, so one failing tab does not stop the rest. A tag with
        /// no tab yields null, which the private SetTo skips. Tags must match exactly; for example,
        /// VerHoleElements feeds from the VertHolesElements property.
        /// </summary>
        internal void SetTo(ObservableCollectionEx<NameIRuleParameterProviderExtended> TreeTabs)
        {
            try
            {
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CommonSettings"), CommonSettings);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WallFraming"), WallFraming);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "WindowFraming"), WindowFraming);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DoorFraming"), DoorFraming);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "OpeningFraming"), OpeningFraming);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "LConnection"), LConnection);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "TConnection"), TConnection);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "FConnection"), FConnection);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VConnection"), VConnection);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Ridge"), Ridge);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging"), Nogging);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Nogging2"), Nogging2);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerticalNogging"), VerticalNogging);
                }
                catch { }
                try
                {
                    // The Bridging and Bridging2 tags feed from Nogging and Nogging2, so trees
                    // using either naming get the same data. If both naming styles exist, both
                    // tabs are updated.
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging"), Nogging);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Bridging2"), Nogging2);
                }
                catch { }

                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "CutOpenings"), CutOpenings);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "Brace"), Brace);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "HorAdditionalElements"), HorAdditionalElements);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerAdditionalElements"), VerAdditionalElements);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "VerHoleElements"), VertHolesElements);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnHorElements"), DetailsOnHorElements);
                }
                catch { }
                try
                {
                    SetTo(TreeTabs.FirstOrDefault(x => x.TAG == "DetailsOnStud"), DetailsOnStud);
                }
                catch { }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Copies the caption and icon path onto the tab, and copies visibility unless
        /// OPEN_ALL_TREE is on, in which case the tab keeps its current visibility. Any exception
        /// is swallowed, and fields assigned before it stay assigned.
        /// </summary>
        private void SetTo(NameIRuleParameterProviderExtended realNode, TreeNodeInfoVM nodeInfo)
        {
            try
            {
                if (realNode != null)
                {
                    realNode.Name = nodeInfo.DisplayName;
                    realNode.ImageResourceName = nodeInfo.ResourceImage;
                    if (!(GLOBAL_SETTINGS.OPEN_ALL_TREE))
                        realNode.IsVisible = nodeInfo.IsVisible;
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// Returns the preview resource key for a tag and stud type. A prefix is chosen from Ct
        /// first; then the tag selects the window keys, the door keys or the stud-type keys.
        /// Example: Ct Batting, tag DoorFraming and KingStud give BattenDoorFraming_King_Studs. Ct
        /// Wood on a wall host gives an empty prefix, so the same call gives
        /// DoorFraming_King_Studs.
        /// </summary>
        public string GetPreviewImage(string tag, StudType studType)
        {
            string preview = "";
            // Siding and WoodLog share the Log prefix, VerticalSiding and Batting have their own,
            // and any other configuration leaves the prefix empty.
            switch (this.Ct)
            {
                case (Config.ConfigurationType.VerticalSiding):
                    preview = "VerticalSiding";
                    break;
                case (Config.ConfigurationType.Siding):
                case (Config.ConfigurationType.WoodLog):
                    preview = "Log";
                    break;
                case (Config.ConfigurationType.Batting):
                    preview = "Batten";
                    break;
                // Wood gets the Floor prefix only for non-wall hosts. This matches the Floor
                // prefix GetFloorInfo puts on the node preview keys.
                case (Config.ConfigurationType.Wood):
                    {
                        if (this.Ft != FrameHostType.WallFrame)
                        {
                            preview = "Floor";
                        }
                        break;
                    }

                default:
                    break;
            }

            try
            {

                // The returns inside this switch leave the method directly; only an unmatched tag
                // falls through to the stud-type switch.
                switch (tag)
                {
                    // OpeningFraming and WindowFraming share the window keys. Stud types without a
                    // case return the window node's own preview key, to which no prefix is added
                    // here.
                    case "OpeningFraming":
                    case "WindowFraming":
                        {
                            switch (studType)
                            {
                                case StudType.HeaderStud:
                                case StudType.TopSupportHeaderStud:
                                    {
                                        return preview + "WindowFraming_Header";
                                    }
                                case StudType.KingStud:
                                    {
                                        return preview + "WindowFraming_King_Studs";
                                    }
                                case StudType.SillStud:
                                    {
                                        return preview + "WindowFraming_Sill";
                                    }
                                case StudType.TrimmerStud:
                                    {
                                        return preview + "WindowFraming_Trimmer_Studs";
                                    }
                                case StudType.TopTrimmerStud:
                                    {
                                        return preview + "WindowFraming_Top_Trimmer_Studs";
                                    }
                                case StudType.BottomCripleStud:
                                    {
                                        return preview + "WindowFraming_Bottom_Cripple_Studs";
                                    }
                                case StudType.TopCrippleStud:
                                    {
                                        return preview + "WindowFraming_Top_Cripple_Studs";
                                    }
                                case StudType.BottomTrimmerStud:
                                    {
                                        return preview + "WindowFraming_Bottom_Trimmer_Studs";
                                    }
                                default:
                                    return this.WindowFraming.PreviewResourceImage;
                            }
                        }
                    case "DoorFraming":
                        {
                            switch (studType)
                            {
                                case StudType.HeaderStud:
                                case StudType.TopSupportHeaderStud:
                                    {
                                        return preview + "DoorFraming_Header";
                                    }
                                case StudType.KingStud:
                                    {
                                        return preview + "DoorFraming_King_Studs";
                                    }
                                // A door sill reuses the window sill key; for example, the Floor
                                // prefix gives FloorWindowFraming_Sill. Door framing has no case
                                // for bottom cripple or bottom trimmer studs, so those fall to the
                                // default and return the door node's preview key.
                                case StudType.SillStud:
                                    {
                                        return preview + "WindowFraming_Sill";
                                    }
                                case StudType.TrimmerStud:
                                    {
                                        return preview + "DoorFraming_Trimmer_Studs";
                                    }
                                case StudType.TopTrimmerStud:
                                    {
                                        return preview + "DoorFraming_Top_Trimmer_Studs";
                                    }                           
                                case StudType.TopCrippleStud:
                                    {
                                        return preview + "DoorFraming_Top_Cripple_Studs";
                                    }
                                default:
                                    return this.DoorFraming.PreviewResourceImage;

                            }
                        }
                    default:
                        break;
                }
                // Reached for every other tag. The stud type picks a wall-framing key, and for
                // bottom plates the tag picks the cut variant; the double underscore in the
                // not-cut tag and key must match exactly. NoggingStud appends the tag itself, so
                // the Log prefix with tag Nogging gives LogNogging. Unknown stud types fall back
                // to the prefix plus OpeningFrame.
                switch (studType)
                {
                    case StudType.TopStud:
                        return preview + "WallFraming_Top_Plate";
                    case StudType.BottomStud:
                        {
                            switch (tag)
                            {
                                case "Bottom_Plate_Cut":
                                    {
                                        return preview + "WallFraming_Bottom_Plate_Cut";
                                    }
                                case "Bottom_Plate__Not_Cut":
                                    {
                                        return preview + "WallFraming_Bottom_Plate__Not_Cut";
                                    }
                                default:
                                    return preview + "WallFraming_Bottom_Plate";
                            }
                        }
                    case StudType.NoggingStud:
                        return preview + tag;
                    case StudType.VerticalStud:
                        return preview + "WallFraming_Vertical_Stud";
                    default:
                        return preview + "OpeningFrame";
                }
            }
            catch
            {

            }
            // Only reached when the switches above throw, since every path inside them returns.
            return this.OpeningFraming.PreviewResourceImage;
        }

        /// <summary>
        /// Recomputes the display name of each rule parameter in the tabs from Ct, its TAG, group
        /// name, stud type and mt. Each name is assigned fresh before a suffix is added, so calling
        /// this again does not stack suffixes. Failures are swallowed per tab and per opening
        /// provider, and processing moves on to the next one.
        /// </summary>
        public void SetTabNames(ObservableCollectionEx<NameIRuleParameterProviderExtended> treeTabs, StructuralMaterialType mt)
        {
            try
            {
                if (treeTabs != null)
                {
                    foreach (var tab in treeTabs)
                    {
                        try
                        {
                            if (tab?.RuleParamProvider != null)
                            {
                                // Tabs for the detail, hole and additional-element nodes keep
                                // their parameter names, as do parameters tagged CustomDisplayName
                                // below.
                                if ((tab.TAG == "DetailsOnHorElements") || (tab.TAG == "VerHoleElements") || (tab.TAG == "DetailsOnStud") || (tab.TAG == "AdditionalDetails") || (tab.TAG == "HorAdditionalElements")) continue;

                                foreach (var param in tab.RuleParamProvider)
                                {
                                    if (param.TAG == "CustomDisplayName") continue;

                                    // These three tags keep their names. A matching opening
                                    // provider still has its nested providers renamed below,
                                    // because that step sits outside this check.
                                    if ((param.TAG != "CustomHeaderSill") && (param.TAG != "JoinedOpeningBottomTrimmer") && (param.TAG != "JoinedTrimmerCustomType"))
                                    {
                                        param.DisplayName = GetTabName(this.Ct, param.TAG, param.GroupName, param.StudsType,mt);
                                        // Nogging entries get a roman numeral from their Index
                                        // appended, and nogging blocks get their index string, so
                                        // several entries of one stud type carry different names.
                                        if (param is NoggingInfoVM)
                                        {
                                            param.DisplayName += NoggingInfoVM.GetRomanNumberFromIndex((param as NoggingInfoVM).Index);
                                        }
                                        if (param is NoggingBlockVm)
                                        {
                                            param.DisplayName += (param as NoggingBlockVm).GetIndexString();
                                        }

                                    }
                                    // Opening providers hold nested providers inside their rule
                                    // parameter values. Each value that is a provider collection
                                    // has its entries renamed by the same rule, except
                                    // CustomHeaderSill and CustomDisplayName. The loop casts each
                                    // element to RuleParameterExtended, so an element of another
                                    // type throws and the catch ends the nested renaming for this
                                    // provider.
                                    if (param is DoubleTabOpeningRuleParameterProviderBase openingProvider)
                                    {
                                        try
                                        {
                                            foreach (RuleParameterExtended rp in openingProvider.RuleParameters)
                                            {
                                                if (rp.ValueObject is ObservableCollectionEx<IRuleParameterExtendedProvider> nestedProviders)
                                                {
                                                    foreach (IRuleParameterExtendedProvider nestedProvider in nestedProviders)
                                                    {
                                                        if ((nestedProvider != null) && (nestedProvider.TAG != "CustomHeaderSill") && (nestedProvider.TAG != "CustomDisplayName"))
                                                        {
                                                            nestedProvider.DisplayName = GetTabName(this.Ct, nestedProvider.TAG, nestedProvider.GroupName, nestedProvider.StudsType,mt);
                                                            if (nestedProvider is NoggingInfoVM)
                                                            {
                                                                nestedProvider.DisplayName += NoggingInfoVM.GetRomanNumberFromIndex((nestedProvider as NoggingInfoVM).Index);
                                                            }
                                                            if (nestedProvider is NoggingBlockVm)
                                                            {
                                                                nestedProvider.DisplayName += (nestedProvider as NoggingBlockVm).GetIndexString();
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                        catch { }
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
            catch
            {
            }
        }

        /// <summary>
        /// Asks StudTypeUtilities for the stud type's name under this configuration, material and
        /// tag. StudType.INVALID, a blank result or an exception returns defaultValue instead,
        /// which SetTabNames passes as the parameter's group name. Example: st = INVALID returns
        /// the group name unchanged.
        /// </summary>
        private string GetTabName(Config.ConfigurationType ct, string tabTag, string defaultValue, StudType st, StructuralMaterialType mt)
        {
            try
            {
                if (st != StudType.INVALID)
                {
                    var studTypeName = StudTypeUtilities.GetEnumName(st, ct, mt, tabTag);
                    if (!string.IsNullOrWhiteSpace(studTypeName))
                    {
                        return studTypeName;
                    }
                }
            }
            catch
            {
            }
            return defaultValue;
        }
    }
}
