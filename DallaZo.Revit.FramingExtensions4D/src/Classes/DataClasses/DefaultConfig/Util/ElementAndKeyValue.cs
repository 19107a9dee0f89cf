    /*
     * Pairs a Revit Element with a KeyValue in one object whose public fields stay writable after
     * construction.
     */
    using Autodesk.Revit.DB;
    using DallaZo.ElementExtentions.StorageClasses;
    
    namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Util
    {
        public class ElementAndKeyValue
        {
            public Element Element;
            public KeyValue KeyValue;
    
            /// <summary>
            /// Stores both arguments as given; null arguments are kept unchanged.
            /// </summary>
            public ElementAndKeyValue(Element element, KeyValue keyValue)
            {
                this.Element = element;
                this.KeyValue = keyValue;
            }
        }
    }
