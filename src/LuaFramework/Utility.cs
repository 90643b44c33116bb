/*
 * Small file helpers: deleting only when the file exists, and writing text after creating its
 * folder.
 */
using System.IO;

namespace LuaFramework {
    public class Utility {
        /// <summary>
        /// A text that is not a whole number gives 0.
        /// </summary>
        public static int ParseInt(string value) {
            int result;
            int.TryParse(value, out result);
            return result;
        }

        public static void DeleteFile(string path) {
            if (File.Exists(path)) {
                File.Delete(path);
            }
        }

        public static void WriteFile(string path, string content) {
            // CreateDirectory also succeeds when the folder already exists, so overwriting a file
            // works.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
        }
    }
}
