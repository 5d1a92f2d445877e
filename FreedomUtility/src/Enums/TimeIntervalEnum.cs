/*
 * The term of a loan's instalments, as the TermType code stored with a loan (1 to 11). The report
 * documents name the values Every...; the loan calculator names the same values by their period.
 */
namespace Freedom.Utility.Enums;

public enum TimeIntervalEnum
{
    EveryDay = 1,
    EveryWeek = 2,
    EveryTwoWeeks = 3,
    EveryHalfMonth = 4,
    EveryMonth = 5,
    EveryEndOfTheMonth = 6,
    EveryMonthAndHalf = 7,
    EveryTwoMonths = 8,
    EveryQuarter = 9,
    EverySemester = 10,
    EveryYear = 11,

    Daily = EveryDay,
    Weekly = EveryWeek,
    Fortnightly = EveryTwoWeeks,
    MiddleMonth = EveryHalfMonth,
    Monthly = EveryMonth,
    EndOfMonth = EveryEndOfTheMonth,
    Half = EveryMonthAndHalf,
    Bimonthly = EveryTwoMonths,
    Quartely = EveryQuarter,
    SemiAnnually = EverySemester,
    Yearly = EveryYear,
}
