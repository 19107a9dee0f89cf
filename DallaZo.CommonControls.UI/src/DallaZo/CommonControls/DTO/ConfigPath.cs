using System;

namespace DallaZo.CommonControls.DTO
{
    /// <summary>
    /// One configuration folder of ConfigPaths. Uid tells the rows apart; a new entry gets its own.
    /// </summary>
    public class ConfigPath
    {
        public string PathText { get; set; }

        public bool IsSelected { get; set; }

        public PathType Type { get; set; }

        public Guid Uid { get; set; } = Guid.NewGuid();
    }
}
