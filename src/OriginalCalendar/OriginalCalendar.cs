/*
 * Builds and runs a clickable month calendar drawn into a PictureBox, and its highlighted days
 * mirror an exclusion-date store. _mCreateCalendar fills a cell list: a caption, four navigation
 * buttons, seven weekday headers and 42 date cells, all scaled to the box. mDraw paints that list
 * in order, and mClicked hit-tests it to toggle a date or change the month. Every month change
 * goes through _mSetCalendarMonth, which clamps the year and records the new month. An
 * eRequireDraw handler must be attached before mPrepare, mUpdateCalendar or mClicked, because
 * these methods invoke the event directly.
 */
using System;

using System.Windows.Forms;

using Lorrabex;
using Lorrabex.Tools;

namespace MelriTix.OriginalCalendar
{
    internal class OriginalCalendar
    {

        //======================================================================
        //==========         定数値定義部           ============================

        private const int iMIN_YEAR = 1960;
        private const int iMAX_YEAR = 2100;

        /// <summary>
        /// Layout grid in unscaled units: a 4-unit border and cells 23 wide by 15 high, multiplied
        /// by the PictureBox scale at build time.
        /// </summary>
        private const int iW_Padding = 4;
        private const int iH_Padding = 4;
        private const int iW_CalCell = 23;
        private const int iH_CalCell = 15;


        //======================================================================
        //==========         フィールド変数定義部   ============================

        private ICountExclusionDateSelect Exclusions;

        private PictureBox          pbxPBox;

        /// <summary>
        /// Emptied and refilled on each rebuild; its order is both the drawing order and the
        /// hit-test order.
        /// </summary>
        private DataStructureNd     CalCells;

        /// <summary>
        /// Always day 1 of the shown month: the constructor and the clamp both use day 1, and
        /// AddMonths keeps day 1.
        /// </summary>
        private System.DateTime	dtCurrentFirstDate;

        public event ExDelegate.deleCallback   eRequireDraw;

        //======================================================================
        //==========         コンストラクタ、メソッド定義部         ============

        public OriginalCalendar( ICountExclusionDateSelect InExclusions,
            PictureBox pbxTargetPBox )
        {
            // The calendar starts on the current month, but no cells exist until mPrepare builds
            // them.
            Exclusions = InExclusions;
            pbxPBox = pbxTargetPBox;

            CalCells = new DataStructureNd();

            System.DateTime dtNow = System.DateTime.Now;
            this.dtCurrentFirstDate = new System.DateTime( dtNow.Year, dtNow.Month, 1 );
        }


        /// <summary>
        /// Rebuilds every cell for the month of dtInFirstDate, which must be a day 1 so that its
        /// weekday gives the grid offset. Cells are added in a fixed order (caption, buttons,
        /// weekdays, dates) with indices 0 to 53.
        /// </summary>
        private int _mCreateCalendar( System.DateTime dtInFirstDate )
        {
            CalCells.mDeleteAllData();

            System.DateTime	dtFirstDate = dtInFirstDate;


            int	iIndex = 0;

            //----------------------------------------
            //  描画用画像サイズを定義する

            float	fImageWidth = iW_CalCell*7 + iW_Padding*2;
            float	fImageHeight = iH_CalCell*8 + iH_Padding*2;

            float	fScaleW = pbxPBox.Width/fImageWidth;
            float	fScaleH = pbxPBox.Height/fImageHeight;


            //----------------------------------------
            //  月表記ボタンを設定する

            int	iTxtPosX = 0;
            int	iTxtPosY = 0;

            // The caption spans three columns, from x 4 to 73, which is exactly where the
            // previous-year button starts, so the two areas do not overlap.
            int	iTxtWidth  = iW_CalCell*3;
            int	iTxtHeight = iH_CalCell;

            String	strMonthText = dtFirstDate.Year.ToString() + "年　" + dtFirstDate.Month.ToString() + "月";

            CalCell_Month	cellMonth = new CalCell_Month();
            cellMonth.mSetText( strMonthText );

            cellMonth.mSetIndex( iIndex++ );
            cellMonth.mSetDimensions(
                (iW_Padding + iTxtPosX) * fScaleW, (iH_Padding + iTxtPosY) * fScaleH,
                iTxtWidth * fScaleW, iTxtHeight * fScaleH );

            CalCells.mAddDataToTail( cellMonth );


            //----------------------------------------
            //  操作ボタンを設定する

            int	iBtn_Width  = iW_CalCell;
            int	iBtn_Height = iH_CalCell;
            // Year buttons use the row height as their width, so they are 15 by 15 squares.
            int	iBtnYr_Width  = iH_CalCell;
            int	iBtnYr_Height = iH_CalCell;

            // Buttons sit in the caption row: previous year at x 73 to 88, previous month at 88 to
            // 111, next month at 126 to 149 and next year at 149 to 164, all inside the 165-unit
            // inner edge.
            int	iBtnPrvYrPosX = 73;
            int	iBtnPrvYrPosY = iH_Padding;
            int	iBtnPrvMoPosX = iBtnPrvYrPosX + iBtnYr_Width;
            int	iBtnPrvMoPosY = iH_Padding;
            int	iBtnNxtMoPosX = 126;
            int	iBtnNxtMoPosY = iH_Padding;
            int	iBtnNxtYrPosX = iBtnNxtMoPosX + iBtn_Width;
            int	iBtnNxtYrPosY = iH_Padding;

            CalCell_OpButton	cellOpPrevMonth = new CalCell_OpButton();
            cellOpPrevMonth.mSetOp( OpKind.PreviousMonth, MelriTix.Properties.Resources.PrevMonth );
            cellOpPrevMonth.mSetIndex( iIndex++ );
            cellOpPrevMonth.mSetDimensions(
                iBtnPrvMoPosX * fScaleW, iBtnPrvMoPosY * fScaleH,
                iBtn_Width * fScaleW, iBtn_Height * fScaleH );

            CalCells.mAddDataToTail( cellOpPrevMonth );

            CalCell_OpButton	cellOpNextMonth = new CalCell_OpButton();
            cellOpNextMonth.mSetOp( OpKind.NextMonth, MelriTix.Properties.Resources.NextMonth );
            cellOpNextMonth.mSetIndex( iIndex++ );
            cellOpNextMonth.mSetDimensions(
                iBtnNxtMoPosX * fScaleW, iBtnNxtMoPosY * fScaleH,
                iBtn_Width * fScaleW, iBtn_Height * fScaleH );

            CalCells.mAddDataToTail( cellOpNextMonth );

            CalCell_OpButton	cellOpPrevYear = new CalCell_OpButton();
            cellOpPrevYear.mSetOp( OpKind.PreviousYear, MelriTix.Properties.Resources.PrevYear );
            cellOpPrevYear.mSetIndex( iIndex++ );
            cellOpPrevYear.mSetDimensions(
                iBtnPrvYrPosX * fScaleW, iBtnPrvYrPosY * fScaleH,
                iBtnYr_Width * fScaleW, iBtnYr_Height * fScaleH );

            CalCells.mAddDataToTail( cellOpPrevYear );

            CalCell_OpButton	cellOpNextYear = new CalCell_OpButton();
            cellOpNextYear.mSetOp( OpKind.NextYear, MelriTix.Properties.Resources.NextYear );
            cellOpNextYear.mSetIndex( iIndex++ );
            cellOpNextYear.mSetDimensions(
                iBtnNxtYrPosX * fScaleW, iBtnNxtYrPosY * fScaleH,
                iBtnYr_Width * fScaleW, iBtnYr_Height * fScaleH );

            CalCells.mAddDataToTail( cellOpNextYear );


            
            //----------------------------------------
            //  曜日ボタンを設定する

            for( int i=0; i<7; i++ ) {
                int iDayPosX = iW_Padding + iW_CalCell * i;
                // The header row sits one row below the top border: 4 + 15 = 19.
                int iDayPosY = 19;

                int iDayWidth = iW_CalCell;
                int iDayHeight = iH_CalCell;

                String strDayOfWeek = "";
                int iTextColor = 0x000000;

                // Column 0 is Sunday, which matches the numbering of iOffsetDay below; only Sunday
                // gets its own text colour.
                switch( i ) {
                    case 0:
                        strDayOfWeek = "日";
                        iTextColor = 0xFF4040;
                        break;
                    case 1:
                        strDayOfWeek = "月";
                        break;
                    case 2:
                        strDayOfWeek = "火";
                        break;
                    case 3:
                        strDayOfWeek = "水";
                        break;
                    case 4:
                        strDayOfWeek = "木";
                        break;
                    case 5:
                        strDayOfWeek = "金";
                        break;
                    case 6:
                        strDayOfWeek = "土";
                        break;
                }

                CalCell_DayOfWeek	cellDayOfWeek = new CalCell_DayOfWeek();
                cellDayOfWeek.mSetDayOfWeek( strDayOfWeek, iTextColor );

                cellDayOfWeek.mSetIndex( iIndex++ );
                cellDayOfWeek.mSetDimensions(
                    iDayPosX * fScaleW, iDayPosY * fScaleH,
                    iDayWidth * fScaleW, iDayHeight * fScaleH );

                CalCells.mAddDataToTail( cellDayOfWeek );
            }


            //----------------------------------------
            //  何曜日が一日目か調べて外に出しておく

            int iOffsetDay = 0;

            // The weekday of day 1 gives the number of leading cells taken by the previous month,
            // Sunday = 0 through Saturday = 6.
            switch( dtFirstDate.DayOfWeek ) {
                case DayOfWeek.Sunday:
                    iOffsetDay = 0;
                    break;
                case DayOfWeek.Monday:
                    iOffsetDay = 1;
                    break;
                case DayOfWeek.Tuesday:
                    iOffsetDay = 2;
                    break;
                case DayOfWeek.Wednesday:
                    iOffsetDay = 3;
                    break;
                case DayOfWeek.Thursday:
                    iOffsetDay = 4;
                    break;
                case DayOfWeek.Friday:
                    iOffsetDay = 5;
                    break;
                case DayOfWeek.Saturday:
                    iOffsetDay = 6;
                    break;
            }


            //----------------------------------------
            //  日付ボタンを設定する

            for( int i=0; i<42; i++ ) {
                int iColumn = i%7;
                int iLine = i/7;

                int iCellPosX = iW_Padding + iW_CalCell * iColumn;
                int iCellPosY = iH_Padding + ( iH_CalCell * ( iLine + 2 ) );

                int iCellWidth = iW_CalCell;
                int iCellHeight = iH_CalCell;

                // If the month starts on a Wednesday, the offset is 3, so cells 0 to 2 hold the
                // last three days of the previous month and cell 3 holds day 1.
                DateTime dtDate = dtFirstDate.AddDays( i - iOffsetDay );

                MonthKind mkMonthKind;

                // Leading cells are previous month; after day 1, the first change of month marks
                // the trailing next-month cells.
                if( ( i - iOffsetDay ) < 0 ) {
                    mkMonthKind = MonthKind.PreviousMonth;
                }
                else
                {
                    if( dtDate.Month != dtFirstDate.Month ) {
                        mkMonthKind = MonthKind.NextMonth;
                    }
                    else
                    {
                        mkMonthKind = MonthKind.MainMonth;
                    }
                }

                // Selection is rebuilt from the store every time, so highlights survive month
                // changes and reflect outside edits when the calendar is rebuilt.
                bool bIsExclusionDate = Exclusions.mGetIsExclusionDate( dtDate );

                CalCell_Date		cellDate = new CalCell_Date();
                cellDate.mSetDate( dtDate, mkMonthKind );

                cellDate.mSetSelected( bIsExclusionDate );

                cellDate.mSetIndex( iIndex++ );
                cellDate.mSetDimensions(
                    iCellPosX * fScaleW, iCellPosY * fScaleH,
                    iCellWidth * fScaleW, iCellHeight * fScaleH );

                CalCells.mAddDataToTail( cellDate );
            }


            CalCells.mSortAndOptimizeData();

            return RET.S;
        }

        
        /// <summary>
        /// Only the year is checked. An early year snaps to January of the minimum year and a late
        /// year to December of the maximum year; for example, PreviousYear from January 1960 gives
        /// 1959, which becomes January 1960. The rebuild runs before the field is updated, and it
        /// uses the clamped date.
        /// </summary>
        private int _mSetCalendarMonth( DateTime dtNewMonthDate )
        {
            //----------------------------------------
            //  チェック・調整もしておく

            if( dtNewMonthDate.Year < iMIN_YEAR ) {
                dtNewMonthDate = new DateTime( iMIN_YEAR, 1, 1 );
            }
            else
            if( iMAX_YEAR < dtNewMonthDate.Year ) {
                dtNewMonthDate = new DateTime( iMAX_YEAR, 12, 1 );
            }

            _mCreateCalendar( dtNewMonthDate );

            this.dtCurrentFirstDate = dtNewMonthDate;

            return RET.S;
        }


        /// <summary>
        /// Shown-month days toggle in place, both in the cell and in the store, without a rebuild.
        /// Clicking a neighbouring-month day instead moves one month in that direction, which
        /// rebuilds every cell.
        /// </summary>
        private int _mClicked_DateCell( ICalCell cell )
        {
            CalCell_Date dateCell = (CalCell_Date)cell;
            MonthKind mkMonthKind = dateCell.mGetMonthKind();

            if( mkMonthKind == MonthKind.MainMonth ) {
                if( !dateCell.mGetSelected() ) {
                    dateCell.mSetSelected( true );
                    Exclusions.mSetExclusionDate( dateCell.mGetDate() );
                }
                else
                {
                    dateCell.mSetSelected( false );
                    Exclusions.mResetExclusionDate( dateCell.mGetDate() );
                }
            }
            else
            if( mkMonthKind == MonthKind.PreviousMonth ) {
                _mSetCalendarMonth( dtCurrentFirstDate.AddMonths( -1 ) );
            }
            else
            if( mkMonthKind == MonthKind.NextMonth ) {
                _mSetCalendarMonth( dtCurrentFirstDate.AddMonths( 1 ) );
            }
            else
            {
                Debug.mWriteComment( Debug.enSpace.Log, "OriginalCalendar._mClicked_DateCell mkMonthKind error. " );
            }

            return RET.S;
        }

        /// <summary>
        /// Month buttons step by 1 month and year buttons by 12, each through the year clamp.
        /// </summary>
        private int _mClicked_OpCell( ICalCell cell )
        {
            CalCell_OpButton	opBtnCell = (CalCell_OpButton)cell;

            OpKind	okOpKind = opBtnCell.mGetOpKind();

            if( okOpKind == OpKind.PreviousMonth ) {
                _mSetCalendarMonth( dtCurrentFirstDate.AddMonths( -1 ) );
            }
            else
            if( okOpKind == OpKind.NextMonth ) {
                _mSetCalendarMonth( dtCurrentFirstDate.AddMonths( 1 ) );
            }
            else
            if( okOpKind == OpKind.PreviousYear ) {
                _mSetCalendarMonth( dtCurrentFirstDate.AddMonths( -12 ) );
            }
            else
            if( okOpKind == OpKind.NextYear ) {
                _mSetCalendarMonth( dtCurrentFirstDate.AddMonths( 12 ) );
            }

            return RET.S;
        }


        /// <summary>
        /// Must run before the first draw, because it builds the cells from the current PictureBox
        /// size; until then mDraw only clears the box.
        /// </summary>
        public int mPrepare()
        {
            _mSetCalendarMonth( dtCurrentFirstDate );
            eRequireDraw();
            return RET.S;
        }

        /// <summary>
        /// Rebuilds the same month so that exclusion changes and a new PictureBox size take effect.
        /// </summary>
        public int mUpdateCalendar()
        {
            _mSetCalendarMonth( dtCurrentFirstDate );
            eRequireDraw();
            return RET.S;
        }

        /// <summary>
        /// Clears the whole box to white, then lets each cell paint itself in list order. An
        /// exception is logged and swallowed, so a failed cell leaves the rest of the list undrawn.
        /// </summary>
        public int mDraw( System.Drawing.Graphics g )
        {
            try {
                g.Clear( System.Drawing.Color.White );

                DataIndexNd Node = null;
                CalCells.mGetListHeadHdr( ref Node );
                while( ( Node != null ) ) {
                    ((ICalCell)Node.Data).mDrawCell( g );
                    Node.mGetNext( ref Node );
                }
            } catch( Exception ex ) {
                Debug.mWriteComment( Debug.enSpace.Log, "OriginalCalendar.mDraw error -> " + ex.Message );
            }

            return RET.S;
        }

        /// <summary>
        /// Takes the first cell whose half-open area contains the point. Date cells act only on
        /// MouseClick and buttons only on MouseDown. A hit on any cell, even one that is ignored or
        /// gets the wrong click kind, still raises eRequireDraw; a click that hits no cell does
        /// not.
        /// </summary>
        public int mClicked( int iX, int iY, CalClickKind clickKind )
        {
            int iRet = RET.S;

            ICalCell pointedCell = null;

            DataIndexNd Node = null;
            CalCells.mGetListHeadHdr( ref Node );
            while( ( Node != null ) ) {
                ICalCell iCell = (ICalCell)Node.Data;

                if( iCell.mIsPointed( iX, iY ) ) {
                    pointedCell = iCell;
                    break;
                }
                Node.mGetNext( ref Node );
            }

            if( pointedCell == null ) {
                return RET.S;
            }

            CalCellKind cellKind = pointedCell.mGetCellKind();

            if( cellKind == CalCellKind.Date ) {
                if( clickKind == CalClickKind.MouseClick ) {
                    iRet = _mClicked_DateCell( pointedCell );
                }
            }
            else
            if( cellKind == CalCellKind.OpButton ) {
                if( clickKind == CalClickKind.MouseDown ) {
                    iRet = _mClicked_OpCell( pointedCell );
                }
            }

            if( iRet == RET.S ) {
                eRequireDraw();
            }

            return RET.S;
        }

        //======================================================================
        //==========         クラス定義終端         ============================
        //======================================================================
    }
}
