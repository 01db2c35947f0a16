// Stand-in for UnityEngine.Texture (Unity engine): size, wrap mode and a pixel buffer that Texture2D and Graphics.Blit reach, no GPU behind it.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        readonly int m_Width;
        readonly int m_Height;
        readonly Color[] m_Pixels;

        protected Texture(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
        }

        public int width { get { return m_Width; } }
        public int height { get { return m_Height; } }
        public TextureWrapMode wrapMode { get; set; }

        internal Color ReadPixel(int x, int y)
        {
            return m_Pixels[Index(x, y)];
        }

        internal void WritePixel(int x, int y, Color color)
        {
            m_Pixels[Index(x, y)] = color;
        }

        internal void WritePixels(Color[] colors)
        {
            Array.Copy(colors, m_Pixels, m_Pixels.Length);
        }

        int Index(int x, int y)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                x = Math.Clamp(x, 0, m_Width - 1);
                y = Math.Clamp(y, 0, m_Height - 1);
            }
            else
            {
                x = (x % m_Width + m_Width) % m_Width;
                y = (y % m_Height + m_Height) % m_Height;
            }
            return y * m_Width + x;
        }
    }
}
