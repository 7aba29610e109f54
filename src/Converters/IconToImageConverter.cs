/*
 * Turns a GDI+ Image into a frozen WPF ImageSource by encoding it to PNG in memory, and caches the
 * result so equal images reuse one ImageSource.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class IconToImageConverter : IValueConverter
    {
        #region Icon cache
        /// <summary>
        /// Static, so the cache is shared by all converter instances; entries are added per
        /// distinct image and never removed here.
        /// </summary>
        private static readonly Dictionary<Image, ImageSource> IconCache = new Dictionary<Image, ImageSource>();
        #endregion

        #region Convert methods definition
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var image = value as Image;
            ImageSource imageSource = null;

            if (image != null)
            {
                // Equality is decided by ImageHelper.AreEqual rather than by dictionary key
                // lookup, so each conversion scans every cached key and cost grows with cache
                // size.
                foreach (var item in IconCache.Keys)
                {
                    if (ImageHelper.AreEqual(item, image))
                    {
                        return IconCache[item];
                    }
                }
                //Create icon using GDI+ bitmap
                using (var ms = new MemoryStream())
                {
                    image.Save(ms, ImageFormat.Png);
                    // Rewinding is needed because Save leaves the stream positioned at its end,
                    // and the decoder reads from the current position.
                    ms.Position = 0;

                    var imageSourceParameter = new BitmapImage();
                    imageSourceParameter.BeginInit();
                    // OnLoad makes EndInit read the whole stream at once, so the image stays valid
                    // after the using block disposes the MemoryStream. Freeze then makes it
                    // immutable and usable from other threads.
                    imageSourceParameter.CacheOption = BitmapCacheOption.OnLoad;
                    imageSourceParameter.StreamSource = ms;
                    imageSourceParameter.EndInit();
                    imageSourceParameter.Freeze();

                    imageSource = imageSourceParameter;
                    IconCache.Add(image, imageSource);
                }
            }

            // Input that is not an Image gives null.
            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        #endregion
    }
}
