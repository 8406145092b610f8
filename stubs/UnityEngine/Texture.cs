// Stand-in for UnityEngine.Texture, Texture2D and TextureFormat: a CPU pixel buffer; nothing is drawn. ReadPixels copies the blank
// stand-in frame (the main camera's background colour); EncodeToPNG and LoadImage write and read real PNG files.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureFormat
	{
		Alpha8 = 1,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {}

		/// <summary>
		/// mipChain is ignored and the texture holds a single level, while Unity builds a full mip
		/// chain when it is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
		{
			this.width = width;
			this.height = height;
			format = textureFormat;
			pixels = new Color[width * height];
		}

		public TextureFormat format { get; private set; }

		/// <summary>
		/// Empty, because there is no GPU copy to upload to, which is what Apply does in Unity.
		/// </summary>
		public void Apply() {}

		/// <summary>Copies the current frame; the stand-in frame is blank, filled with Camera.main's background colour (black without one).</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Camera cam = Camera.main;
			Color c = Fit(cam != null ? cam.backgroundColor : Color.black);
			int w = (int)source.width, h = (int)source.height;
			for (int y = Math.Max(destY, 0); y < Math.Min(destY + h, height); y++)
				for (int x = Math.Max(destX, 0); x < Math.Min(destX + w, width); x++)
					pixels[y * width + x] = c;
		}

		/// <summary>Mip level 0 only: the stand-in keeps no mip chain.</summary>
		public Color[] GetPixels(int miplevel) { return (Color[])pixels.Clone(); }
		public Color[] GetPixels() { return GetPixels(0); }

		public void SetPixels(Color[] colors, int miplevel)
		{
			if (colors.Length < pixels.Length)
				throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data available in the source array.");
			for (int i = 0; i < pixels.Length; i++)
				pixels[i] = Fit(colors[i]);
		}

		public void SetPixels(Color[] colors) { SetPixels(colors, 0); }

		/// <summary>
		/// Coordinates outside the texture always clamp to the edge here. Unity's GetPixel clamps
		/// or repeats them according to the texture's wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1)]; }

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && x < width && y >= 0 && y < height)
				pixels[y * width + x] = Fit(color);
		}

		/// <summary>Bilinear sample at normalized (u, v), (0, 0) the bottom-left corner; coordinates clamp at the edges.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float fx = u * width - 0.5f, fy = v * height - 0.5f;
			int x0 = (int)Math.Floor(fx), y0 = (int)Math.Floor(fy);
			float tx = fx - x0, ty = fy - y0;
			Color a = Mix(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx), b = Mix(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
			return Mix(a, b, ty);
		}

		static Color Mix(Color a, Color b, float t)
		{
			return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		}

		// What the format can hold: 8 bits a channel, no alpha in RGB24, alpha only in Alpha8.
		Color Fit(Color c)
		{
			Color q = new Color(Byte(c.r) / 255f, Byte(c.g) / 255f, Byte(c.b) / 255f, Byte(c.a) / 255f);
			if (format == TextureFormat.RGB24)
				q.a = 1f;
			else if (format == TextureFormat.Alpha8)
				q.r = q.g = q.b = 1f;
			return q;
		}

		static byte Byte(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }

		/// <summary>8-bit RGB for RGB24, RGBA otherwise; rows written top to bottom.</summary>
		public byte[] EncodeToPNG()
		{
			int ch = format == TextureFormat.RGB24 ? 3 : 4;
			byte[] raw = new byte[(width * ch + 1) * height];
			int k = 0;
			for (int y = height - 1; y >= 0; y--)
			{
				raw[k++] = 0;
				for (int x = 0; x < width; x++)
				{
					Color c = pixels[y * width + x];
					raw[k++] = Byte(c.r);
					raw[k++] = Byte(c.g);
					raw[k++] = Byte(c.b);
					if (ch == 4)
						raw[k++] = Byte(c.a);
				}
			}
			MemoryStream z = new MemoryStream();
			using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true))
				zs.Write(raw, 0, raw.Length);
			byte[] ihdr = new byte[13];
			Put(ihdr, 0, (uint)width);
			Put(ihdr, 4, (uint)height);
			ihdr[8] = 8;
			ihdr[9] = (byte)(ch == 4 ? 6 : 2);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", z.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		/// <summary>Reads an 8-bit, non-interlaced PNG (grey, RGB, grey+alpha or RGBA) and takes its size; format becomes RGB24 or RGBA32.
		/// False (texture unchanged) for anything else.</summary>
		public bool LoadImage(byte[] data)
		{
			// JPEG data, palette PNGs and 16-bit PNGs all return false here, though Unity's
			// LoadImage reads them.
			try
			{
				byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
				for (int i = 0; i < 8; i++)
					if (data[i] != sig[i])
						return false;
				int w = 0, h = 0, type = -1, pos = 8;
				MemoryStream idat = new MemoryStream();
				while (true)
				{
					int len = (int)Get(data, pos);
					string name = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
					if (len < 0 || Crc(data, pos + 4, len + 4) != Get(data, pos + 8 + len))
						return false;
					int at = pos + 8;
					if (name == "IHDR")
					{
						w = (int)Get(data, at);
						h = (int)Get(data, at + 4);
						type = data[at + 9];
						if (data[at + 8] != 8 || (type != 0 && type != 2 && type != 4 && type != 6) || data[at + 12] != 0 || w <= 0 || h <= 0)
							return false;
					}
					else if (name == "IDAT")
						idat.Write(data, at, len);
					else if (name == "IEND")
						break;
					pos = at + len + 4;
				}
				if (type < 0)
					return false;
				int ch = type == 0 ? 1 : type == 2 ? 3 : type == 4 ? 2 : 4;
				int stride = w * ch;
				byte[] raw = new byte[(stride + 1) * h];
				idat.Position = 0;
				using (ZLibStream zs = new ZLibStream(idat, CompressionMode.Decompress))
					zs.ReadExactly(raw, 0, raw.Length);
				byte[] prev = new byte[stride], cur = new byte[stride];
				Color[] px = new Color[w * h];
				for (int row = 0; row < h; row++)
				{
					int f = raw[row * (stride + 1)];
					for (int i = 0; i < stride; i++)
					{
						int a = i >= ch ? cur[i - ch] : 0, b = prev[i], c = i >= ch ? prev[i - ch] : 0;
						int p = f == 0 ? 0 : f == 1 ? a : f == 2 ? b : f == 3 ? (a + b) / 2 : f == 4 ? Paeth(a, b, c) : -1;
						if (p < 0)
							return false;
						cur[i] = (byte)(raw[row * (stride + 1) + 1 + i] + p);
					}
					int y = h - 1 - row;
					for (int x = 0; x < w; x++)
					{
						int i = x * ch;
						float g = cur[i] / 255f;
						px[y * w + x] = ch == 1 ? new Color(g, g, g, 1f) : ch == 2 ? new Color(g, g, g, cur[i + 1] / 255f)
							: new Color(cur[i] / 255f, cur[i + 1] / 255f, cur[i + 2] / 255f, ch == 4 ? cur[i + 3] / 255f : 1f);
					}
					byte[] t = prev;
					prev = cur;
					cur = t;
				}
				width = w;
				height = h;
				format = type == 4 || type == 6 ? TextureFormat.RGBA32 : TextureFormat.RGB24;
				pixels = px;
				return true;
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is ArgumentException || e is InvalidDataException || e is EndOfStreamException)
			{
				return false;
			}
		}

		static int Paeth(int a, int b, int c)
		{
			int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
			return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
		}

		static void Chunk(Stream s, string name, byte[] body)
		{
			byte[] buf = new byte[body.Length + 12];
			Put(buf, 0, (uint)body.Length);
			System.Text.Encoding.ASCII.GetBytes(name, 0, 4, buf, 4);
			Array.Copy(body, 0, buf, 8, body.Length);
			Put(buf, 8 + body.Length, Crc(buf, 4, body.Length + 4));
			s.Write(buf, 0, buf.Length);
		}

		static void Put(byte[] b, int at, uint v)
		{
			b[at] = (byte)(v >> 24);
			b[at + 1] = (byte)(v >> 16);
			b[at + 2] = (byte)(v >> 8);
			b[at + 3] = (byte)v;
		}

		static uint Get(byte[] b, int at) { return (uint)(b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]); }

		static uint Crc(byte[] b, int at, int count)
		{
			uint c = 0xFFFFFFFF;
			for (int i = at; i < at + count; i++)
			{
				c ^= b[i];
				for (int k = 0; k < 8; k++)
					c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
			}
			return ~c;
		}
	}
}
