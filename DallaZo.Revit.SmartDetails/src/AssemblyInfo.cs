using DallaZo.Revit.SmartDetails.Common.Models;
using Sp.Agent;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AgentAssembly(SpProduct.Vendor, SpProduct.Name, SpProduct.Version)]

#region List of components that can be updated by our AutoUpdate class

[assembly: AutoupdateComponent("DallaZo.Revit.ServiceRepository")]
[assembly: AutoupdateComponent("DallaZo.Elements.ElementExtentions")]
[assembly: AutoupdateComponent("DallaZo.Revit.ElementExtentions")]
[assembly: AutoupdateComponent("DallaZo.Revit.MenuBuilder")]
[assembly: AutoupdateComponent("DallaZo.Geometry")]
[assembly: AutoupdateComponent("DallaZo.Utilities")]
[assembly: AutoupdateComponent("DallaZo.Revit.PluginFramework")]
[assembly: AutoupdateComponent("DallaZo.Revit.InsertExtensions")]
[assembly: AutoupdateComponent("DallaZo.Revit.FramingExtensions4D")]

#endregion
