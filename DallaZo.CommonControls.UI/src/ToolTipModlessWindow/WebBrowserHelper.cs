using System;
using System.Windows;
using System.Windows.Controls;
namespace DallaZo.CommonControls.UI.ToolTipModlessWindow
{
    /// <summary>
    /// Attached Body property lets XAML bind an HTML string to a WebBrowser; each change reloads
    /// the browser with that markup.
    /// </summary>
    public class WebBrowserHelper
    {
        public static readonly DependencyProperty BodyProperty =
            DependencyProperty.RegisterAttached("Body", typeof(string), typeof(WebBrowserHelper),
            new PropertyMetadata(OnBodyChanged));

        public static string GetBody(DependencyObject dependencyObject) =>
            (string)dependencyObject.GetValue(BodyProperty);

        public static void SetBody(DependencyObject dependencyObject, string body) =>
            dependencyObject.SetValue(BodyProperty, body);

        /// <summary>
        /// Cast means Body may only be attached to a WebBrowser. A cleared Body (null or empty,
        /// which NavigateToString refuses) shows a blank page.
        /// </summary>
        private static void OnBodyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (string.IsNullOrEmpty((string)e.NewValue))
                ((WebBrowser)d).Navigate((Uri)null);
            else
                ((WebBrowser)d).NavigateToString((string)e.NewValue);
        }
    }
}
