using System;
using System.Globalization;
using Xamarin.Forms;

namespace Brivevio.Gestor.Forms
{
    public class DateTimeConveter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DateTime data)
                return data.ToString("dd/MM/yyyy HH:mm");
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
