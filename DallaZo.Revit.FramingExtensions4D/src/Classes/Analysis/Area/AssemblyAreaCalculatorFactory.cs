using System;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Classes.Assembly.Services.Parameters.AssemblyDimensions;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Analysis.Area
{
    /// <summary>
    /// Works out the area of an assembly.
    /// </summary>
    public interface IAssemblyAreaCalculator
    {
        double Calculate(AssemblyInstance assembly);
    }

    public static class AssemblyAreaCalculatorFactory
    {
        /// <summary>
        /// Shows the settings of the calculation under the title; confirmed, every member counts
        /// and no calculator is given, so the area is the face of the members' box.
        /// </summary>
        public static IAssemblyAreaCalculator CreateWitUiPrompt(string title, Document doc,
            out Predicate<Element> validToDimensionPredicate, out bool success)
        {
            validToDimensionPredicate = x => true;
            success = ShowSettings(title);
            return null;
        }

        private static bool ShowSettings(string title)
        {
            var settings = new CalculateAssemblyDimensionsSettings();
            settings.LabelSelectValue.Text = FramingLocalizationUtils.GetString("messageCalculateAssemblyDimensions",
                "The dimensions of the assemblies are written to their parameters.");
            var ok = new Button { Content = "OK", IsDefault = true };
            var panel = new StackPanel();
            panel.Children.Add(settings);
            panel.Children.Add(ok);
            var window = new Window { Title = title, Content = panel, SizeToContent = SizeToContent.WidthAndHeight };
            ok.Click += (s, e) => window.DialogResult = true;
            return window.ShowDialog() == true;
        }
    }
}
