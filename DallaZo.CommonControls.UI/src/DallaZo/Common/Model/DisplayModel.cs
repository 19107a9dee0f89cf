namespace DallaZo.Common.Model
{
    /// <summary>
    /// An item known by its id and shown by its name.
    /// </summary>
    public class DisplayModel
    {
        public DisplayModel()
        {
        }

        public DisplayModel(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; set; }

        public string Name { get; set; }
    }
}
