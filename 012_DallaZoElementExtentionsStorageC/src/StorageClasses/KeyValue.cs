namespace DallaZo.ElementExtentions.StorageClasses
{
    /// <summary>
    /// A setting stored on an element: its key and its value as text.
    /// </summary>
    public class KeyValue
    {
        public KeyValue()
        {
        }

        public KeyValue(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; set; }
        public string Value { get; set; }
    }
}
