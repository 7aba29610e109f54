/*
 * Loads a bitmap from a path relative to the directory of the executing assembly. When the value
 * is not a non-empty string, the file is missing, or loading throws, it returns an empty
 * BitmapImage, so bindings never receive null.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    public class ImageConverter : IValueConverter
    {
        private static readonly string _applicationDirectory;

        static ImageConverter()
        {
            _applicationDirectory = GetApplicationDirectory();

        }

        /// <summary>
        /// Every exception during path handling or image loading is swallowed and turned into an
        /// empty BitmapImage.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if ((value is string) && !string.IsNullOrEmpty((String)value))
                {
                    var applicationDirectory = GetApplicationDirectory();

                    if (Directory.Exists(applicationDirectory) && File.Exists(Path.Combine(applicationDirectory, (String)value)))
                    {
                        return new BitmapImage(new Uri(Path.Combine(applicationDirectory, (String)value)));
                    }
                }
            }
            catch (Exception)
            {
                return new BitmapImage();
            }
            return new BitmapImage();
        }

        private static string GetApplicationDirectory()
        {
            string codeBase = Assembly.GetExecutingAssembly().GetName().CodeBase;

            if (codeBase.Contains("file:///"))
                codeBase = codeBase.Replace("file:///", string.Empty);

            return Path.GetDirectoryName(codeBase);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
