/*
 * Whether a date cell lies in the shown month or a neighbouring one.
 */
namespace MelriTix.OriginalCalendar
{
    internal enum MonthKind
    {
        MainMonth = 0,
        PreviousMonth = 1,
        NextMonth = 2,
    }
}
