/*
 * Identifies a cell's role so OriginalCalendar.mClicked can route clicks.
 */
namespace MelriTix.OriginalCalendar
{
    internal enum CalCellKind
    {
        Date = 0,
        DayOfWeek = 1,
        OpButton = 2,
        MonthText = 3,
    }
}
