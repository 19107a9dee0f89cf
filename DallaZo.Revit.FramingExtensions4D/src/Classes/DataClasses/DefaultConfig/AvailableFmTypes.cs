using System.Collections.Generic;

namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig
{
    /// <summary>
    /// The FM types offered for the rows of FmTypeAndLevels.
    /// </summary>
    public class AvailableFmTypes
    {
        public List<double> Types { get; set; } = new List<double>();
    }
}
