/*
 * One day square in the six-week grid, holding its date, whether that date is in the shown month
 * or a neighbouring one, and whether it is selected as excluded. OriginalCalendar sets the date
 * and month kind when it builds the grid, seeds the selection from the exclusion store, and flips
 * the selection on click. mDrawCell shows both flags through the fill and the text colour.
 */
using System;

using Lorrabex;
using Lorrabex.Tools;

namespace MelriTix.OriginalCalendar
{
    internal class CalCell_Date : CalCell, ICalCell
    {

        ///======================================================================
        ///
        ///
        ///         フィールド変数定義部
        ///
        ///
        ///======================================================================

        DateTime dtDate;

        /// <summary>
        /// Picks the text colour and the selected tint, and tells OriginalCalendar whether a click
        /// toggles or navigates.
        /// </summary>
        MonthKind mkMonthKind;

        bool bSelected;

        ///======================================================================
        ///
        ///
        ///         コンストラクタ・メソッド定義部
        ///
        ///
        ///======================================================================

        public CalCell_Date()
        {
            mInitialize();
        }

        public CalCell_Date( CalCell_Date Object )
        {
            mCopy( Object );
        }

        /// <summary>
        /// The cast makes the call bind to the typed overload below; without it the call would bind
        /// to this method again and recurse. Other cell types throw InvalidCastException.
        /// </summary>
        public override void mCopy( CalCell Object )
        {
            mCopy( (CalCell_Date)Object );

        }
        public void mCopy( CalCell_Date Object )
        {
            base.mCopy( Object );

            this.dtDate = Object.dtDate;
            this.mkMonthKind = Object.mkMonthKind;
            this.bSelected = Object.bSelected;
        }



        /// <summary>
        /// Also runs from the base constructor, so fields have these defaults before any copy
        /// overwrites them.
        /// </summary>
        public override void mInitialize()
        {
            base.mInitialize();

            dtDate = new DateTime( 2020, 1, 1 );
            mkMonthKind = MonthKind.MainMonth;
            bSelected = false;
        }

        public override void mCopyData( IDataNodeNd Original )
        {
            mCopy( (CalCell_Date)Original );
        }

        public override object mCreateNewInstance()
        {
            return new CalCell_Date();
        }

        public override object mCopyInstance()
        {
            return new CalCell_Date( this );
        }



        public CalCellKind mGetCellKind()
        {
            return CalCellKind.Date;
        }

        /// <summary>
        /// Draw order matters: fill first, then the black border, then the text on top. A selected
        /// main-month day gets the strongest tint, a selected neighbouring-month day a paler one,
        /// and an unselected day a white fill.
        /// </summary>
        public int mDrawCell( System.Drawing.Graphics g )
        {
            System.Drawing.Brush fillBrush;
            if( bSelected ) {
                if( mkMonthKind == MonthKind.MainMonth ) {
                    fillBrush = new System.Drawing.SolidBrush( System.Drawing.Color.FromArgb( 255, 128, 128 ) );
                }
                else
                {
                    fillBrush = new System.Drawing.SolidBrush( System.Drawing.Color.FromArgb( 255, 192, 192 ) );
                }
            }
            else
            {
                fillBrush = new System.Drawing.SolidBrush( System.Drawing.Color.FromArgb( 255, 255, 255 ) );
            }

            g.FillRectangle( fillBrush,
                fPosX, fPosY, fWidth, fHeight );

            // The fill brush is created per call, so it is released here; the system Pens and
            // Brushes used below are shared and are not disposed.
            fillBrush.Dispose();

            g.DrawRectangle( System.Drawing.Pens.Black,
                fPosX, fPosY, fWidth, fHeight );


            // Font size is half the cell height, truncated, in points; for example, a cell 30 high
            // gives 15.
            int fontHeight = (int)( fHeight / 2.0f );

            System.Drawing.Brush	fontBrush;
            // Days from neighbouring months are drawn in grey so the shown month stands out.
            if( mkMonthKind == MonthKind.MainMonth ) {
                fontBrush = System.Drawing.Brushes.Black;
            }
            else
            {
                fontBrush = System.Drawing.Brushes.DarkGray;
            }

            // Text is centred both ways inside the cell rectangle.
            System.Drawing.StringFormat format = new System.Drawing.StringFormat( System.Drawing.StringFormatFlags.FitBlackBox );
            format.Alignment = System.Drawing.StringAlignment.Center;
            format.LineAlignment = System.Drawing.StringAlignment.Center;

            System.Drawing.Font font = new System.Drawing.Font( System.Drawing.SystemFonts.DefaultFont.Name,
                fontHeight,
                System.Drawing.GraphicsUnit.Point );

            String strDate = dtDate.Day.ToString();

            g.DrawString( strDate, font, fontBrush,
                new System.Drawing.RectangleF( fPosX, fPosY, fWidth, fHeight ), format );

            font.Dispose();

            format.Dispose();


            return RET.S;
        }

        /// <summary>
        /// Half-open test: a cell at x 4 with width 23 accepts x 4 through 26, and x 27 falls to
        /// the next column, so neighbouring cells never both match.
        /// </summary>
        public bool mIsPointed( int iPointX, int iPointY )
        {
            if( ( this.fPosX <= iPointX ) && ( iPointX < this.fPosX + this.fWidth ) &&
                ( this.fPosY <= iPointY ) && ( iPointY < this.fPosY + this.fHeight ) ) {
                return true;
            }
            return false;
        }



        public int mSetDate( DateTime dtInDate, MonthKind mkInMonthKind )
        {
            this.dtDate = dtInDate;
            this.mkMonthKind = mkInMonthKind;
            return RET.S;
        }

        public DateTime mGetDate()
        {
            return this.dtDate;
        }

        public MonthKind mGetMonthKind()
        {
            return this.mkMonthKind;
        }

        /// <summary>
        /// Changes only the drawn state; the caller updates the exclusion store separately.
        /// </summary>
        public int mSetSelected( bool bInSelected )
        {
            this.bSelected = bInSelected;
            return RET.S;
        }

        public bool mGetSelected()
        {
            return this.bSelected;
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
