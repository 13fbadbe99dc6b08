/*
 * Holds one excluded date, orders exclusions by calendar day and writes the date to or reads it
 * from an XML attribute as its first eight characters. The copy constructor, mCopyData and
 * mCopyInstance all copy through mCopy, so a new field must be added there and in mConfirmEqual.
 */
using System;
using Lorrabex;
using Lorrabex.Tools;
using System.Xml;
using Lorrabex.Tools.XMLToolsAdv;

namespace MelriTix
{
    class CountExclusion : IDataNodeNd
    {
        private DateTime dtDate;

        private static class XmlId
        {
            public const string s_date = "dt";
        }

        public CountExclusion()
        {
        }

        public CountExclusion(CountExclusion Object)
        {
            this.mCopy(Object);
        }

        public virtual void mCopy(CountExclusion Object)
        {
            dtDate = Object.dtDate;
        }

        public virtual void mInitialize()
        {
            // mSetFromXmlElement calls this before every read.
            dtDate = new DateTime(2000, 12, 12);
        }

        public virtual int mCompareIndex(IDataNodeNd CompareTo)
        {
            // Any other node type makes this cast throw; only the day part is compared, so two
            // times on the same day return 0.
            CountExclusion cp = (CountExclusion)CompareTo;
            if (dtDate.Date < cp.dtDate.Date)
                return -1;
            if (dtDate.Date > cp.dtDate.Date)
                return 1;
            return 0;
        }

        public virtual void mCopyData(IDataNodeNd Original)
        {
            mCopy((CountExclusion)Original);
        }

        public virtual object mCreateNewInstance()
        {
            return new CountExclusion();
        }

        public virtual object mCopyInstance()
        {
            return new CountExclusion(this);
        }

        public bool mConfirmEqual(CountExclusion Object)
        {
            // Unlike mCompareIndex this compares the full DateTime, so two exclusions can sort as
            // 0 yet not be equal.
            if (dtDate != Object.dtDate)
                return false;
            return true;
        }

        public int mSetExclusionDate(DateTime dtInDate)
        {
            dtDate = dtInDate;
            return 0;
        }

        public DateTime mGetExclusionDate()
        {
            return dtDate;

        }

        public int mGetXmlElement(XmlDocument DocHdr, XmlElement OutElem)
        {
            try
            {
                string strExDate = MP.mGetTimeStringYYYYMMDDHHMMSS(dtDate);
                // Keeps the first eight characters of the formatted stamp, the YYYYMMDD part going
                // by the method name.
                if(strExDate.Length >= 8)
                {
                    strExDate = strExDate.Substring(0, 8);
                }
                XMLWrite.mAddAttribute(DocHdr, OutElem, XmlId.s_date, strExDate);
            }
            catch(Exception e)
            {
                Debug.mWriteComment(Debug.enSpace.SP_ER_INTRNL, "CountExclusion.mGetXmlElement Error -> " + e.Message);
                // The original message reaches only the debug log; callers get a generic
                // XmlException.
                throw new XmlException("CountExclusion.mGetXmlElement Error occured.");
            }

            return 0;
        }

        public int mSetFromXmlElement(XmlElement InElem)
        {
            try
            {
                this.mInitialize();
                string strExDate = "";

                strExDate = XMLRead.mGetXMLAttValue(InElem, XmlId.s_date, strExDate);
                MP.mGetDateTime(strExDate+"000000", ref dtDate);
            }
            catch(Exception e)
            {
                Debug.mWriteComment(Debug.enSpace.SP_ER_INTRNL, "CountExclusion.mSetFromXmlElement XML Error. ->" + e.Message);
                // Read errors return 2 instead of throwing, unlike mGetXmlElement.
                return 2;
            }

            return 0;
        }
    }
}
