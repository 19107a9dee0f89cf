/*
 * Reads and writes the hip and valley configurations of one frame layer type as XML files in a
 * folder of their own. GetRepository makes the repository, GetPath derives its folder, GetAll
 * reads every XML file there in file-name order, and Save writes one file per configuration name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using DallaZo.Revit.FramingExtensions4D.Classes.Utils;
using DallaZo.Revit.FramingExtensions4D.Frame.Layers;
using DallaZo.Utilities.SerializationUtils;

namespace DallaZo.Revit.FramingExtensions4D.Classes.Roof.ConfigsSelection
{
    /// <summary>
    /// The hip and valley configurations of a frame layer, one XML file each in the framing
    /// configurations folder.
    /// </summary>
    public class HipValleyConfigRepository
    {
        private HipValleyConfigRepository(FrameLayerType layerType)
        {
            LayerType = layerType;
        }

        public FrameLayerType LayerType { get; }

        public static HipValleyConfigRepository GetRepository(Document doc, FrameLayerType layerType)
        {
            return new HipValleyConfigRepository(layerType);
        }

        public string GetPath()
        {
            // The folder is HipValley, then the layer type's name, under the framing
            // configurations folder.
            return Path.Combine(ConfigurationRepositoryPathUtils.GetPathToFramingConfigurations(), "HipValley", LayerType.ToString());
        }

        public List<RafterInsertionConfig> GetAll()
        {
            string path = GetPath();
            if (!Directory.Exists(path))
            {
                // A missing folder means nothing has been saved yet, so the result is an empty
                // list.
                return new List<RafterInsertionConfig>();
            }
            // Sorting by path keeps the order the same across calls. Results that are null or not
            // a RafterInsertionConfig are dropped.
            return Directory.GetFiles(path, "*.xml").OrderBy(f => f)
                .Select(f => Serializer.DeserializeXml(typeof(RafterInsertionConfig), f, true, true) as RafterInsertionConfig)
                .Where(c => c != null).ToList();
        }

        /// <summary>
        /// Keeps the configuration under its name, replacing one of the same name.
        /// </summary>
        public void Save(RafterInsertionConfig config)
        {
            // The folder is created before the first write, since Save may run before any folder
            // exists.
            Directory.CreateDirectory(GetPath());
            Serializer.SerializeXml(config, Path.Combine(GetPath(), config.Name + ".xml"));
        }
    }
}
