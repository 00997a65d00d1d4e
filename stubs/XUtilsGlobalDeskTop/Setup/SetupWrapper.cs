// Stand-in for the XUtils library (XUtilsGlobalDeskTop): settings object kept in an XML file.
using System.IO;
using System.Xml.Serialization;
using XUtils.DirsAndFiles;

namespace XUtils.Setup
{
    /// <summary>
    /// The file is GetDirectory(LocationType)/InPath/FilePath/FileName.FileExtension; an absolute
    /// FilePath replaces the base.
    /// </summary>
    public class SetupWrapper<T> where T : class, new()
    {
        private T items;

        public SpecialDirs.EnumLocationType LocationType { get; set; }
        public string InPath { get; set; } = "";
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public string FileExtension { get; set; } = "xml";

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Before the first load Items is a new T when createItems is set, else null.
        /// </summary>
        public SetupWrapper(bool createItems)
        {
            if (createItems)
                items = new T();
        }

        public T Items
        {
            get { return items; }
        }

        private string FullFileName
        {
            get
            {
                return Path.Combine(SpecialDirs.GetDirectory(LocationType), InPath ?? "", FilePath ?? "", FileName + "." + FileExtension);
            }
        }

        /// <summary>
        /// Reads the file again on every call. A missing or unreadable file gives a new T, which is
        /// written at once when saveIfCreated is set.
        /// </summary>
        public void LoadOrCreate(bool saveIfCreated = true)
        {
            string file = FullFileName;
            T loaded = null;
            if (File.Exists(file))
            {
                try
                {
                    using (FileStream stream = File.OpenRead(file))
                        loaded = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
                catch (System.InvalidOperationException)
                {
                    loaded = null;
                }
            }

            items = loaded ?? new T();
            IsLoaded = true;
            if (loaded == null && saveIfCreated)
                Save();
        }

        /// <summary>
        /// Writes only what was loaded, so a settings file that was never read keeps its content.
        /// </summary>
        public void Save()
        {
            if (!IsLoaded)
                return;
            string file = FullFileName;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (FileStream stream = File.Create(file))
                new XmlSerializer(typeof(T)).Serialize(stream, items);
        }
    }
}
