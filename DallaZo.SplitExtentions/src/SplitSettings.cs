namespace DallaZo.SplitExtentions
{
    /// <summary>
    /// The settings of a special split layout, edited on the split settings tab of a part
    /// configuration.
    /// </summary>
    public class SplitSettings
    {
    }
}
