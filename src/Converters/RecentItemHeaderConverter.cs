/*
 * Maps a RecentItemSort group key to localized header text from the resources, used for grouping
 * recent items on the start page. Conversion is one-way, because ConvertBack throws.
 */
using GALMEZA.UI.Wpf.Models.Startup;
using GALMEZA.UI.Wpf.Properties;
using System;
using System.Globalization;
using System.Windows.Data;
namespace GALMEZA.UI.Wpf.Converters
{
    /// <summary>
    /// Converts sort enum into the header strings for recent item grouping in the startup page
    /// </summary>
    public class RecentItemHeaderConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is RecentItemSort sort)
            {
                // An enum value outside the four named cases, such as a cast integer, shows "??"
                // instead of failing.
                switch (sort)
                {
                    case RecentItemSort.Pinned:
                        return Resource.StartPagePinned;
                    case RecentItemSort.ThisWeek:
                        return Resource.StartPageThisWeek;
                    case RecentItemSort.ThisMonth:
                        return Resource.StartPageThisMonth;
                    case RecentItemSort.Older:
                        return Resource.StartPageOlder;
                    default:
                        return "??";
                }
            }
            // Any value that is not a RecentItemSort, null included, throws, so the binding must
            // supply only that enum.
            throw new InvalidOperationException("Converter should only be used on RecenItemSort enum types");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
