/*
CheckResultToImageConverter.cs

CheckResultToImageConverter is an IValueConverter that converts a CheckStatus value into an image
corresponding to CheckStatus.
*/
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media.Imaging;
using VDAAssistant.CommonInterface;
using System.Windows.Controls;

namespace VDAAssistant.UI.Converters
{
    /// <summary>
    /// Maps a CheckStatus to a BitmapImage loaded from an absolute pack URI under the application's
    /// Images/Result folder, for one-way bindings.
    /// </summary>
    class CheckResultToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The success image is the default, so Success and any status not listed below keep
            // it.
            string imageUrl = "pack://application:,,,/Images/Result/new_success.png";

            // The unboxing cast throws if value is null or not a boxed CheckStatus.
            switch ((CheckStatus)value)
            {
                case CheckStatus.Success:
                    // Do nothing.
                    break;
                case CheckStatus.Error:
                    imageUrl = "pack://application:,,,/Images/Result/new_error.png";
                    break;
                case CheckStatus.Cancelled:
                    imageUrl = "pack://application:,,,/Images/Result/new_cancelled.png";
                    break;
                case CheckStatus.Skipped:
                    imageUrl = "pack://application:,,,/Images/Result/new_skipped.png";
                    break;
                case CheckStatus.Warning:
                    imageUrl = "pack://application:,,,/Images/Result/new_warning.png";
                    break;
            }

            // A new BitmapImage is created on every call, even for the same status.
            return new BitmapImage(new Uri(imageUrl, UriKind.Absolute));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any two-way binding that tries to write back through this converter throws here.
            throw new NotImplementedException();
        }

    }
}
