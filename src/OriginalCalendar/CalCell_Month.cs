/*
 * Caption cell that draws one line of text, left-aligned and vertically centred, with no fill or
 * border, so it sits on the background that mDraw clears. OriginalCalendar rebuilds it each time
 * the shown month changes, giving it the year and month text, and does nothing when it is clicked.
 */
using System;

using Lorrabex;
using Lorrabex.Tools;

namespace MelriTix.OriginalCalendar
{
    internal class CalCell_Month : CalCell, ICalCell
    {

        ///======================================================================
        ///
        ///
        ///         フィールド変数定義部
        ///
        ///
        ///======================================================================

        string	strMonthText;

        ///======================================================================
        ///
        ///
        ///         コンストラクタ・メソッド定義部
        ///
        ///
        ///======================================================================

        public CalCell_Month()
        {
            mInitialize();
        }

        public CalCell_Month( CalCell_Month Object )
        {
            mCopy( Object );
        }

        /// <summary>
        /// The cast routes to the typed overload; any other cell type throws InvalidCastException.
        /// </summary>
        public override void mCopy( CalCell Object )
        {
            mCopy( (CalCell_Month)Object );
        }

        public void mCopy( CalCell_Month Object )
        {
            base.mCopy( Object );

            strMonthText = Object.strMonthText;
        }

        public override void mInitialize()
        {
            base.mInitialize();

            // Placeholder shown if mSetText is never called.
            strMonthText = "NoDays";
        }

        public override void mCopyData( IDataNodeNd Original )
        {
            mCopy( (CalCell_Month)Original );
        }

        public override object mCreateNewInstance()
        {
            return new CalCell_Month();
        }

        public override object mCopyInstance()
        {
            return new CalCell_Month( this );
        }


        public CalCellKind mGetCellKind()
        {
            return CalCellKind.MonthText;
        }

        /// <summary>
        /// Unlike the other cells, this draws no background or border, only the text.
        /// </summary>
        public int mDrawCell( System.Drawing.Graphics g )
        {

            // Half the cell height in points, truncated; the caption row is as tall as a date
            // cell, so its text is the same size.
            int fontHeight = (int)( fHeight / 2.0f );

            System.Drawing.Brush fontBrush = System.Drawing.Brushes.Black;

            System.Drawing.StringFormat format = new System.Drawing.StringFormat( System.Drawing.StringFormatFlags.FitBlackBox );
            // Near alignment starts the text at the left edge of the caption area.
            format.Alignment = System.Drawing.StringAlignment.Near;
            format.LineAlignment = System.Drawing.StringAlignment.Center;

            System.Drawing.Font font = new System.Drawing.Font( System.Drawing.SystemFonts.DefaultFont.Name,
                fontHeight,
                System.Drawing.GraphicsUnit.Point );

            g.DrawString( strMonthText, font, fontBrush,
                new System.Drawing.RectangleF( fPosX, fPosY, fWidth, fHeight ), format );

            font.Dispose();

            format.Dispose();


            return RET.S;
        }

        /// <summary>
        /// Returns true for clicks on the caption, which ends OriginalCalendar's search, and
        /// mClicked then ignores the caption kind.
        /// </summary>
        public bool mIsPointed( int iPointX, int iPointY )
        {
            if( ( this.fPosX <= iPointX ) && ( iPointX < this.fPosX + this.fWidth ) &&
                ( this.fPosY <= iPointY ) && ( iPointY < this.fPosY + this.fHeight ) ) {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Text is kept as given and drawn on the next mDrawCell.
        /// </summary>
        public int mSetText( String strInMonthText )
        {
            this.strMonthText = strInMonthText;
            return RET.S;
        }

        ///======================================================================
        ///
        ///
        ///         クラス定義終端
        ///
        ///
        ///======================================================================
    }
}
