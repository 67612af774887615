using System;
using System.Drawing;
using System.IO;

namespace CadApiHelper.Block
{
    /// <summary>
    /// Lê a imagem de pré-visualização gravada num arquivo DWG sem abri-lo no CAD. From release
    /// 13 on, the int at offset 0x0D points to the preview section: a 16-byte sentinel, the section
    /// size, the number of entries, then per entry its code (2 = BMP without file header, 6 = PNG),
    /// start and size.
    /// </summary>
    public static class ChThumbnailReader
    {
        private const int CodeBmp = 2;
        private const int CodePng = 6;

        /// <summary>
        /// Null when the file holds no BMP or PNG preview.
        /// </summary>
        public static Bitmap GetThumbnail(string dwgPath)
        {
            using (var reader = new BinaryReader(File.OpenRead(dwgPath)))
            {
                reader.BaseStream.Seek(0x0D, SeekOrigin.Begin);
                reader.BaseStream.Seek(reader.ReadInt32() + 16 + 4, SeekOrigin.Begin);
                int count = reader.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    int code = reader.ReadByte(), start = reader.ReadInt32(), size = reader.ReadInt32();
                    if (code != CodeBmp && code != CodePng)
                    {
                        continue;
                    }
                    reader.BaseStream.Seek(start, SeekOrigin.Begin);
                    var image = reader.ReadBytes(size);
                    return new Bitmap(new MemoryStream(code == CodePng ? image : WithFileHeader(image)));
                }
            }
            return null;
        }

        /// <summary>
        /// Puts the 14-byte BITMAPFILEHEADER in front of a device-independent bitmap; the pixels
        /// start after the info header and the colour table.
        /// </summary>
        private static byte[] WithFileHeader(byte[] dib)
        {
            int headerSize = BitConverter.ToInt32(dib, 0), bitCount = BitConverter.ToInt16(dib, 14), colorsUsed = BitConverter.ToInt32(dib, 32);
            int colors = colorsUsed != 0 ? colorsUsed : bitCount <= 8 ? 1 << bitCount : 0;
            var file = new byte[14 + dib.Length];
            file[0] = (byte)'B';
            file[1] = (byte)'M';
            BitConverter.GetBytes(file.Length).CopyTo(file, 2);
            BitConverter.GetBytes(14 + headerSize + colors * 4).CopyTo(file, 10);
            dib.CopyTo(file, 14);
            return file;
        }
    }
}
