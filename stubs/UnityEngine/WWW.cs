// Stand-in for Unity's WWW: reads a file:// URL or a plain file path at once (the game only reads local files).
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW
    {
        // "" when the file cannot be read.
        public WWW(string url)
        {
            string path = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring("file://".Length) : url;
            text = File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public bool isDone { get { return true; } }
        public string text { get; private set; }
    }
}
