using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Xunit;

// The tools keep their settings in the AppDomain and the user's application-data folder, which
// all tests share: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DallaZo.Tests
{
    /// <summary>
    /// Points the user's application-data folder at a new temporary folder for one test and
    /// clears the AppDomain settings the tools read.
    /// </summary>
    public sealed class TempAppData : IDisposable
    {
        private static readonly string[] Keys =
        {
            "ApplicationData_ProductC47", "ApplicationData_SubProductC47", "ApplicationData_SubProductC47CLT",
            "ApplicationData_SubProductC47StaticFolder", "ApplicationData_SubProductC47_HACK",
            "PelreLiaRevitBidExtentionsC47.HelpURL", "PelreLiaRevitBidExtentionsC47.ComponentName",
            "PelreLiaRevitBidExtentionsC47.SpecialFolderForUserSpecificFiles",
            "PelreLiaRevitBidExtentionsC47.SpecialFolderForUserSpecificFiles.Window",
        };

        private readonly string _oldConfigHome = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

        public TempAppData()
        {
            Folder = Path.Combine(Path.GetTempPath(), "dallazo-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            foreach (string key in Keys)
            {
                AppDomain.CurrentDomain.SetData(key, null);
            }
        }

        public string Folder { get; }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _oldConfigHome);
            foreach (string key in Keys)
            {
                AppDomain.CurrentDomain.SetData(key, null);
            }
            try
            {
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// What the tools read from Revit beside the model: the session, types, shared parameters.
    /// </summary>
    internal static class RevitModel
    {
        /// <summary>
        /// A session with the document open and the elements selected.
        /// </summary>
        public static UIApplication Open(Document doc, params Element[] selected)
        {
            var uiDoc = new UIDocument(doc);
            uiDoc.Selection.SetElementIds(selected.Select(e => e.Id).ToList());
            return new UIApplication(new Application()) { ActiveUIDocument = uiDoc };
        }

        /// <summary>
        /// A framing type b wide and h high.
        /// </summary>
        public static FamilySymbol Symbol(Document doc, double b, double h)
        {
            var symbol = new FamilySymbol(doc);
            symbol.AddParameter("b", b);
            symbol.AddParameter("h", h);
            return symbol;
        }

        /// <summary>
        /// Writes a shared-parameter file of text parameters, each entry a group's name and its
        /// parameters' names split by '|'. A parameter's GUID follows from its name, so the same
        /// name in two files is the same parameter.
        /// </summary>
        public static string SharedParameterFile(string path, params string[] groupsAndParameters)
        {
            var lines = new List<string> { "# This is a Revit shared parameter file.", "*META\tVERSION\tMINVERSION", "META\t2\t1", "*GROUP\tID\tNAME" };
            var parameters = new List<string> { "*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE" };
            using (var md5 = MD5.Create())
            {
                for (int g = 0; g < groupsAndParameters.Length; g++)
                {
                    string[] names = groupsAndParameters[g].Split('|');
                    lines.Add($"GROUP\t{g + 1}\t{names[0]}");
                    parameters.AddRange(names.Skip(1).Select(n => $"PARAM\t{new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes(n)))}\t{n}\tTEXT\t\t{g + 1}\t1\t\t1"));
                }
            }
            File.WriteAllLines(path, lines.Concat(parameters));
            return path;
        }

        /// <summary>
        /// The definition and binding of the document's parameter of that name; nulls when none.
        /// </summary>
        public static (InternalDefinition definition, ElementBinding binding) Bound(Document doc, string name)
        {
            DefinitionBindingMapIterator it = doc.ParameterBindings.ForwardIterator();
            while (it.MoveNext())
            {
                if (it.Key.Name == name)
                {
                    return ((InternalDefinition)it.Key, (ElementBinding)it.Current);
                }
            }
            return (null, null);
        }
    }
}
