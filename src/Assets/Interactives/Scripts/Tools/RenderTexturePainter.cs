/*
 * Paints brush strokes into a texture shown on a material. Init creates a Texture2D and a
 * RenderTexture of the configured size and sets the RenderTexture as the material's main texture;
 * ResetCanvas fills the Texture2D from sourceTexture or with clear. Drawing maps a screen point
 * onto the canvas, stamps circles from the previous point into the Texture2D, then uploads it and
 * blits it to the RenderTexture. EndDraw, a reset or a point off the canvas ends the stroke;
 * stamps use penColor or a hue that advances per stamp.
 */
using UnityEngine;

public class RenderTexturePainter : MonoBehaviour
{
    public enum PaintType
    {
        DrawLine,
        DrawColorfulLine
    }

    public PaintType paintType = PaintType.DrawLine;
    public Color penColor = Color.white;
    public int brushSize = 8;

    [Header("Canvas")]
    public int renderTextureWidth = 256;
    public int renderTextureHeight = 256;
    public Vector2 canvasSize = Vector2.one;
    public Texture2D sourceTexture;
    public Material canvasMat;
    public RenderTexture renderTexture;

    private const float COLORFUL_STEP = 0.005f;

    /// <summary>
    /// All painting edits this texture; renderTexture only receives copies of it through
    /// Graphics.Blit.
    /// </summary>
    private Texture2D m_canvas;
    private bool m_hasLastPoint;
    private Vector2 m_lastPoint;
    private float m_hue;

    public bool isInited { get; private set; }

    void Start()
    {
        if (!isInited)
        {
            Init();
        }
    }

    public void Init()
    {
        renderTexture = new RenderTexture(renderTextureWidth, renderTextureHeight, 0);
        m_canvas = new Texture2D(renderTextureWidth, renderTextureHeight);

        if (canvasMat == null)
        {
            Renderer canvasRenderer = GetComponent<Renderer>();
            if (canvasRenderer != null)
            {
                canvasMat = canvasRenderer.material;
            }
        }
        if (canvasMat != null)
        {
            canvasMat.mainTexture = renderTexture;
        }

        isInited = true;
        // isInited is set first because ResetCanvas calls Init whenever it is false, which would
        // recurse.
        ResetCanvas();
    }

    public void ResetCanvas()
    {
        if (!isInited)
        {
            Init();
            return;
        }

        int width = renderTexture.width;
        int height = renderTexture.height;
        Color[] pixels = new Color[width * height];
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                // Nearest sampling by integer division: a 512-wide source on a 256-wide canvas
                // reads source x 20 for canvas x 10.
                pixels[y * width + x] = sourceTexture != null
                    ? sourceTexture.GetPixel(x * sourceTexture.width / width, y * sourceTexture.height / height)
                    : Color.clear;
            }
        }
        m_canvas.SetPixels(pixels);
        // Apply uploads the SetPixels data; without it the Blit would copy the texture's previous
        // GPU contents.
        m_canvas.Apply();
        Graphics.Blit(m_canvas, renderTexture);

        m_hasLastPoint = false;
    }

    public void Drawing(Vector3 screenPosition)
    {
        if (!isInited)
        {
            Init();
        }

        Vector3 world = Camera.main.ScreenToWorldPoint(new Vector3(screenPosition.x, screenPosition.y, 0));
        // Offset from the transform's position in canvas sizes, shifted so the centre is 0.5: with
        // canvasSize.x 2, a point 0.5 right of centre gives u 0.75.
        float u = (world.x - transform.position.x) / canvasSize.x + 0.5f;
        float v = (world.y - transform.position.y) / canvasSize.y + 0.5f;
        if (u < 0 || u > 1 || v < 0 || v > 1)
        {
            m_hasLastPoint = false;
            return;
        }

        // Pixel coordinates run from 0 to width-1; u 0.75 on a 256-wide canvas gives x 191.25.
        Vector2 point = new Vector2(u * (renderTexture.width - 1), v * (renderTexture.height - 1));
        if (!m_hasLastPoint)
        {
            // A new stroke starts at the point itself, so DrawSegment stamps a single dot there.
            m_lastPoint = point;
            m_hasLastPoint = true;
        }

        DrawSegment(m_lastPoint, point);
        m_canvas.Apply();
        Graphics.Blit(m_canvas, renderTexture);
        m_lastPoint = point;
    }

    public void EndDraw()
    {
        m_hasLastPoint = false;
    }

    void DrawSegment(Vector2 from, Vector2 to)
    {
        float dx = to.x - from.x;
        float dy = to.y - from.y;
        float distance = Mathf.Sqrt(dx * dx + dy * dy);
        // One stamp per half brush width: distance 20 with brushSize 8 gives 5 steps and 6 stamps;
        // the inner Max keeps the divisor at least 1 and the outer keeps steps at least 1, so t
        // never divides by zero.
        int steps = (int)Mathf.Max(1, distance / Mathf.Max(1, brushSize * 0.5f));

        for (int i = 0; i <= steps; i++)
        {
            float t = (float)i / steps;
            DrawBrush(from.x + dx * t, from.y + dy * t, NextColor());
        }
    }

    void DrawBrush(float centerX, float centerY, Color color)
    {
        int width = renderTexture.width;
        int height = renderTexture.height;
        int minX = (int)Mathf.Max(0, centerX - brushSize);
        int maxX = (int)Mathf.Min(width - 1, centerX + brushSize);
        int minY = (int)Mathf.Max(0, centerY - brushSize);
        int maxY = (int)Mathf.Min(height - 1, centerY + brushSize);

        for (int y = minY; y <= maxY; y++)
        {
            for (int x = minX; x <= maxX; x++)
            {
                float dx = x - centerX;
                float dy = y - centerY;
                // Only pixels within brushSize of the centre are set, giving a filled circle
                // clipped to the texture.
                if (dx * dx + dy * dy <= brushSize * brushSize)
                {
                    m_canvas.SetPixel(x, y, color);
                }
            }
        }
    }

    Color NextColor()
    {
        if (paintType == PaintType.DrawLine)
        {
            return penColor;
        }

        // Advancing 0.005 per stamp runs through every hue in 200 stamps, then wraps to 0.
        m_hue = (m_hue + COLORFUL_STEP) % 1f;
        return HueToColor(m_hue);
    }

    static Color HueToColor(float hue)
    {
        // Fully saturated hue to RGB: h picks one of six sectors and x ramps within it; hue 0.25
        // gives h 1.5, x 0.5, case 1, colour (0.5, 1, 0).
        float h = hue * 6f;
        float x = 1f - Mathf.Abs(h % 2f - 1f);
        switch ((int)h)
        {
            case 0: return new Color(1, x, 0, 1);
            case 1: return new Color(x, 1, 0, 1);
            case 2: return new Color(0, 1, x, 1);
            case 3: return new Color(0, x, 1, 1);
            case 4: return new Color(x, 0, 1, 1);
            default: return new Color(1, 0, x, 1);
        }
    }
}
