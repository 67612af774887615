using System.Drawing.Imaging;
using System.IO;
using System.Windows.Media.Imaging;

namespace WelraVo.Cadastro.Data
{
    public class ConvertBitmapToBitmapImage
    {
        /// <summary>
        /// Converts a System.Drawing.Bitmap per parameter to a System.Windows.Media.Imaging.BitmapImage
        /// </summary>
        /// <param name="src">The System.Drawing.Bitmap that should be converted</param>
        /// <returns>returns a System.Windows.Media.Imaging.BitmapImage</returns>
        public BitmapImage Convert(System.Drawing.Bitmap src)
        {
            // Not disposed, because without CacheOption.OnLoad the image may still read the stream
            // after EndInit.
            MemoryStream ms = new MemoryStream();
            src.Save(ms, ImageFormat.Bmp);

            BitmapImage image = new BitmapImage();
            image.BeginInit();
            // Rewinds the stream after saving, because the image reads from the stream's current
            // position.
            ms.Seek(0, SeekOrigin.Begin);
            image.StreamSource = ms;
            image.EndInit();
            return image;
        }
    }
}
