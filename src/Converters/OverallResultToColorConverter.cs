/*
OverallResultToColorConverter.cs

OverallResultToColorConverter is an IValueConverter that converts a CheckStatus value into one
of two colors represented by a SolidColorBrush. Error and Cancelled = Red, everything else = Green.
*/
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using System.Windows.Media;
using VDAAssistant.CommonInterface;

namespace VDAAssistant.UI.Converters
{
    /// <summary>
    /// Maps the overall CheckStatus to a brush: red for Error and Cancelled, green for every other
    /// value.
    /// </summary>
    class OverallResultToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            SolidColorBrush brush = new SolidColorBrush();
            // Green is set first so that Success, Skipped, Warning and any unlisted status keep
            // it.
            brush.Color = Color.FromRgb(14, 132, 93);
            // A null or non-CheckStatus value makes this cast throw.
            switch ((CheckStatus)value)
            {
                case CheckStatus.Success:
                    // do nothing
                    break;
                case CheckStatus.Skipped:
                case CheckStatus.Warning:
                    // will just return the green color
                    break;
                case CheckStatus.Cancelled:
                case CheckStatus.Error:
                    // Only Error and Cancelled overwrite the starting green.
                    brush.Color = Color.FromRgb(204, 42, 11);
                    break;
            }

            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
