/*
 * Parameterless callback type for OriginalCalendar's event that asks for a redraw.
 */
namespace MelriTix.OriginalCalendar
{
    public class ExDelegate
    {
        public delegate void deleCallback();
    }
}
