namespace DallaZo.Revit.FramingDimensioning.BusinessLogic.Model.Rule
{
    /// <summary>
    /// A rule of how the elements of a category are tagged in views.
    /// </summary>
    public interface IRuleTaggingMeasure
    {
    }
}
