/*
 * Mouse event type: date cells act on MouseClick, navigation buttons on MouseDown.
 */
namespace MelriTix.OriginalCalendar
{
    internal enum CalClickKind
    {
        MouseClick = 0,
        MouseDown = 1,
    }
}
