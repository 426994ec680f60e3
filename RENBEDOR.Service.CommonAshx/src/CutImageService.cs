/*
 * Writes resized copies of image files, scaling to a target height in FixedHeight or a target
 * width in FixedWidth while keeping the aspect ratio and not enlarging an image already smaller
 * than the target. Both load the source, draw it with bicubic interpolation onto a new bitmap, and
 * save it through the JPEG encoder with the given quality, or in the source's own format if no
 * JPEG encoder is found. They return true when saving succeeds and false when saving throws;
 * errors while loading or drawing come before the try block and reach the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Web;

namespace RENBEDOR.Service.CommonAshx
{
    /// <summary>
    /// 缩略图实现
    /// </summary>
    public class CutImageService
    {
        /// <summary>
        /// 按指定大小缩放图片
        /// 按指定高度缩放(如果原大小小于指定的就保持原样)
        /// </summary>
        /// <param name="sFile"></param>
        /// <param name="dFile"></param>
        /// <param name="dHeight"></param>
        /// <param name="flag"></param>
        /// <param name="size"></param>
        /// <param name="sfsc"></param>
        /// <returns></returns>
        public static bool FixedHeight(string sFile, string dFile, int dHeight, int flag = 90, int size = 300, bool sfsc = true)
        {
            // Image.FromFile keeps the source file locked until the image is disposed in the
            // finally block.
            System.Drawing.Image iSource = System.Drawing.Image.FromFile(sFile);
            ImageFormat tFormat = iSource.RawFormat;
            
            Size tem_size = new Size(iSource.Width, iSource.Height);

            // Integer division keeps the ratio: an 800x600 source with dHeight 300 gives sW = 800
            // * 300 / 600 = 400, so the result is 400x300.
            int sW = tem_size.Width * dHeight / tem_size.Height;
            int sH = dHeight;

            int dWidth = tem_size.Width * dHeight / tem_size.Height;
            // A source shorter than the target keeps its own size, so an 800x200 image with
            // dHeight 300 stays 800x200.
            if (tem_size.Height < dHeight)
            {
                sW = tem_size.Width;
                sH = tem_size.Height;
                dHeight = tem_size.Height;
                dWidth = tem_size.Width;
            }

            // The bitmap has the same size as the drawn rectangle in both branches, so the
            // centering offsets below work out to 0.
            Bitmap ob = new Bitmap(dWidth, dHeight);
            Graphics g = Graphics.FromImage(ob);
            // The WhiteSmoke fill shows through wherever the source has transparent pixels.
            g.Clear(Color.WhiteSmoke);
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            ImageAttributes attr = new ImageAttributes();
            // TileFlipXY mirrors edge pixels when the interpolation samples past the image border,
            // which avoids a faint dark or see-through edge on the result.
            attr.SetWrapMode(WrapMode.TileFlipXY);
            g.DrawImage(iSource,
                new Rectangle((dWidth - sW) / 2, (dHeight - sH) / 2, sW, sH),
                0, 0, iSource.Width, iSource.Height, GraphicsUnit.Pixel, attr);
            g.Dispose();

            // The three parameters set quality, interlaced scanning and progressive rendering;
            // they are used only by the JPEG save below.
            EncoderParameters ep = new EncoderParameters(3);
            long[] qy = new long[1];
            qy[0] = flag; //设置压缩的比例1-100 
            EncoderParameter eParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qy);
            ep.Param[0] = eParam;
            ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ScanMethod, (byte)EncoderValue.ScanMethodInterlaced);
            ep.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.RenderMethod, (byte)EncoderValue.RenderProgressive);
            try
            {
                ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                ImageCodecInfo jpegICIinfo = null;
                for (int x = 0; x < arrayICI.Length; x++)
                {
                    // The first encoder whose description is exactly JPEG is used, whatever format
                    // the source file had.
                    if (arrayICI[x].FormatDescription.Equals("JPEG"))
                    {
                        jpegICIinfo = arrayICI[x];
                        break;
                    }
                }

                if (jpegICIinfo != null)
                {
                    ob.Save(dFile, jpegICIinfo, ep);//dFile是压缩后的新路径
                }
                else
                {
                    // Without a JPEG encoder the bitmap is saved in the source's format, and the
                    // quality setting is not applied.
                    ob.Save(dFile, tFormat);
                }
                return true;
            }
            catch
            {
                // Any failure while saving, such as an unwritable dFile, yields false.
                return false;
            }
            finally
            {
                // Disposing the source here releases the file lock, whether saving succeeded or
                // failed.
                iSource.Dispose();
                ob.Dispose();
            }
        }

        /// <summary>
        /// 按指定大小缩放图片
        /// 按指定宽度缩放(如果原大小小于指定的就保持原样)
        /// </summary>
        /// <param name="sFile"></param>
        /// <param name="dFile"></param>
        /// <param name="dWidth"></param>
        /// <param name="flag"></param>
        /// <param name="size"></param>
        ///<param name="sfsc"></param>
        /// <returns></returns>
        public static bool FixedWidth(string sFile, string dFile, int dWidth, int flag = 90, int size = 300, bool sfsc = true)
        {
            System.Drawing.Image iSource = System.Drawing.Image.FromFile(sFile);
            ImageFormat tFormat = iSource.RawFormat;
            
            Size tem_size = new Size(iSource.Width, iSource.Height);

            // For a 1200x900 source and dWidth 600, sH = 900 * 600 / 1200 = 450, so the result is
            // 600x450.
            int sW = dWidth;
            int sH = tem_size.Height * dWidth / tem_size.Width;

            int dHeight = tem_size.Height * dWidth / tem_size.Width;
            // A source narrower than the target keeps its own size instead of being enlarged.
            if (tem_size.Width < dWidth)
            {
                sW = tem_size.Width;
                sH = tem_size.Height;
                dHeight = tem_size.Height;
                dWidth = tem_size.Width;
            }
            
            Bitmap ob = new Bitmap(dWidth, dHeight);
            Graphics g = Graphics.FromImage(ob);
            g.Clear(Color.WhiteSmoke);
            g.CompositingQuality = CompositingQuality.HighQuality;
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            ImageAttributes attr = new ImageAttributes();
            attr.SetWrapMode(WrapMode.TileFlipXY);
            g.DrawImage(iSource,
                new Rectangle((dWidth - sW) / 2, (dHeight - sH) / 2, sW, sH),
                0, 0, iSource.Width, iSource.Height, GraphicsUnit.Pixel, attr);
            g.Dispose();

            // From here on, the encoding settings, codec lookup, fallback and disposal follow the
            // same steps as in FixedHeight.
            EncoderParameters ep = new EncoderParameters(3);
            long[] qy = new long[1];
            qy[0] = flag; //设置压缩的比例1-100 
            EncoderParameter eParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, qy);
            ep.Param[0] = eParam;
            ep.Param[1] = new EncoderParameter(System.Drawing.Imaging.Encoder.ScanMethod, (byte)EncoderValue.ScanMethodInterlaced);
            ep.Param[2] = new EncoderParameter(System.Drawing.Imaging.Encoder.RenderMethod, (byte)EncoderValue.RenderProgressive);
            try
            {
                ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                ImageCodecInfo jpegICIinfo = null;
                for (int x = 0; x < arrayICI.Length; x++)
                {
                    if (arrayICI[x].FormatDescription.Equals("JPEG"))
                    {
                        jpegICIinfo = arrayICI[x];
                        break;
                    }
                }

                if (jpegICIinfo != null)
                {
                    ob.Save(dFile, jpegICIinfo, ep);//dFile是压缩后的新路径
                }
                else
                {
                    ob.Save(dFile, tFormat);
                }

                return true;
            }
            catch
            {
                // Any failure while saving yields false instead of an exception.
                return false;
            }
            finally
            {
                iSource.Dispose();
                ob.Dispose();
            }
        }
    }
}
