// Stand-in for Unity's WWW: reads a file:// URL or a plain file path at once (the game only reads local files).
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class WWW
    {
        private readonly byte[] m_Bytes;

        public WWW(string url)
        {
            this.url = url;
            string path = url.StartsWith("file://", StringComparison.Ordinal) ? url.Substring("file://".Length) : url;
            try
            {
                m_Bytes = File.ReadAllBytes(path);
            }
            catch (Exception e)
            {
                m_Bytes = new byte[0];
                error = e.Message;
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return true; } }
        // null when the file was read.
        public string error { get; private set; }
        public byte[] bytes { get { return m_Bytes; } }
        public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
    }
}
