/*
UploadResultToColorConverter.cs

UploadResultToColorConverter is an IValueConverter that converts an UploadStatus value into
one of two colors represented by a SolidColorBrush. Success = Green and Failure = Orange.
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
    /// Maps UploadStatus to a brush: green for Success and orange for Failure.
    /// </summary>
    class UploadResultToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new SolidColorBrush starts with a default colour, and only the two listed cases
            // change it.
            SolidColorBrush brush = new SolidColorBrush();
            // Throws if the bound value is null or is not an UploadStatus.
            switch ((UploadStatus)value)
            {
                case UploadStatus.Success:
                    brush.Color = Color.FromRgb(0, 128, 0);
                    break; //green
                case UploadStatus.Failure:
                    brush.Color = Color.FromRgb(216, 120, 53);
                    break; //orange
            }   

            return brush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

    }
}
