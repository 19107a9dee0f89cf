namespace DallaZo.Revit.FramingExtensions4D.Classes.DataClasses.DefaultConfig.Config
{
    /// <summary>
    /// Why a configuration form is shown: to make a new configuration or to edit one.
    /// </summary>
    public enum FormShowReason
    {
        New,
        Edit
    }
}
