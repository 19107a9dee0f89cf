namespace DallaZo.Revit.FramingExtensions4D.Classes.Mark
{
    /// <summary>
    /// A tab of the framing configuration tree that edits the rules of one kind of member.
    /// </summary>
    public interface IRuleParameterExtendedProvider
    {
        string TAG { get; set; }

        string GroupName { get; set; }

        string DisplayName { get; set; }

        bool IsVisible { get; set; }

        StudType StudsType { get; set; }
    }
}
