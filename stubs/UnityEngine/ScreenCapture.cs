// Stand-in for UnityEngine's ScreenCapture (Unity's API, plain .NET implementation: nothing is rendered, so the file written is a blank PNG).
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public static class ScreenCapture
	{
		static uint[] crcTable;

		/// <summary>Writes a blank (1x1 black) PNG to filename; a relative path is taken from the current directory.</summary>
		public static void CaptureScreenshot(string filename, int superSize = 1)
		{
			string path = Path.GetFullPath(filename);
			string folder = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(folder))
				Directory.CreateDirectory(folder);
			File.WriteAllBytes(path, BlankPng());
			Debug.Log("[ScreenCapture] Screenshot written to " + path);
		}

		static byte[] BlankPng()
		{
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			// 1x1, 8 bits per channel, colour type 2 (RGB), default compression, filter and no interlace.
			byte[] header = new byte[13];
			WriteBigEndian(header, 0, 1);
			WriteBigEndian(header, 4, 1);
			header[8] = 8;
			header[9] = 2;
			WriteChunk(png, "IHDR", header);
			// One scanline: filter type 0 then one black pixel.
			byte[] raw = new byte[] { 0, 0, 0, 0 };
			MemoryStream compressed = new MemoryStream();
			using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Optimal, true))
			{
				zlib.Write(raw, 0, raw.Length);
			}
			WriteChunk(png, "IDAT", compressed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		static void WriteChunk(Stream stream, string type, byte[] data)
		{
			byte[] length = new byte[4];
			WriteBigEndian(length, 0, (uint)data.Length);
			stream.Write(length, 0, 4);
			byte[] typeAndData = new byte[4 + data.Length];
			Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
			System.Array.Copy(data, 0, typeAndData, 4, data.Length);
			stream.Write(typeAndData, 0, typeAndData.Length);
			byte[] crc = new byte[4];
			WriteBigEndian(crc, 0, Crc32(typeAndData));
			stream.Write(crc, 0, 4);
		}

		static void WriteBigEndian(byte[] buffer, int offset, uint value)
		{
			buffer[offset] = (byte)(value >> 24);
			buffer[offset + 1] = (byte)(value >> 16);
			buffer[offset + 2] = (byte)(value >> 8);
			buffer[offset + 3] = (byte)value;
		}

		static uint Crc32(byte[] bytes)
		{
			if (crcTable == null)
			{
				uint[] table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in bytes)
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return crc ^ 0xFFFFFFFFu;
		}
	}
}
