namespace DallaZo.Revit.SmartDetails.Common
{
}
