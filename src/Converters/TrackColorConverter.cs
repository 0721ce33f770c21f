using System;
using System.Linq;

using Xamarin.Forms;

namespace ALLATIX.PelsaRix.Converters
{
    /// <summary>
    /// Colours a session by its first track tag, with white for null, empty or unknown tags.
    /// </summary>
    public class TrackColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = Color.FromRgb(255, 255, 255);

            if (value == null)
                return result;

            // Splits on the ideographic comma; entries that are empty or only whitespace are
            // skipped.
            foreach (var tag in ((string)value).Split(new[] { "、" }, StringSplitOptions.RemoveEmptyEntries)
                                          .Select(x => x.Trim()).Where(x => !String.IsNullOrWhiteSpace(x)))
            {
                switch (tag)
                {
                    case "Tra1":
                        result = (Color)App.Current.Resources["ProductivityWorkstyleColor"];
                        break;
                    case "Tra2":
                        result = (Color)App.Current.Resources["ApplicationPlatformColor"];
                        break;
                    case "Tra3":
                        result = (Color)App.Current.Resources["AccumulationDataColor"];
                        break;
                    case "Tra4":
                        result = (Color)App.Current.Resources["DeploymentManagementColor"];
                        break;
                    case "Tra5":
                        result = (Color)App.Current.Resources["CloudInfrastructureColor"];
                        break;
                    case "Tra6":
                        result = (Color)App.Current.Resources["SecurityMobilityColor"];
                        break;
                    case "Tra7":
                        result = (Color)App.Current.Resources["SpecialColor"];
                        break;
                }
                // Only the first tag counts, so with several tracks the leading one decides the
                // colour.
                break;
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
