/*
 * Navigation button cell that pairs an OpKind with an icon bitmap. mDrawCell only paints the icon
 * stretched into the cell rectangle. OriginalCalendar reads mGetOpKind on MouseDown to decide how
 * many months to move.
 */
using System;

using Lorrabex;
using Lorrabex.Tools;

namespace MelriTix.OriginalCalendar
{
    internal class CalCell_OpButton : CalCell, ICalCell
    {

        ///======================================================================
        ///
        ///
        ///         フィールド変数定義部
        ///
        ///
        ///======================================================================

        OpKind	okOpKind;

        /// <summary>
        /// Only a reference is held: copies share the same Bitmap, and this class never disposes
        /// it.
        /// </summary>
        System.Drawing.Bitmap bmpOpIcon;

        ///======================================================================
        ///
        ///
        ///         コンストラクタ・メソッド定義部
        ///
        ///
        ///======================================================================

        public CalCell_OpButton()
        {
            mInitialize();
        }

        public CalCell_OpButton( CalCell_OpButton Object )
        {
            mCopy( Object );
        }

        public override void mCopy( CalCell Object )
        {
            // The cast routes to the typed overload; any other cell type throws
            // InvalidCastException.
            mCopy( (CalCell_OpButton)Object );
        }

        public void mCopy( CalCell_OpButton Object )
        {
            base.mCopy( Object );

            okOpKind = Object.okOpKind;
            bmpOpIcon = Object.bmpOpIcon;
        }

        public override void mInitialize()
        {
            base.mInitialize();

            okOpKind = OpKind.NextMonth;
            // With no icon, mDrawCell draws nothing, yet the area still responds to hit tests.
            bmpOpIcon = null;
        }
        public override void mCopyData( IDataNodeNd Original )
        {
            mCopy( (CalCell_OpButton)Original );
        }

        public override object mCreateNewInstance()
        {
            return new CalCell_OpButton();
        }

        public override object mCopyInstance()
        {
            return new CalCell_OpButton( this );
        }


        public CalCellKind mGetCellKind()
        {
            return CalCellKind.OpButton;
        }

        public int mDrawCell( System.Drawing.Graphics g )
        {
            // Float bounds are truncated to whole pixels; for example, an x of 88.6 is drawn at
            // 88.
            if( bmpOpIcon != null ) {
                g.DrawImage( bmpOpIcon,
                    new System.Drawing.Rectangle(
                        (int)fPosX, (int)fPosY, (int)fWidth, (int)fHeight ) );
            }
            return RET.S;
        }

        public bool mIsPointed( int iPointX, int iPointY )
        {
            if( ( this.fPosX <= iPointX ) && ( iPointX < this.fPosX + this.fWidth ) &&
                ( this.fPosY <= iPointY ) && ( iPointY < this.fPosY + this.fHeight ) ) {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Sets the action and its icon together; OriginalCalendar passes bitmaps from the project
        /// resources.
        /// </summary>
        public int mSetOp( OpKind okInOpKind, System.Drawing.Bitmap bmpInOpIcon )
        {
            this.okOpKind = okInOpKind;
            this.bmpOpIcon = bmpInOpIcon;
            return RET.S;
        }

        public OpKind mGetOpKind()
        {
            return this.okOpKind;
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
