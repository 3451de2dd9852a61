using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;
using System.Windows;

namespace WidgeNet2.Infrastructure.Converters
{
	/// <summary>
	/// Converts bool value to a color
	/// </summary>
	[ValueConversion(typeof(bool), typeof(SolidColorBrush))]
	public class BooleanToSolidColorBrushConverter : IValueConverter
	{
	#region IValueConverter Members
		/// <summary>
		/// Null or non-bool input gives a transparent brush instead of throwing, so an unset
		/// binding draws nothing.
		/// </summary>
		object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			//value passed is a bool so return a color based on that
			if (value == null || !(value is bool))
				return new SolidColorBrush(System.Windows.Media.Colors.Transparent);
   
			// True shows as blue; false falls through to transparent.
			if ((bool)value) 
				return new SolidColorBrush(System.Windows.Media.Colors.Blue);

			return new SolidColorBrush(System.Windows.Media.Colors.Transparent);
		}

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding back is unsupported, so use only in one-way bindings.
            throw new NotSupportedException();
        }
    #endregion
	}
}
