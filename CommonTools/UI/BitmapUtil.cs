/*
 * Image helpers for WinForms. One loads a bitmap from disk without keeping the file open; the
 * other scales an image to fit a 32×32 pixel box while keeping its aspect ratio.
 */
using System;
using System.IO;
 
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CommonTools.UI
{
    public class BitmapUtil
    {

        const string TAG = "BitmapUtil";

        public static Bitmap getBitmap(string imagePathName)
        {
            Bitmap image = null;
            if (!File.Exists(imagePathName)) return image; 
            FileStream fs = null;
            // Copying into a new Bitmap separates the result from the stream, which GDI+ needs
            // open for as long as an image made by FromStream lives. This lets the file be closed
            // right away. A missing file and any load error both give null.
            try
            {
                fs = new FileStream(imagePathName, FileMode.Open, FileAccess.Read);
                using (Bitmap src = (Bitmap)Image.FromStream(fs))
                    image = new Bitmap(src);

            }
            catch (Exception e)
            {
                 
            }
            finally {
                if (fs != null)
                    fs.Close(); 
            }
            
            return image;


        }

        public static Image resizeImage(Image image)
        {
            return resizeImage(image, new Size(32, 32));
        }

        ///   <summary>   
        ///   改变图片大小   
        ///   </summary>   
        private static Image resizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = 0;
            float nPercentH = 0;

            nPercentW = (float)size.Width / sourceWidth;
            nPercentH = (float)size.Height / sourceHeight;

            // The smaller factor is used so both sides fit. A 64×128 source gives 0.5 for width
            // and 0.25 for height; 0.25 is chosen, which yields 16×32.
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            // The caller owns the new bitmap. The source image is left undisposed.
            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            return b;
        }
    }
}
