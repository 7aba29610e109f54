/*
 * Maps a MessageLevel or DeviceMessageLevel value to one of two status icons, an error icon or a
 * warning icon, and returns null for every other level or type. Both icons are built once per
 * converter instance in the constructor and then shared by every Convert call.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    using System.Drawing.Imaging;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

    public class TabStatusConverter : IValueConverter
    {
        private readonly ImageSource nokImageSource;
        private readonly ImageSource warningImageSource;

        /// <summary>
        /// Each resource bitmap is encoded to PNG in memory, decoded with OnLoad so the stream can
        /// be disposed right away, and frozen so the resulting ImageSource can be shared across
        /// threads.
        /// </summary>
        public TabStatusConverter()
        {
            System.Drawing.Bitmap bitmap = Resources.HardwareIcons.GlobalResources.SoMa_nok;
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                ms.Position = 0;

                BitmapImage imageSource = new BitmapImage();
                imageSource.BeginInit();
                imageSource.CacheOption = BitmapCacheOption.OnLoad;
                imageSource.StreamSource = ms;
                imageSource.EndInit();
                imageSource.Freeze();

                this.nokImageSource = imageSource;
            }

            {
                System.Drawing.Bitmap bitmapWarning = Resources.HardwareIcons.GlobalResources.SoMa_warning;

                using (MemoryStream ms = new MemoryStream())
                {
                    bitmapWarning.Save(ms, ImageFormat.Png);
                    ms.Position = 0;

                    BitmapImage imageSource = new BitmapImage();
                    imageSource.BeginInit();
                    imageSource.CacheOption = BitmapCacheOption.OnLoad;
                    imageSource.StreamSource = ms;
                    imageSource.EndInit();
                    imageSource.Freeze();

                    this.warningImageSource = imageSource;
                }
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            MessageLevel messageLevel;
            DeviceMessageLevel deviceMessageLevel;
            if (value is MessageLevel)
            {
                // The enum is round-tripped through its name, which yields the same value. If
                // parsing failed, the level would be the type's default value.
                Enum.TryParse(value.ToString(), out messageLevel);

                switch (messageLevel)
                {
                    // Error and Critical map to the error icon, Warning and Required to the
                    // warning icon. Any other level falls through and ends at the null return.
                    case MessageLevel.Error:
                    case MessageLevel.Critical:
                        return nokImageSource;

                    case MessageLevel.Warning:
                    case MessageLevel.Required:
                        return warningImageSource;
                }
            }

            if (value is DeviceMessageLevel)
            {
                Enum.TryParse(value.ToString(), out deviceMessageLevel);

                // Only Error and Warning have icons; other device levels give null.
                switch (deviceMessageLevel)
                {
                    case DeviceMessageLevel.Error:
                        return nokImageSource;

                    case DeviceMessageLevel.Warning:
                        return warningImageSource;
                }
            }

            // Null means no icon is shown, as happens for unknown types, null, and levels without
            // an icon.
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
