/*
 * Holds the settings that shape a marking configuration screen, with no logic of its own.
 * MarkingConfigUISettings has boolean flags named for nodes and tabs. It also maps each
 * MarkingUiCategory to a MarkingTabUISettings, whose WPF Visibility values say which controls on
 * that category's tab are shown. Callers set and read the values directly.
 */
using System.Windows;
using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Classes.CNC.MarkingConfig
{
    /// <summary>
    /// Defaults switch off the frame naming node and the part filters, material, member type name
    /// and member type id name tabs. Every other node and the common settings tab start on.
    /// </summary>
    public class MarkingConfigUISettings
    {
        public bool AddFrameNamingNode { get; set; } = false;
        public bool AddDetailsNode { get; set; } = true;
        public bool AddFiltersNode { get; set; } = true;
        public bool AddPlatesMarkingNode { get; set; } = true;
        public bool AddStudsMarkingNode { get; set; } = true;
        public bool AddCltPanelsMarkingNode { get; set; } = true;
        public bool AddModuleMarkingNode { get; set; } = true;
        public bool AddCommonSettingsTab { get; set; } = true;
        public bool AddPartFiltersTab { get; set; } = false;
        public bool AddMaterialTab { get; set; } = false;
        public bool AddMemberTypeNameTab { get; set; } = false;
        public bool AddMemberTypeIdNameTab { get; set; } = false;
        /// <summary>
        /// Starts empty, so reading a category that was never added through the indexer throws
        /// KeyNotFoundException. Add an entry first or use TryGetValue. This is a public field
        /// rather than a property, so callers can replace it, even with null.
        /// </summary>
        public Dictionary<MarkingUiCategory, MarkingTabUISettings> TabsUiSettings = new Dictionary<MarkingUiCategory, MarkingTabUISettings>();
    }

    /// <summary>
    /// A new instance shows every control except the five at the end. The values are
    /// System.Windows.Visibility, so they can be bound straight to a control's Visibility.
    /// </summary>
    public class MarkingTabUISettings
    {
        public Visibility EnablePrintElementPositionMarkingVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionMarkingVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextSettingsVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextSizeVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextPositionVisible { get; set; } = Visibility.Visible;
        public Visibility PositionElementMarkingTextSettingsVisible { get; set; } = Visibility.Visible;
        public Visibility PositionElementMarkingTextSizeVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionGroupVisible { get; set; } = Visibility.Visible;
        public Visibility PrintElementPositionVisible { get; set; } = Visibility.Visible;
        public Visibility IncludeRotatedPrintElementPositionVisible { get; set; } = Visibility.Visible;
        public Visibility IncludeWithCutEndsPrintElementPositionVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextYesNoBtlVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextVerticalBtlVisible { get; set; } = Visibility.Visible;
        public Visibility MarkingTextHorizontalBtlVisible { get; set; } = Visibility.Visible;
        public Visibility ElementMarkingHeightOfTextVisible { get; set; } = Visibility.Visible;
        public Visibility PositionElementMarkingHeightOfTextVisible { get; set; } = Visibility.Visible;
        public Visibility ElementMarkingTextCrossMeasOffsetVisible { get; set; } = Visibility.Visible;
        /// <summary>
        /// From here on the defaults are Collapsed, not Hidden. These controls take no layout space
        /// until a caller sets them to Visible.
        /// </summary>
        public Visibility PrintDetailPositionLinesVisible { get; set; } = Visibility.Collapsed;
        public Visibility MoveOverlappingPositionMarksVisible { get; set; } = Visibility.Collapsed;
        public Visibility ProjectLeftElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Collapsed;
        public Visibility ProjectRightElementPositionSideLayoutMarkingVisible { get; set; } = Visibility.Collapsed;
        public Visibility ElementAnnotationTabVisible { get; set; } = Visibility.Collapsed;
    }
}
