/*
 * Loads image files into bitmaps held only in memory and scales images down to icon size.
 * getBitmap copies the decoded image into a new Bitmap and then closes the file stream, since a
 * GDI+ image created from a stream depends on that stream staying open, while the copy does not.
 * resizeImage fits an image inside 32 by 32 pixels while keeping its aspect ratio.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace CommonTools.UI
{
    public class BitmapUtil
    {
        private const string TAG = "BitmapUtil";

        /// <summary>
        /// 获取图片 不占用资源
        /// </summary>
        /// <param name="imagePathName"></param>
        /// <returns></returns>
        public static Bitmap getBitmap(string imagePathName)
        {
            Bitmap result = null;
            // A missing file, like any read or decode failure caught below, gives null.
            if (!File.Exists(imagePathName)) return result;
            FileStream stream = null;
            try
            {
                stream = new FileStream(imagePathName, FileMode.Open, FileAccess.Read);
                using (Image img = Bitmap.FromStream(stream))
                {
                    result = new Bitmap(img);
                }
            }
            catch
            {
            }
            finally
            {
                if (stream != null)
                {
                    // Closed even when decoding fails; after the copy above, the returned bitmap
                    // no longer needs the stream.
                    stream.Close();
                }
            }
            return result;
        }
        public static Image resizeImage(Image image)
        {
            return resizeImage(image, new Size(32, 32));
        }
        private static Image resizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = ((float)size.Width / (float)sourceWidth);
            nPercentH = ((float)size.Height / (float)sourceHeight);

            // The smaller factor wins so that both sides fit: 64x48 gives factors of 0.5 and about
            // 0.67, so 0.5 is used and the result is 32x24.
            if (nPercentH < nPercentW)
            {
                nPercent = nPercentH;
            }
            else
            {
                nPercent = nPercentW;
            }

            // The cast truncates, so fractional sizes round down.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage((Image)b);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            // The caller owns and disposes the returned bitmap; the source image is left
            // untouched.
            return (Image)b;
        }
    }
}
