using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ALLATIX.PelsaRix.Converters
{
    /// <summary>
    /// One flag of a [Flags] enum as a switch: on while the value holds the flag given as the
    /// parameter; toggling sets or clears that flag in the value last shown. Written in XAML as
    /// {conv:FlagConverter}, so each switch gets its own instance.
    /// </summary>
    public class FlagConverter : IValueConverter, IMarkupExtension
    {
        private Enum _current;

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            _current = (Enum)value;
            return _current.HasFlag((Enum)parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var flags = System.Convert.ToInt32(_current);
            var flag = System.Convert.ToInt32(parameter);
            return Enum.ToObject(_current.GetType(), (bool)value ? flags | flag : flags & ~flag);
        }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }
    }
}
