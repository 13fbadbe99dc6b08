/*
 * Navigation step of a button: one month or twelve months either way.
 */
namespace MelriTix.OriginalCalendar
{
    internal enum OpKind
    {
        PreviousMonth = 0,
        NextMonth = 1,
        PreviousYear = 2,
        NextYear = 3,
    }
}
