/*
 * Maps a MessageLevel to one of two frozen images that the constructor builds once from bitmap
 * resources. Error and Critical get the image made from SoMa_nok, and Warning and Fatal get the
 * one made from SoMa_warning. Any other level, or a value that is not a MessageLevel, gives null.
 * ConvertBack is not supported.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class MessageLevelToImageConverter : IValueConverter
    {
        public MessageLevelToImageConverter()
        {
            //Load _nokImageSource
            var warningBitmap = GlobalResources.SoMa_nok;
            // The System.Drawing bitmap is re-encoded as PNG into memory, because a WPF
            // BitmapImage decodes from encoded image data and cannot take a GDI+ Bitmap.
            using (var memoryReadWork = new MemoryStream())
            {
                warningBitmap.Save(memoryReadWork, System.Drawing.Imaging.ImageFormat.Png);
                // Rewinds the stream after Save so the decoder reads the PNG from its first byte.
                memoryReadWork.Position = 0;

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                // OnLoad makes EndInit decode the whole stream at once, so disposing the stream
                // when the using block ends leaves the image intact.
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = memoryReadWork;
                bitmap.EndInit();
                // Freezing makes the image read-only and usable from any thread, which matters
                // because this one instance is returned for every conversion.
                bitmap.Freeze();
                _nokImageSource = bitmap;
            }

            //Load _warningImageSource
            var errorBitmap = GlobalResources.SoMa_warning;
            // Same encoding steps as above, applied to the second resource.
            using (var memoryReadWork = new MemoryStream())
            {
                errorBitmap.Save(memoryReadWork, System.Drawing.Imaging.ImageFormat.Png);
                memoryReadWork.Position = 0;

                var bitmap = new BitmapImage();
                bitmap.BeginInit();
                bitmap.CacheOption = BitmapCacheOption.OnLoad;
                bitmap.StreamSource = memoryReadWork;
                bitmap.EndInit();
                bitmap.Freeze();
                _warningImageSource = bitmap;
            }
        }

        private readonly ImageSource _nokImageSource;
        private readonly ImageSource _warningImageSource;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Entities.Program.MessageLevel)
            {
                Entities.Program.MessageLevel messageLevel;
                // Round-trips the value through its name string. For a defined member this gives
                // back the same MessageLevel.
                Enum.TryParse(value.ToString(), out messageLevel);
                switch (messageLevel)
                {
                    case Entities.Program.MessageLevel.Error:
                    case Entities.Program.MessageLevel.Critical:
                        return _nokImageSource;
                    case Entities.Program.MessageLevel.Warning:
                    case Entities.Program.MessageLevel.Fatal:
                        return _warningImageSource;
                }
            }
            // Levels not listed in the switch fall through to here, as do non-MessageLevel values.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
