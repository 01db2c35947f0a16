// Stand-in for UnityEngine.WWW (Unity engine): reads file:// URLs at once; a PNG gives a Texture2D of the size in its header.
using System;
using System.IO;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        byte[] m_Bytes;
        Texture2D m_Texture;

        public WWW(string url)
        {
            Uri uri;
            string path = Uri.TryCreate(url, UriKind.Absolute, out uri) && uri.IsFile ? uri.LocalPath : url;
            if (File.Exists(path))
                m_Bytes = File.ReadAllBytes(path);
            else
                error = "Couldn't open file " + path;
        }

        public bool isDone { get { return true; } }
        public string error { get; private set; }

        public Texture2D textureNonReadable
        {
            get
            {
                if (m_Texture == null && m_Bytes != null)
                    m_Texture = DecodeSize(m_Bytes);
                return m_Texture;
            }
        }

        /// <summary>
        /// Only the PNG header's width and height become a blank texture here, with no check that
        /// the bytes are a PNG; Unity decodes the whole image.
        /// </summary>
        static Texture2D DecodeSize(byte[] bytes)
        {
            return new Texture2D(ReadBigEndian(bytes, 16), ReadBigEndian(bytes, 20));
        }

        static int ReadBigEndian(byte[] bytes, int offset)
        {
            return bytes[offset] << 24 | bytes[offset + 1] << 16 | bytes[offset + 2] << 8 | bytes[offset + 3];
        }

        public void Dispose()
        {
            m_Bytes = null;
        }
    }
}
