// Stand-in for UnityEngine.Resources: loads files from the Resources folder beside the program.
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Assets shipped in the Resources folder.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// The asset at that path, with any extension; a font file gives a Font, nothing found null.
        /// </summary>
        public static Object Load(string path)
        {
            string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*"))
            {
                string extension = Path.GetExtension(file).ToLowerInvariant();
                if (extension == ".ttf" || extension == ".otf")
                {
                    return new Font { name = Path.GetFileName(path) };
                }
            }
            return null;
        }
    }
}
