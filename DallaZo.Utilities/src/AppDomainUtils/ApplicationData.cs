/*
 * Resolves paths under the user's application data folder, the local application data folder or a
 * caller-given folder, creating missing folders on the way and applying a FileExistsAction when
 * the target file already exists. Folder segment names come from ConfigAppDomain.GetValue, which
 * falls back to resource defaults when no app domain value is set. The XML serialization, read and
 * delete helpers first resolve their paths through GetFileName or GetFullPath. That resolving step
 * can create folders and, with Delete, remove an existing file. The last methods register, replace
 * or remove named Revit library paths through the controlled application.
 */
namespace DallaZo.Utilities.AppDomainUtils
{
    /// <summary>
    /// Contains helper methods for files in the product's application data folder.
    /// </summary>
    public class ApplicationData
    {
        /// <summary>
        /// Chooses what a path resolver does when a file already exists at the first path it
        /// builds. When no file is there, that path is returned unchanged. Not every resolver
        /// handles every value.
        /// </summary>
        public enum FileExistsAction
        {
            /// <summary>
            /// Return the existing file's path unchanged, leaving the file in place.
            /// </summary>
            None,
            /// <summary>
            /// Remove the existing file through InputOutputUtilities.DeleteFile and return the same
            /// path.
            /// </summary>
            Delete,
            /// <summary>
            /// Try File.Delete first. Only if that throws, return the first free numbered name,
            /// such as Family1.txt, and leave the original file where it is.
            /// </summary>
            DeleteOrAddIndex,
            /// <summary>
            /// Keep the existing file and return the first free numbered name, counting from 1.
            /// </summary>
            AddIndex
        } 

        /// <summary>
        /// Gets The file name in the product data folder.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="DeleteIfExist"></param>
        /// <returns></returns>
        public static string GetFileName(string FileName, bool DeleteIfExist)
        {
            // Maps the flag to Delete or None, so an existing file is either removed or left
            // alone, and its path is returned either way.
            return GetFileName(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
        }

        /// <summary>
        /// Gets The file path in the tools4revit product data folder.
        /// </summary>
        /// <param name="FileName">The file name.</param>
        /// <param name="DeleteIfExist">True to delete the file if it exists.</param>
        /// <returns>The DataPath och Filename ad full path</returns>
        /// <example>
        /// string strFileName = DallaZo.Utilities.AppDomainUtils.ApplicationData.GetFileNameInToolsFolder(@"Fire_Report_DallaZo\Family.txt", true);
        /// </example>
        public static string GetFileNameInToolsFolder(string FileName, bool DeleteIfExist)
        {
            // Uses the same mapping as GetFileName(string, bool), but the path lies directly in
            // the product folder, without the sub product segment.
            return GetFileNameInToolsFolder(FileName, DeleteIfExist ? FileExistsAction.Delete : FileExistsAction.None);
        }

        /// <summary>
        /// Builds AppData\product\tool without creating anything. Each segment is the app domain
        /// value when set, else the resource default. A set ApplicationData_SubProductC47_HACK
        /// value replaces the tool segment. Unlike GetFileName, the static folder key for CLT or
        /// Smart Documentation installs is not read here.
        /// </summary>
        public static string GetApplicationDataAndToolFolder()
        {
            string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string defaultProductName = Properties.Resources.ApplicationData_ProductC47;
            string subProductName = Properties.Resources.ApplicationData_SubProductC47;
            // GetValue returns the app domain value as text when the key is set, else the resource
            // default. An install can therefore redirect the folders without changing resources.
            string componentProgramDataFolder = ConfigAppDomain.GetValue("ApplicationData_ProductC47", defaultProductName);
            string componentToolName = ConfigAppDomain.GetValue("ApplicationData_SubProductC47", subProductName);
            // The current tool name is passed as the default, so this key wins only when it is set
            // in the app domain.
            componentToolName = ConfigAppDomain.GetValue("ApplicationData_SubProductC47_HACK", componentToolName);

            string relativeFolder = System.IO.Path.Combine(componentProgramDataFolder, componentToolName);
            return System.IO.Path.Combine(appDataFolder, relativeFolder); ;
        }
        /// <summary>
        /// Appends folderName to the product and tool folder and, by default, creates it when
        /// missing. Pass false to get the path without touching the disk.
        /// </summary>
        public static string GetFolderInApplicationDataAndToolFolder(string folderName, bool createIfNotExist = true)
        {
            var foldernameRoot = GetApplicationDataAndToolFolder();
            var foldenameFull = System.IO.Path.Combine(foldernameRoot, folderName);
            // Existence is checked before creating, so an existing folder is returned untouched.
            if (createIfNotExist && !InputOutputUtilities.DirectoryExists(foldenameFull))
            {
                InputOutputUtilities.CreateDirectory(foldenameFull);
            }
            return foldenameFull;
        }

        /// <summary>
        /// Builds AppData\product\toolName: the product segment is the configured or default one,
        /// and toolName takes the place of the configured sub product. Unlike the overload above,
        /// creation is off by default.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string toolName, bool createIfNotExist = false)
        {
            string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string defaultProductName = Properties.Resources.ApplicationData_ProductC47;
            string componentProgramDataFolder = ConfigAppDomain.GetValue("ApplicationData_ProductC47", defaultProductName);


            string relativeFolder = System.IO.Path.Combine(componentProgramDataFolder, toolName);
            string localFolderName = System.IO.Path.Combine(appDataFolder, relativeFolder);
            if (createIfNotExist && !InputOutputUtilities.DirectoryExists(localFolderName))
            {
                InputOutputUtilities.CreateDirectory(localFolderName);
            }
            return localFolderName;
        }

        /// <summary>
        /// Combines the three parts directly; no app domain value or resource is read, and nothing
        /// is created.
        /// </summary>
        public static string GetApplicationDataAndToolFolder(string t4rName, string toolWithVersionName)
        {
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), t4rName, toolWithVersionName);
        }

        /// <summary>
        /// Returns AppData\product, without the tool segment and without creating the folder.
        /// </summary>
        public static string GetApplicationData()
        {
            string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string defaultProductName = Properties.Resources.ApplicationData_ProductC47;
            string componentProgramDataFolder = ConfigAppDomain.GetValue("ApplicationData_ProductC47", defaultProductName);
            return System.IO.Path.Combine(appDataFolder, componentProgramDataFolder);
        }

        /// <summary>
        /// Gets The file name in the product data folder.
        /// </summary>
        /// <param name="FileName"></param>
        /// <param name="fileExistsAction"></param>
        /// <returns></returns>
        public static string GetFileName(string FileName, FileExistsAction fileExistsAction)
        {
            // The name passes through StringUtils.PrepareFileName before any path is built, so the
            // returned file name can differ from the argument.
            FileName = StringUtils.PrepareFileName(FileName);
            string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string defaultProductName = Properties.Resources.ApplicationData_ProductC47;

            string defaultSubProductName = Properties.Resources.ApplicationData_SubProductC47;
            string componentProgramDataFolder = ConfigAppDomain.GetValue("ApplicationData_ProductC47", defaultProductName);
            string componentToolName = ConfigAppDomain.GetValue("ApplicationData_SubProductC47", defaultSubProductName);
            // For CLT or Smart Documentation installs, as judged by ConfigAppDomain from the sub
            // product values, the tool segment comes from the StaticFolder key instead. When that
            // key is unset, the resource default is used, not the sub product value read above.
            if (ConfigAppDomain.IsWoodFramingCltOrSmartDocumentation())
            {
                componentToolName = ConfigAppDomain.GetValue("ApplicationData_SubProductC47StaticFolder", defaultSubProductName);
            }
            // Applied last, so a set _HACK value overrides both the configured name and the static
            // folder name.
            componentToolName = ConfigAppDomain.GetValue("ApplicationData_SubProductC47_HACK", componentToolName);

            string relativeFolder = System.IO.Path.Combine(componentProgramDataFolder, componentToolName);
            // FileName may carry its own subfolders. Joining it first and then splitting off the
            // last part moves those subfolders into the folder to create. With product P, tool S
            // and FileName "Fire\Family.txt", fileNameOnly is "Family.txt" and relativeFolder
            // becomes "P\S\Fire".
            string fullNameSubPath = System.IO.Path.Combine(relativeFolder, FileName);
            string fileNameOnly = System.IO.Path.GetFileName(fullNameSubPath);
            relativeFolder = System.IO.Path.GetDirectoryName(fullNameSubPath);
            string folderPath = System.IO.Path.Combine(appDataFolder, relativeFolder);
            // The segment walk runs only when the full folder is missing. It starts at the
            // application data folder and creates each missing level in turn.
            if (!System.IO.Directory.Exists(folderPath))
            {
                string[] subpaths = relativeFolder.Split('\\');
                string buildPath = appDataFolder;
                foreach (string subpath in subpaths)
                {
                    buildPath = System.IO.Path.Combine(buildPath, subpath);
                    if (!System.IO.Directory.Exists(buildPath))
                    {
                        System.IO.Directory.CreateDirectory(buildPath);
                    }
                }
            }

            // This is the candidate path. It is returned as is when no file exists there or the
            // action is None.
            string sPath = folderPath + "\\" + fileNameOnly;
            if (System.IO.File.Exists(sPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        // The same path is returned after the delete.
                        InputOutputUtilities.DeleteFile(sPath);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            // If the delete succeeds, the original path is returned. Only a delete
                            // that throws, for example on a file in use, leads to numbering.
                            System.IO.File.Delete(sPath);
                        }
                        catch (System.Exception)
                        {
                            // Numbering starts at 1 and rises until a name is free. With
                            // Family.txt in use and Family1.txt present, the result is
                            // Family2.txt.
                            int i = 1;
                            do
                            {
                                // The number goes between name and extension, and any folder part
                                // of FileName is dropped. folderPath already holds that folder,
                                // so "Fire\Family.txt" becomes "...\Fire\Family1.txt".
                                string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + i.ToString() + System.IO.Path.GetExtension(FileName);
                                sPath = System.IO.Path.Combine(folderPath, indexedFileName);
                                i += 1;
                            } while (System.IO.File.Exists(sPath));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        // Unlike DeleteOrAddIndex, this never touches the existing file; the first
                        // free numbered name is returned straight away.
                        int index = 1;
                        do
                        {
                            string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + index.ToString() + System.IO.Path.GetExtension(FileName);
                            sPath = System.IO.Path.Combine(folderPath, indexedFileName);
                            index += 1;
                        } while (System.IO.File.Exists(sPath));
                        break;
                }
            }
            return sPath;
        }

        /// <summary>
        /// Resolves Folder\FileName under the local application data folder, creating Folder level
        /// by level when missing. Only Delete acts on an existing file. DeleteOrAddIndex and
        /// AddIndex match no case, so they return the existing path just as None does.
        /// </summary>
        public static string GetFileNameInUserLocal(string Folder, string FileName, FileExistsAction fileExistsAction)
        {
            string LocalApplicationDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            string FolderPath = System.IO.Path.Combine(LocalApplicationDataFolder, Folder);
            if (!System.IO.Directory.Exists(FolderPath))
            {
                string[] subpaths = Folder.Split('\\');
                string buildPath = LocalApplicationDataFolder;
                for (int i = 0; i < subpaths.Length; i++)
                {
                    // Segments are joined with a backslash, so each level is created below the one
                    // before it.
                    buildPath = buildPath + "\\" + subpaths[i];
                    if (!System.IO.Directory.Exists(buildPath))
                    {
                        System.IO.Directory.CreateDirectory(buildPath);
                    }
                }
            }

            string sPath = System.IO.Path.Combine(FolderPath, FileName);
            if (System.IO.File.Exists(sPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(sPath);
                        break;
                }
            }
            return sPath;
        }

        /// <summary>
        /// Resolves Folder\FileName in a caller-given folder. Folders are created only when Folder
        /// itself is missing. In that case the method creates Folder and each subfolder named in
        /// FileName, but never the last segment, which is the file name.
        /// </summary>
        public static string GetFileNameInFolder(string FileName, string Folder, FileExistsAction fileExistsAction)
        {
            if (!System.IO.Directory.Exists(Folder))
            {
                string[] subpaths = FileName.Split('\\');
                string buildPath = Folder;
                for (int i = 0; i < subpaths.Length; i++)
                {
                    // At i = 0 only Folder itself is created; each later step appends the previous
                    // segment. For Folder C:\Out and FileName Sub\A\f.txt, it creates C:\Out, then
                    // C:\Out\Sub, then C:\Out\Sub\A.
                    if (i > 0)
                    {
                        buildPath = buildPath + "\\" + subpaths[i - 1];
                    }
                    // An empty Folder makes buildPath empty at the first step, and this check
                    // skips CreateDirectory in that case.
                    if (!string.IsNullOrEmpty(buildPath) && !System.IO.Directory.Exists(buildPath))
                    {
                        System.IO.Directory.CreateDirectory(buildPath);
                    }
                }
            }

            // Joined with a backslash, so any subfolders in FileName stay in the result.
            string sPath = Folder + "\\" + FileName;
            if (System.IO.File.Exists(sPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(sPath);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            System.IO.File.Delete(sPath);
                        }
                        catch (System.Exception)
                        {
                            int i = 1;
                            do
                            {
                                string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + i.ToString() + System.IO.Path.GetExtension(FileName);
                                // Unlike GetFileName, the numbered name stays in FileName's own
                                // subfolder: Sub\f.txt becomes Folder\Sub\f1.txt.
                                sPath = System.IO.Path.Combine(Folder, System.IO.Path.GetDirectoryName(FileName), indexedFileName);
                                i += 1;
                            } while (System.IO.File.Exists(sPath));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int index = 1;
                        do
                        {
                            string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + index.ToString() + System.IO.Path.GetExtension(FileName);
                            sPath = System.IO.Path.Combine(Folder, System.IO.Path.GetDirectoryName(FileName), indexedFileName);
                            index += 1;
                        } while (System.IO.File.Exists(sPath));
                        break;
                }
            }
            return sPath;
        }

        /// <summary>
        /// Returns the product folder segment, either the configured value or the resource default,
        /// not the sub product or tool segment.
        /// </summary>
        public static string GetToolNameFolderName()
        {
            string defaultProductName = Properties.Resources.ApplicationData_ProductC47;
            return ConfigAppDomain.GetValue("ApplicationData_ProductC47", defaultProductName);
        }


        /// <summary>
        /// Returns Folder\FolderName and creates every missing level of FolderName below Folder.
        /// </summary>
        public static string GetFolderNameInFolder(string FolderName, string Folder, FileExistsAction fileExistsAction = FileExistsAction.None)
        {
            string FolderPath = System.IO.Path.Combine(Folder, FolderName);
            if (!System.IO.Directory.Exists(FolderPath))
            {
                string[] subpaths = FolderName.Split('\\');
                string buildPath = Folder;
                for (int i = 0; i < subpaths.Length; i++)
                {
                    buildPath = buildPath + "\\" + subpaths[i];
                    if (!System.IO.Directory.Exists(buildPath))
                    {
                        System.IO.Directory.CreateDirectory(buildPath);
                    }
                }
            }
            return FolderPath;
        }

        /// <summary>
        /// Resolves FileName directly under AppData\product, without the tool segment or the CLT
        /// static folder rule. Only the product folder is created here. Subfolders inside FileName
        /// are not created, though they stay in the returned path.
        /// </summary>
        public static string GetFileNameInToolsFolder(string FileName, FileExistsAction fileExistsAction)
        {
            string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string defaultProductName = Properties.Resources.ApplicationData_ProductC47;
            string componentProgramDataFolder = ConfigAppDomain.GetValue("ApplicationData_ProductC47", defaultProductName);
            string folderPath = System.IO.Path.Combine(appDataFolder, componentProgramDataFolder);
            if (!System.IO.Directory.Exists(folderPath))
            {
                // The product value may itself contain backslashes, so each of its levels is
                // created in turn.
                string[] subpaths = componentProgramDataFolder.Split('\\');
                string buildPath = appDataFolder;
                for (int i = 0; i < subpaths.Length; i++)
                {
                    buildPath = buildPath + "\\" + subpaths[i];
                    if (!System.IO.Directory.Exists(buildPath))
                    {
                        System.IO.Directory.CreateDirectory(buildPath);
                    }
                }
            }

            string sPath = folderPath + "\\" + FileName;
            if (System.IO.File.Exists(sPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(sPath);
                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            System.IO.File.Delete(sPath);
                        }
                        catch (System.Exception)
                        {
                            int i = 1;
                            do
                            {
                                string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + i.ToString() + System.IO.Path.GetExtension(FileName);
                                // The numbered name keeps FileName's subfolder, as in
                                // GetFileNameInFolder.
                                sPath = System.IO.Path.Combine(folderPath, System.IO.Path.GetDirectoryName(FileName), indexedFileName);
                                i += 1;
                            } while (System.IO.File.Exists(sPath));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int index = 1;
                        do
                        {
                            string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName) + index.ToString() + System.IO.Path.GetExtension(FileName);
                            sPath = System.IO.Path.Combine(folderPath, System.IO.Path.GetDirectoryName(FileName), indexedFileName);
                            index += 1;
                        } while (System.IO.File.Exists(sPath));
                        break;
                }
            }
            return sPath;
        }

        /// <summary>
        /// Serialize a serializable object as an XML file to the product data folder using the specified file
        /// </summary>
        /// <param name="oSerializationObject">Serializable object</param>
        /// <param name="sFileName">Filename of file to serialize to (only name, it will be saved in the product data folder!)</param>
        public static void SerializeXml(object oSerializationObject, string sFileName)
        {
            // Resolving with true deletes an existing file first, and creates the product and tool
            // folders when they are missing. An older file at that name is therefore removed
            // before the serializer writes.
            string fileName = GetFileName(sFileName, true);
            DallaZo.Utilities.SerializationUtils.Serializer.SerializeXml(oSerializationObject, fileName);
        }

        /// <summary>
        /// Serialize a serializable object as an XML file to the defined product folder using the specified file
        /// </summary>
        /// <param name="oSerializationObject">Serializable object</param>
        /// <param name="sFileName">Filename of file to serialize to</param>
        public static void SerializeXml(object oSerializationObject, string sFileName, string productFolder, string subProductFolder)
        {

            // Product and sub product come from the caller here, not from the app domain. The
            // folder is created level by level under AppData.
            string relativeFolder = System.IO.Path.Combine(productFolder, subProductFolder);
            string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string folderPath = System.IO.Path.Combine(appDataFolder, relativeFolder);
            if (!System.IO.Directory.Exists(folderPath))
            {
                string[] subpaths = relativeFolder.Split('\\');
                string buildPath = appDataFolder;
                for (int i = 0; i < subpaths.Length; i++)
                {
                    buildPath = buildPath + "\\" + subpaths[i];
                    if (!System.IO.Directory.Exists(buildPath))
                    {
                        System.IO.Directory.CreateDirectory(buildPath);
                    }
                }
            }

            // Delete removes an older file of the same name before writing. Only the product and
            // sub product levels are created above it, not any subfolder inside sFileName.
            string fileName = GetFullPath(folderPath, sFileName, FileExistsAction.Delete);
            DallaZo.Utilities.SerializationUtils.Serializer.SerializeXml(oSerializationObject, fileName);
        }

        /// <summary>
        /// Deletes the defined file
        /// </summary>
        /// <param name="sFileName">Filename of file to delete (only name, it will be searched in the product data folder!)</param>
        public static void DeleteFile(string sFileName)
        {
            // Resolving with true already passes an existing file to
            // InputOutputUtilities.DeleteFile, and it also creates the product folders when
            // missing. The following call then runs on the same path.
            string fileName = GetFileName(sFileName, true);
            Utilities.InputOutputUtilities.DeleteFile(fileName);
        }


        /// <summary>
        /// Deserializes the defined file to an object using the specified type
        /// </summary>
        /// <param name="oSerializationClass">The type of object to deserialize</param>
        /// <param name="sFileName">The file name to deserialize from (only name, it is read from the product data folder!)</param>
        /// <returns></returns>
        public static object DeserializeXml(System.Type oSerializationClass, string sFileName)
        {
            object serializedObject = null;
            // Resolving with false never deletes but still creates missing product folders. A
            // missing file yields null rather than an exception.
            string fileName = GetFileName(sFileName, false);
            if (System.IO.File.Exists(fileName))
            {
                serializedObject = DallaZo.Utilities.SerializationUtils.Serializer.DeserializeXml(
                    oSerializationClass, fileName, false, false);
            }
            return serializedObject;
        }

        /// <summary>
        /// Deserializes the defined file to an object using the specified type
        /// </summary>
        /// <param name="oSerializationClass">The type of object to deserialize</param>
        /// <param name="sFileName">The file name to deserialize from</param>
        /// <returns></returns>
        public static object DeserializeXml(System.Type oSerializationClass, string sFileName, string productFolder, string subProductFolder)
        {
            // Reads from AppData\productFolder\subProductFolder as given by the caller. Nothing is
            // created, and null is returned when the file is missing.
            string relativeFolder = System.IO.Path.Combine(productFolder, subProductFolder);
            string inputFilePath = GetFullPath(System.IO.Path.Combine(System.Environment.GetFolderPath(
                        System.Environment.SpecialFolder.ApplicationData), relativeFolder),
                        sFileName, FileExistsAction.None);
            if (System.IO.File.Exists(inputFilePath))
            {
                return DallaZo.Utilities.SerializationUtils.Serializer.DeserializeXml(
                    oSerializationClass, inputFilePath, false, false);
            }
            return null;
        }

        /// <summary>
        /// The the path of a file in defined the profuct folder.
        /// </summary>
        /// <param name="sFileName"></param>
        /// <param name="productFolder"></param>
        /// <param name="subProductFolder"></param>
        /// <returns></returns>
        public static string GetFilePath(string sFileName, string productFolder, string subProductFolder)
        {
            // With None the result is always folder\sFileName; no folder is created and an
            // existing file is left alone.
            string relativeFolder = System.IO.Path.Combine(productFolder, subProductFolder);
            return GetFullPath(System.IO.Path.Combine(System.Environment.GetFolderPath(
                        System.Environment.SpecialFolder.ApplicationData), relativeFolder),
                        sFileName, FileExistsAction.None);
        }

        /// <summary>
        /// Shared resolver for caller-given folders: it joins folder and FileName with a backslash
        /// and applies the action, without creating any folder. Numbered names stay in FileName's
        /// own subfolder, as in GetFileNameInFolder.
        /// </summary>
        public static string GetFullPath(string folder, string FileName, FileExistsAction fileExistsAction)
        {
            string sPath = folder + "\\" + FileName;
            if (System.IO.File.Exists(sPath))
            {
                switch (fileExistsAction)
                {
                    case FileExistsAction.Delete:
                        InputOutputUtilities.DeleteFile(sPath);

                        break;
                    case FileExistsAction.DeleteOrAddIndex:
                        try
                        {
                            System.IO.File.Delete(sPath);
                        }
                        catch (System.Exception)
                        {
                            int i = 1;
                            do
                            {
                                string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName)
                        + i.ToString() + System.IO.Path.GetExtension(FileName);
                                sPath = System.IO.Path.Combine(folder, System.IO.Path.GetDirectoryName(FileName), indexedFileName);
                                ++i;
                            } while (System.IO.File.Exists(sPath));
                        }
                        break;
                    case FileExistsAction.AddIndex:
                        int index = 1;
                        do
                        {
                            string indexedFileName = System.IO.Path.GetFileNameWithoutExtension(FileName)
                        + index.ToString() + System.IO.Path.GetExtension(FileName);
                            sPath = System.IO.Path.Combine(folder, System.IO.Path.GetDirectoryName(FileName), indexedFileName);
                            ++index;
                        } while (System.IO.File.Exists(sPath));
                        break;
                }
            }
            return sPath;
        }

        /// <summary>
        /// Checks write access by writing and then deleting a test file, returning false on any
        /// exception. The folder is built from the resource defaults only, not from the app domain
        /// overrides used elsewhere. If that folder does not exist, the test runs in the
        /// application data root instead.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder()
        {
            var defaultProductName = Properties.Resources.ApplicationData_ProductC47;  
            var defaultSubProductName = Properties.Resources.ApplicationData_SubProductC47;
            string appDataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            string folderPath = System.IO.Path.Combine(appDataFolder,System.IO.Path.Combine (defaultProductName, defaultSubProductName));
            string sPath = folderPath + @"\test_Permissions.txt";
            try
            {
                if (System.IO.Directory.Exists(folderPath))
                {
                    // FileMode.Create overwrites any existing test_Permissions.txt. A delete that
                    // fails afterwards also makes the result false.
                    using (var stream = new System.IO.FileStream(sPath, System.IO.FileMode.Create))
                    {
                        using (var writer = new System.IO.StreamWriter(stream))
                            writer.WriteLine("some text");
                    }
                    System.IO.File.Delete(sPath);
                }
                else
                {
                    sPath = appDataFolder + @"\test_Permissions.txt";
                    using (var stream = new System.IO.FileStream(sPath, System.IO.FileMode.Create))
                    {
                        using (var writer = new System.IO.StreamWriter(stream))
                            writer.WriteLine("sometext");
                    }
                    System.IO.File.Delete(sPath);
                }
         
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            catch (System.Exception )
            {
                return false;
            }
           
            return true;
        }
        /// <summary>
        /// Runs the same test in a caller-given folder. When the folder does not exist, nothing is
        /// written and the result is true.
        /// </summary>
        public static bool CheckWritePermissionsInApplicationDataFolder(string folder)
        {

            string sPath = folder + @"\test_Permissions.txt";
            try
            {
                if (System.IO.Directory.Exists(folder))
                {
                    using (var stream = new System.IO.FileStream(sPath, System.IO.FileMode.Create))
                    {
                        using (var writer = new System.IO.StreamWriter(stream))
                            writer.WriteLine("some text");
                    }
                    System.IO.File.Delete(sPath);
                }
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
            catch (System.Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deserializes the defined file to an object using the specified type
        /// </summary>
        /// <param name="oSerializationClass">The type of object to deserialize</param>
        /// <param name="sFileName">The file name to deserialize from</param>
        /// <returns></returns>
        public static object DeserializeXml(System.Type oSerializationClass, string sFileName, bool catchExceptions)
        {
            // With catchExceptions every exception is turned into null, including errors from
            // folder creation and from deserialization. Null therefore means either no file or a
            // file that could not be read.
            try
            {
                string fileName = GetFileName(sFileName, false);
                if (System.IO.File.Exists(fileName))
                {
                    return DallaZo.Utilities.SerializationUtils.Serializer.DeserializeXml(
                        oSerializationClass, fileName, false, false);
                }
                return null;
            }
            catch (System.Exception) when (catchExceptions)
            {
                // Reached only when catchExceptions is true. With false the filter does not match,
                // so the exception goes to the caller.
                return null;
            }
        }

        /// <summary>
        /// Reads from an exact path, with no folder resolution or creation; a missing file yields
        /// null. useCanDeserializeToCheck is passed on to the serializer.
        /// </summary>
        public static object DeserializeXmlFromPath(System.Type oSerializationClass, string fullPath, bool useCanDeserializeToCheck = false)
        {            
            if (System.IO.File.Exists(fullPath))
            {
                return DallaZo.Utilities.SerializationUtils.Serializer.DeserializeXml(oSerializationClass, fullPath, false, useCanDeserializeToCheck);
            }
            return null;
        }
        /// <summary>
        /// Gets the full path of the defined file.
        /// </summary>
        /// <param name="sFileName">The file name to deserialize from</param>
        /// <returns></returns>
        public static string GetFilePath(string sFileName)
        {
            // Uses GetFileName with false. The name goes through PrepareFileName and missing
            // product folders are created, but an existing file is kept.
            return GetFileName(sFileName, false);
        }

        /// <summary>
        /// Renames a file.
        /// </summary>
        /// <param name="pathOld"></param>
        /// <param name="pathNew"></param>
        public static void RenameFile(string pathOld, string pathNew)
        {
            // Both names are resolved in the product data folder, and a file already at the new
            // name is replaced by the copy, so it stays when the copy fails. The file is copied
            // and then deleted. Every error is ignored, so if Delete fails both files remain.
            try
            {
                string oldFileName = GetFileName(pathOld, false);
                string newFileName = GetFileName(pathNew, false);
                System.IO.File.Copy(oldFileName, newFileName, true);
                System.IO.File.Delete(oldFileName);
            }
            catch (System.Exception)
            {
                
                
            }
        }


        /// <summary>
        /// Serialize a serializable object as an XML file to the specified full path
        /// </summary>
        /// <param name="oSerializationObject">Serializable object</param>
        /// <param name="fullPath">Full path of file to serialize to</param>
        public static void SerializeXmlWithPath(object oSerializationObject, string fullPath)
        {
            // No folder is resolved or created; the caller's path is passed on unchanged.
            DallaZo.Utilities.SerializationUtils.Serializer.SerializeXml(oSerializationObject, fullPath);
        }

        /// <summary>
        /// Builds a path under AppData only; nothing is created or checked.
        /// </summary>
        public static string GetFolderPath(string productFolder, string subProductFolder)
        {
            string relativeFolder = System.IO.Path.Combine(productFolder, subProductFolder);
            return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), relativeFolder);
        }

        public static void DeleteFileByFullPath(string fullPath)
        {
            try
            {       
                    // Any error is swallowed, and File.Delete also does nothing when the file is
                    // missing.
                    System.IO.File.Delete(fullPath);

            }
            catch (System.Exception)
            {
            }
        }

        public static string CopyFile2IsolatedStorage(string sourceFullFileName, string destinationFileName)
        {
            // The destination is resolved in the product data folder with delete-if-exists. That
            // is why File.Copy can run without overwrite and still not meet an old file there.
            string fileName = GetFileName(destinationFileName, true);
            try {
            System.IO.File.Copy(sourceFullFileName, fileName);
                return fileName;

            }
            catch { }
            // Returned when the copy throws for any reason, so callers detect failure by the empty
            // result.
            return string.Empty;
        }


        /// <summary>
        /// First removes any earlier entry for displayName under its plain, T4B and T4R keys. It
        /// then stores libraryPath under "T4B " + displayName in the Revit library paths.
        /// </summary>
        public static void SetLibraryPaths(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
        {
            RemoveFromLibraryPath(application, displayName);

            // Read after the removal above, which has already written its changes back if it found
            // any key.
            System.Collections.Generic.IDictionary<string, string> paths = application.ControlledApplication.GetLibraryPaths();
            displayName = "T4B " + displayName;
            foreach (System.Collections.Generic.KeyValuePair<string, string> path in paths)
            {
                // When the key is still present, the entry is replaced only if the path differs;
                // an equal path returns without writing. The return after the change also ends the
                // loop over the changed dictionary.
                if (path.Key.Equals(displayName))
                {
                    if (!path.Value.Equals(libraryPath))
                    {
                        paths.Remove(path);
                        paths.Add(displayName, libraryPath);
                        application.ControlledApplication.SetLibraryPaths(paths);
                    }
                    return;
                }
            }
            // Reached when no entry with the prefixed name was found.
            paths.Add(displayName, libraryPath);
            application.ControlledApplication.SetLibraryPaths(paths);
        }
        public static void RemoveLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName, string libraryPath)
        {

        }
        /// <summary>
        /// Removes up to three keys for displayName: the bare name, and the name prefixed with "T4B
        /// " or "T4R ". The paths are written back only when something was removed, and any error
        /// is ignored.
        /// </summary>
        public static void RemoveFromLibraryPath(Autodesk.Revit.UI.UIControlledApplication application, string displayName)
        {
            try
            {

                System.Collections.Generic.IDictionary<string, string> paths = application.ControlledApplication.GetLibraryPaths();
                string library = "T4B " + displayName;
                bool change = false;
                if (paths.ContainsKey(displayName))
                {
                    paths.Remove(displayName);
                    change = true;
                }
                if (paths.ContainsKey(library))
                {
                    paths.Remove(library);
                    change = true;
                }
                library = "T4R " + displayName;
                if (paths.ContainsKey(library))
                {
                    paths.Remove(library);
                    change = true;
                }
                if (change)
                {
                    application.ControlledApplication.SetLibraryPaths(paths);
                }
            }
            catch { }
        }
    }
}
