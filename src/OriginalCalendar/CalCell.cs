/*
 * Base layout record for calendar cells: an ordering index plus a position and size already scaled
 * to the PictureBox, together with the IDataNodeNd copy and instance hooks. Subclasses add their
 * own content and override the virtual hooks, so a copy or new instance keeps the subclass type.
 */
using System;

using Lorrabex;
using Lorrabex.Tools;

namespace MelriTix.OriginalCalendar
{
    internal class CalCell : IDataNodeNd
    {

        ///======================================================================
        ///
        ///
        ///         フィールド変数定義部
        ///
        ///
        ///======================================================================

        protected int iIndex;

        /// <summary>
        /// Position and size are set together by mSetDimensions; subclass hit tests treat the area
        /// as half-open, from fPosX up to but not including fPosX + fWidth.
        /// </summary>
        protected float fPosX;

        protected float fPosY;

        protected float fWidth;

        protected float fHeight;

        ///======================================================================
        ///
        ///
        ///         コンストラクタ・メソッド定義部
        ///
        ///
        ///======================================================================

        public CalCell()
        {
            mInitialize();
        }

        public CalCell( CalCell Object )
        {
            mCopy( Object );
        }

        public virtual void mCopy( CalCell Object )
        {
            this.iIndex = Object.iIndex;

            this.fPosX = Object.fPosX;
            this.fPosY = Object.fPosY;

            this.fWidth = Object.fWidth;
            this.fHeight = Object.fHeight;
        }

        public virtual void mInitialize()
        {
            iIndex = 0;

            fPosX = 0.0f;
            fPosY = 0.0f;

            fWidth  = 0.0f;
            fHeight = 0.0f;
        }

        /// <summary>
        /// Orders nodes by iIndex only, returning -1, 0 or 1; the cast throws InvalidCastException
        /// if the other node is not a CalCell.
        /// </summary>
        public virtual int mCompareIndex( IDataNodeNd CompareTo )
        {
            CalCell Compare = (CalCell)CompareTo;

            if( this.iIndex  <  Compare.iIndex ) {
                return -1;
            }
            if( this.iIndex  >  Compare.iIndex ) {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Routes through the virtual mCopy, so a subclass's own fields are copied as well.
        /// </summary>
        public virtual void mCopyData( IDataNodeNd Original )
        {
            mCopy( (CalCell)Original );
        }

        public virtual object mCreateNewInstance()
        {
            return new CalCell();
        }

        public virtual object mCopyInstance()
        {
            return new CalCell( this );
        }


        public int mSetIndex( int iInIndex )
        {
            this.iIndex = iInIndex;
            return RET.S;
        }

        public int mSetDimensions( float fInPosX, float fInPosY, float fInWidth, float fInHeight )
        {
            this.fPosX = fInPosX;
            this.fPosY = fInPosY;
            this.fWidth = fInWidth;
            this.fHeight = fInHeight;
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
