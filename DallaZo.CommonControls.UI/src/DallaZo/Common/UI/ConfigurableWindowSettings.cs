using DallaZo.Utilities.AppDomainUtils;
using System.Windows;

namespace DallaZo.Common.UI
{
    /// <summary>
    /// A window's size and place and the state of two of its check boxes, kept between sessions in
    /// an XML file of the product's application-data folder.
    /// </summary>
    public class ConfigurableWindowSettings
    {
        public Size WindowSize { get; set; }
        public Point WindowLocation { get; set; }
        public bool IsExpanded { get; set; }
        public bool CheckedComboBox { get; set; }

        /// <summary>
        /// The settings the file holds; null when there is no file or it cannot be read.
        /// </summary>
        public static ConfigurableWindowSettings Get(string xmlFileName)
        {
            return ApplicationData.DeserializeXml(typeof(ConfigurableWindowSettings), xmlFileName, true) as ConfigurableWindowSettings;
        }

        public void Pesisit(string xmlFileName)
        {
            ApplicationData.SerializeXml(this, xmlFileName);
        }
    }
}
