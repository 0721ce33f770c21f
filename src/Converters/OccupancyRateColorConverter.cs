/*
 * One-way binding converter that maps an occupancy rate to one of three fixed RGB colors by
 * comparing it against two thresholds from OccupancyRateThreshold.
 */
using System;
using Xamarin.Forms;
using ALLATIX.PelsaRix.Constants;

namespace ALLATIX.PelsaRix.Converters
{
    public class OccupancyRateColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Default color, returned for null and for any rate below both thresholds.
            var result = Color.FromRgb(102, 204, 255);

            if (value == null)
                return result;
            // Unboxing needs a boxed double; a boxed int or a string throws InvalidCastException
            // here.
            var occupancy = (double)value;

            // The full-occupancy threshold is tested first, so a rate that meets both thresholds
            // gets this color and never the next one.
            if (occupancy >= OccupancyRateThreshold.FULLOCCUPANCY)
            {
                result = Color.FromRgb(255, 215, 0);
            }
            else if (occupancy >= OccupancyRateThreshold.UNDEROCCUPIED)
            {
                result = Color.FromRgb(51, 204, 51);
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
