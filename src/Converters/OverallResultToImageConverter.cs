/*
OverallResultToImageConverter.cs

OverallResultToImageConverter is an IValueConverter that converts a CheckStatus value into an image
corresponding to CheckStatus.
*/
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media.Imaging;
using VDAAssistant.CommonInterface;

namespace VDAAssistant.UI.Converters
{
    /// <summary>
    /// Unlike CheckResultToImageConverter, this converter uses relative paths and shows no image
    /// for statuses other than Success, Warning, Error and Cancelled.
    /// </summary>
    class OverallResultToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Success and Warning both keep this default image.
            string imageUrl = "../Images/Result/new_success.png";

            switch ((CheckStatus)value)
            {
                case CheckStatus.Success:
                case CheckStatus.Warning:
                    // Do nothing.
                    break;
                case CheckStatus.Error:
                    imageUrl = "../Images/Result/new_error.png";
                    break;
                case CheckStatus.Cancelled:
                    imageUrl = "../Images/Result/new_cancelled.png";
                    break;
                default:
                    // Returning DependencyProperty.UnsetValue makes the binding use its fallback
                    // or the property default, so Skipped shows no image here.
                    return DependencyProperty.UnsetValue;
            }

            // The URI is built as relative, unlike the absolute pack URIs in
            // CheckResultToImageConverter.
            return new BitmapImage(new Uri(imageUrl, UriKind.Relative));
        }
        
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Converting back is not supported.
            throw new NotImplementedException();
        }
    }
}
