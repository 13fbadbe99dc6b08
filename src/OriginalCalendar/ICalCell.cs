/*
 * Drawing and hit-test contract through which OriginalCalendar handles every cell alike.
 */
namespace MelriTix.OriginalCalendar
{
    internal interface ICalCell
    {
        CalCellKind mGetCellKind();

        int mDrawCell(System.Drawing.Graphics g);

        bool mIsPointed(int iPointX, int iPointY);
    }
}
