/*
 * Header cell that draws a weekday label, centred on a light grey fill with a black border, in a
 * colour given as a 24-bit RGB value. OriginalCalendar creates seven of these each time it
 * rebuilds, Sunday first, and takes no action when one is clicked.
 */
using System;

using Lorrabex;
using Lorrabex.Tools;

namespace MelriTix.OriginalCalendar
{
    internal class CalCell_DayOfWeek : CalCell, ICalCell
    {

        ///======================================================================
        ///
        ///
        ///         フィールド変数定義部
        ///
        ///
        ///======================================================================

        string  strDayOfWeekText;

        /// <summary>
        /// Colour as 0xRRGGBB with no alpha byte; mDrawCell supplies the alpha.
        /// </summary>
        int iTextColor;

        ///======================================================================
        ///
        ///
        ///         コンストラクタ・メソッド定義部
        ///
        ///
        ///======================================================================

        public CalCell_DayOfWeek()
        {
            mInitialize();
        }

        public CalCell_DayOfWeek( CalCell_DayOfWeek Object )
        {
            mCopy( Object );
        }

        /// <summary>
        /// The cast selects the typed overload; a call without it would recurse into this method.
        /// </summary>
        public override void mCopy( CalCell Object )
        {
            mCopy( (CalCell_DayOfWeek)Object );

        }
        public void mCopy( CalCell_DayOfWeek Object )
        {
            base.mCopy( Object );

            this.strDayOfWeekText = Object.strDayOfWeekText;

            this.iTextColor = Object.iTextColor;
        }


        public override void mInitialize()
        {
            base.mInitialize();

            // Placeholder label and black until mSetDayOfWeek supplies the real values.
            strDayOfWeekText = "無";
            iTextColor = 0x0;
        }

        public override void mCopyData( IDataNodeNd Original )
        {
            mCopy( (CalCell_DayOfWeek)Original );
        }

        public override object mCreateNewInstance()
        {
            return new CalCell_DayOfWeek();
        }

        public override object mCopyInstance()
        {
            return new CalCell_DayOfWeek( this );
        }




        public CalCellKind mGetCellKind()
        {
            return CalCellKind.DayOfWeek;
        }

        public int mDrawCell( System.Drawing.Graphics g )
        {
            // A shared system brush, so it is not disposed, unlike the text brush created below.
            System.Drawing.Brush fillBrush = System.Drawing.Brushes.LightGray;
            g.FillRectangle( fillBrush,
                fPosX, fPosY, fWidth, fHeight );

            g.DrawRectangle( System.Drawing.Pens.Black,
                fPosX, fPosY, fWidth, fHeight );


            // Half the cell height in points, truncated, as in the date cells.
            int fontHeight = (int)( fHeight / 2.0f );

            // ORing in 0xFF000000 makes the colour fully opaque; for example, 0x000000 becomes
            // 0xFF000000. The cast to int keeps the low 32 bits, which FromArgb reads as ARGB.
            System.Drawing.Brush fontBrush = new System.Drawing.SolidBrush( System.Drawing.Color.FromArgb( (int)(0xFF000000|iTextColor) ) );

            System.Drawing.StringFormat format = new System.Drawing.StringFormat( System.Drawing.StringFormatFlags.FitBlackBox );
            format.Alignment = System.Drawing.StringAlignment.Center;
            format.LineAlignment = System.Drawing.StringAlignment.Center;

            System.Drawing.Font font = new System.Drawing.Font( System.Drawing.SystemFonts.DefaultFont.Name,
                fontHeight,
                System.Drawing.GraphicsUnit.Point );

            g.DrawString( strDayOfWeekText, font, fontBrush,
                new System.Drawing.RectangleF( fPosX, fPosY, fWidth, fHeight ), format );

            font.Dispose();

            fontBrush.Dispose();

            format.Dispose();


            return RET.S;
        }

        /// <summary>
        /// Same half-open hit test as the other cells.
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
        /// Takes the label and the 0xRRGGBB text colour together.
        /// </summary>
        public int mSetDayOfWeek( String strInDayOfWeekText, int iInTextColor )
        {
            this.strDayOfWeekText = strInDayOfWeekText;
            this.iTextColor = iInTextColor;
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
