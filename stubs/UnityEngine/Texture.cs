// Stand-in for Unity's textures and sprites, with a real PNG encoder (UnityEngine.Texture2D).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine;

public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

public partial class Texture : Object
{
    public int width { get; internal set; }
    public int height { get; internal set; }
}

public sealed partial class Texture2D : Texture
{
    readonly TextureFormat format;
    byte[] rgba; // 4 bytes a pixel, rows from the bottom up as in Unity

    public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
    {
        this.width = width;
        this.height = height;
        format = textureFormat;
        rgba = new byte[width * height * 4];
    }

    // Copies from the screen; the renderer's stand-in draws nothing, so the pixels read are opaque black.
    public void ReadPixels(Rect source, int destX, int destY)
    {
        for (int y = Math.Max(destY, 0); y < Math.Min(destY + (int)source.height, height); y++)
            for (int x = Math.Max(destX, 0); x < Math.Min(destX + (int)source.width, width); x++)
                BitConverter.TryWriteBytes(rgba.AsSpan((y * width + x) * 4), 0xFF000000u); // r, g, b = 0, a = 255
    }

    /// <summary>
    /// Does nothing in this stub, since the pixels live only in the byte array; Unity uploads them
    /// to the graphics card here.
    /// </summary>
    public void Apply() { }

    public byte[] EncodeToPNG() => Png.Encode(width, height, rgba, format == TextureFormat.RGB24 ? 3 : 4);

    // Takes the size from PNG or JPEG bytes; the pixels stay blank.
    public bool LoadImage(byte[] data)
    {
        if (!Png.Size(data, out int w, out int h)) return false;
        width = w;
        height = h;
        rgba = new byte[w * h * 4];
        return true;
    }
}

public sealed partial class Sprite : Object
{
    public Texture2D texture { get; private set; }

    /// <summary>
    /// The rect and pivot are ignored in this stub, which keeps only the texture and its name;
    /// Unity cuts the sprite from that rect and places its origin at the pivot.
    /// </summary>
    public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
        new Sprite { texture = texture, name = texture.name };
}

static class Png
{
    static readonly uint[] crcTable = new uint[256];

    static Png()
    {
        for (uint n = 0; n < 256; n++)
        {
            uint c = n;
            for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
            crcTable[n] = c;
        }
    }

    internal static byte[] Encode(int w, int h, byte[] rgba, int channels)
    {
        var pixels = new MemoryStream();
        using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
        {
            var row = new byte[1 + w * channels]; // filter byte 0, then the row
            for (int y = h - 1; y >= 0; y--)
            {
                for (int x = 0; x < w; x++)
                    Buffer.BlockCopy(rgba, (y * w + x) * 4, row, 1 + x * channels, channels);
                z.Write(row);
            }
        }
        var png = new MemoryStream();
        png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
        var header = new byte[13];
        BigEndian(header, 0, (uint)w);
        BigEndian(header, 4, (uint)h);
        header[8] = 8;
        header[9] = (byte)(channels == 3 ? 2 : 6);
        Chunk(png, "IHDR", header);
        Chunk(png, "IDAT", pixels.ToArray());
        Chunk(png, "IEND", Array.Empty<byte>());
        return png.ToArray();
    }

    static void Chunk(Stream s, string type, byte[] data)
    {
        var buf = new byte[12 + data.Length];
        BigEndian(buf, 0, (uint)data.Length);
        Encoding.ASCII.GetBytes(type, 0, 4, buf, 4);
        data.CopyTo(buf, 8);
        uint crc = 0xFFFFFFFFu;
        for (int i = 4; i < 8 + data.Length; i++) crc = crcTable[(crc ^ buf[i]) & 0xFF] ^ (crc >> 8);
        BigEndian(buf, 8 + data.Length, crc ^ 0xFFFFFFFFu);
        s.Write(buf);
    }

    static void BigEndian(byte[] b, int at, uint v)
    {
        b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
    }

    static int Int(byte[] b, int at, int bytes)
    {
        int v = 0;
        for (int i = 0; i < bytes; i++) v = v << 8 | b[at + i];
        return v;
    }

    // Width and height from a PNG header or a JPEG start-of-frame marker.
    internal static bool Size(byte[] d, out int w, out int h)
    {
        w = h = 0;
        if (d == null || d.Length < 24) return false;
        if (d[0] == 137 && d[1] == 80 && d[2] == 78 && d[3] == 71)
        {
            (w, h) = (Int(d, 16, 4), Int(d, 20, 4));
            return true;
        }
        for (int i = 2; d[0] == 0xFF && d[1] == 0xD8 && i + 9 < d.Length && d[i] == 0xFF; i += 2 + Int(d, i + 2, 2))
            if (d[i + 1] >= 0xC0 && d[i + 1] <= 0xC3)
            {
                (h, w) = (Int(d, i + 5, 2), Int(d, i + 7, 2));
                return true;
            }
        return false;
    }
}
