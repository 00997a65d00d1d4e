// Stand-in for the XUtils library (XUtilsGlobalDeskTop): folder helpers.
using System.IO;

namespace XUtils.DirsAndFiles
{
    public static class Dirs
    {
        public static void CreateIfNotExist(string dirBase, string subDir)
        {
            Directory.CreateDirectory(Path.Combine(dirBase, subDir));
        }
    }
}
