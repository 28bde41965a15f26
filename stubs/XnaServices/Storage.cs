// Stand-in for Microsoft.Xna.Framework.Storage (XNA 4.0): a StorageContainer is one folder on disk. The game only
// imports the namespace; the EasyStorage stand-in keeps its files through it.
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public class StorageContainer
    {
        readonly string folder;

        public StorageContainer(string folder) { this.folder = folder; }

        public bool FileExists(string file)
        {
            return File.Exists(Path.Combine(folder, file));
        }

        public Stream OpenFile(string file, FileMode mode)
        {
            if (mode != FileMode.Open)
                Directory.CreateDirectory(folder);
            return File.Open(Path.Combine(folder, file), mode);
        }
    }
}
