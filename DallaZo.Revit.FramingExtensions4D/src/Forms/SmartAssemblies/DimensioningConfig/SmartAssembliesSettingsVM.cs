using DallaZo.Revit.FramingExtensions3D;

namespace DallaZo.Revit.FramingExtensions4D.Forms.SmartAssemblies.DimensioningConfig
{
    /// <summary>
    /// The dimensioning settings of the smart assemblies: on which sides the steel and concrete
    /// details are shown, how hosted steel, hosted concrete, rebars and the main element are
    /// dimensioned, and how openings and cuts are joined. The tabs of the settings tree take their
    /// pictures from it.
    /// </summary>
    public class SmartAssembliesSettingsVM
    {
        private VisibilityVM _visibilitySteelDetails;
        private VisibilityVM _visibilityConcreteDetails;

        public SmartAssembliesSettingsVM()
        {
            VisibilitySteelDetails = new VisibilityVM();
            VisibilityConcreteDetails = new VisibilityVM();
        }

        #region Visibility

        /// <summary>
        /// The sides on which the steel details are shown; showing the side or the back keeps the
        /// front shown.
        /// </summary>
        public VisibilityVM VisibilitySteelDetails
        {
            get { return _visibilitySteelDetails; }
            set { _visibilitySteelDetails = KeepFrontRule(value); }
        }

        /// <summary>
        /// The sides on which the concrete details are shown, under the same rule as the steel ones.
        /// </summary>
        public VisibilityVM VisibilityConcreteDetails
        {
            get { return _visibilityConcreteDetails; }
            set { _visibilityConcreteDetails = KeepFrontRule(value); }
        }

        #endregion

        #region Dimensioning rules

        public bool HostedOnlyTotalDimensionSteel { get; set; }

        public bool HostedLinesInGeometryArePrioritySteel { get; set; }

        public bool HostedOnlyTotalDimensionConrete { get; set; }

        public SplitOnEqualitySettings HostedSteelSplitOnEquality { get; set; } = new SplitOnEqualitySettings();

        public SplitOnEqualitySettings HostedConcreteSplitOnEquality { get; set; } = new SplitOnEqualitySettings();

        public SplitOnEqualitySettings MainElementSplitOnEquality { get; set; } = new SplitOnEqualitySettings();

        public SplitOnEqualitySettings RebarsSplitOnEquality { get; set; } = new SplitOnEqualitySettings();

        #endregion

        #region Openings and cuts

        public DimensionPositioningRules PositioningRule { get; set; }

        public bool JoinOpeningsInOneLine { get; set; }

        /// <summary>
        /// A cut bigger than this is dimensioned as an opening.
        /// </summary>
        public double CutIsOpeningIfBiggerThen { get; set; }

        public bool JoinStandartCuts { get; set; }

        public bool JoinStandartAndNonStandartCuts { get; set; }

        #endregion

        /// <summary>
        /// Lets the visibility settings apply their own rule whenever one of them changes.
        /// </summary>
        private static VisibilityVM KeepFrontRule(VisibilityVM visibility)
        {
            if (visibility != null)
            {
                visibility.PropertyChanged += visibility.SettingsChangeed;
            }
            return visibility;
        }
    }
}
