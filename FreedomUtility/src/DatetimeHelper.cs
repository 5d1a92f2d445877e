/*
 * Date helpers: local time of a stored date, the bounds of a day, week and month, and the text
 * forms that the request paths and the date fields use.
 */
using System.Globalization;

namespace Freedom.Utility;

public static class DatetimeHelper
{
    /// <summary>
    /// The date in the machine's local time. A date already local is returned as it is; a UTC or
    /// unspecified date (as the backend sends them) is taken as UTC.
    /// </summary>
    public static DateTime ToDateTimeLocal(this DateTime value)
    {
        return value.ToLocalTime();
    }

    /// <summary>
    /// The date as a request path writes it: "2024-03-05T14:07:00".
    /// </summary>
    public static string ToUrlDatetime(this DateTime value)
    {
        return value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Whether the text reads as a date in the current culture.
    /// </summary>
    public static bool IsValidDate(string value)
    {
        return DateTime.TryParse(value, CultureInfo.CurrentCulture, DateTimeStyles.None, out _);
    }

    /// <summary>
    /// The date that the text gives in the current culture, taken as local time, in UTC.
    /// </summary>
    public static DateTime ToDateTimeUtc(this string value)
    {
        return DateTime.Parse(value, CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal).ToUniversalTime();
    }

    /// <summary>
    /// The same day at 00:00:00.
    /// </summary>
    public static DateTime SetTimeFirstOfDay(this DateTime value)
    {
        return value.Date;
    }

    /// <summary>
    /// The same day at its last instant, 23:59:59.9999999.
    /// </summary>
    public static DateTime SetTimeEndOfDay(this DateTime value)
    {
        return value.Date.AddDays(1).AddTicks(-1);
    }

    /// <summary>
    /// The first day of the date's month, at 00:00.
    /// </summary>
    public static DateTime GetFirstDayOfMonth(DateTime value)
    {
        return new DateTime(value.Year, value.Month, 1, 0, 0, 0, value.Kind);
    }

    /// <summary>
    /// The last day of the date's month, at 00:00.
    /// </summary>
    public static DateTime GetLastDayOfMonth(DateTime value)
    {
        return GetFirstDayOfMonth(value).AddMonths(1).AddDays(-1);
    }

    /// <summary>
    /// The first day of the date's week, at 00:00, the week starting on the current culture's
    /// first day.
    /// </summary>
    public static DateTime FirstDayOfTheWeek(DateTime value)
    {
        DayOfWeek first = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        int diff = (7 + (value.DayOfWeek - first)) % 7;
        return value.Date.AddDays(-diff);
    }
}
