/*
 * Names ten display formats, grouped as date, time and combined date-time choices, ending with
 * Month and Year.
 */
namespace ZenveNo.PrintWizard.GeneralPrintElements.Data
{
    public enum DateTimeFormat
    {
        // date formats
        ShortDate,
        LongDate,

        // time formats
        ShortTime,
        LongTime,
        
        // dateTime formats
        FullDateShortTime,
        FullDateLongTime,
        GeneralDateShortTime,
        GeneralDateLongTime,
        Month,
        Year
    }
}
