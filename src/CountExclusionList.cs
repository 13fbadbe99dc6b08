/*
 * Keeps a title and a list of excluded dates, answers whether a date is excluded, and counts
 * elapsed or remaining days with those dates taken out. Dates go one at a time into a
 * DataStructureNd of CountExclusion items, and the list is re-sorted after each add and after
 * loading; mConfirmEqual's pairwise walk relies on that order. Saving builds an XML document
 * through _mGetXmlElement. Loading parses into a scratch instance with _mSetFromXmlElement and
 * copies it in with mCopy only when parsing succeeds. mLoadFromFile and mSaveToFile return 0 on
 * success and a non-zero code on failure instead of throwing.
 */
using System;
using System.Xml;
using Lorrabex;
using Lorrabex.Tools;
using Lorrabex.Tools.XMLToolsAdv;

namespace MelriTix
{
    public class CountExclusionList : ICountExclusionDateSelect
    {
        private string strTitle;
        /// <summary>
        /// Holds CountExclusion items. Every method other than the constructors assumes it is
        /// non-null; mInitialize guarantees that, and mCopy keeps it as long as the source's list
        /// is non-null.
        /// </summary>
        private DataStructureNd dtExclusions;

        /// <summary>
        /// Element and attribute names of the saved XML. Reading matches these exact strings, so
        /// changing one stops files written with the old names from loading. Version_01 is the only
        /// version _mSetFromXmlElement accepts.
        /// </summary>
        private static class XmlId
        {
            public const string LB_Root = "AnzenExclsionDates";

            public const string VersionID = "version";
            public const string Version_01 = "0001";

            public const string LB_ExTitle = "ExTitle";
            public const string ID_ext = "ext";

            public const string LB_Ex = "Ex";
        }

        public CountExclusionList()
        {
            this.dtExclusions = null;
            this.mInitialize();
        }

        public CountExclusionList(CountExclusionList Object)
        {
            this.dtExclusions = null;
            this.mCopy(Object);
        }

        /// <summary>
        /// Replaces this object's title and list with the source's. A new DataStructureNd is built
        /// from the source's list, so the two objects do not share a list container. When the
        /// source's list is null, this one is left null.
        /// </summary>
        public virtual void mCopy(CountExclusionList Object)
        {
            this.strTitle = Object.strTitle;
            if (this.dtExclusions != null)
            {
                this.dtExclusions = null;
            }
            if (Object.dtExclusions != null)
            {
                this.dtExclusions = new DataStructureNd(Object.dtExclusions);
            }
        }

        /// <summary>
        /// Resets to an empty title and a fresh, empty list. mResetAll and _mSetFromXmlElement also
        /// use it to clear old content.
        /// </summary>
        public virtual void mInitialize()
        {
            this.strTitle = "";
            if (this.dtExclusions != null)
            {
                this.dtExclusions = null;
            }
            this.dtExclusions = new DataStructureNd();
        }

        /// <summary>
        /// Two lists are equal when their titles match, their item counts match and their items
        /// compare equal position by position. The same dates in a different order would count as
        /// different; the sort on every add and load keeps the order consistent.
        /// </summary>
        public bool mConfirmEqual(CountExclusionList Object)
        {
            if (this.strTitle != Object.strTitle)
            {
                return false;
            }

            // Checking the counts first is what lets the loop advance ptr2 without its own null
            // test.
            if (this.dtExclusions.mGetDataNum() != Object.dtExclusions.mGetDataNum())
            {
                return false;
            }

            DataIndexNd ptr1 = null;
            DataIndexNd ptr2 = null;

            this.dtExclusions.mGetListHeadHdr(ref ptr1);
            Object.dtExclusions.mGetListHeadHdr(ref ptr2);

            CountExclusion excl1 = null, excl2 = null;
            while (ptr1 != null)
            {
                excl1 = (CountExclusion)ptr1.Data;
                excl2 = (CountExclusion)ptr2.Data;

                if (excl1.mConfirmEqual(excl2) == false)
                {
                    return false;
                }

                ptr1.mGetNext(ref ptr1);
                ptr2.mGetNext(ref ptr2);
            }

            return true;
        }


        // countdown
        public int mGetExcludedCount(DateTime dtStart, DateTime dtCurrent, bool bIsCountDown)
        {
            // Days are counted from dtStart's hour of day rather than from midnight. Both times
            // are shifted back by that many hours and truncated to a date, so each exclusion date
            // removes one whole day from the span. Count-up floors the elapsed time minus the
            // exclusions inside [start day, current day). Count-down takes the time from dtCurrent
            // to dtStart, subtracts the exclusions inside (current day, start day], and rounds up.
            int iHour = dtStart.Hour;
            DateTime dtStartZero = dtStart - new TimeSpan(iHour, 0, 0);
            DateTime dtCurrentZero = dtCurrent - new TimeSpan(iHour, 0, 0);

            // Truncating the shifted values gives the day each time falls in. For example, with
            // dtStart at 09:00, a dtCurrent at 08:00 three calendar days later shifts to 23:00 two
            // days after the start day, so it belongs to start day plus 2.
            DateTime dtStartZeroDay = new DateTime(dtStartZero.Year, dtStartZero.Month, dtStartZero.Day);
            DateTime dtCurrentZeroDay = new DateTime(dtCurrentZero.Year, dtCurrentZero.Month, dtCurrentZero.Day);


            int iExDays = 0;
            if (bIsCountDown == false)
            {
                int iCountBelowStart = 0;
                int iCountBelowCurrent = 0;

                DataIndexNd ptr = null;
                this.dtExclusions.mGetListHeadHdr(ref ptr);
                while (ptr != null)
                {
                    DateTime dtExcl = ((CountExclusion)ptr.Data).mGetExclusionDate();
                    // Strict "<" in both tests makes the difference of the two counts the number
                    // of exclusions in [start day, current day). Example: start at 09:00 on day D,
                    // current at 08:00 on D+3, D+1 excluded. Elapsed time is 2 days 23 h; minus 1
                    // day gives 1 day 23 h, which floors to 1.
                    if (dtExcl < dtStartZeroDay)
                    {
                        iCountBelowStart++;
                    }
                    if (dtExcl < dtCurrentZeroDay)
                    {
                        iCountBelowCurrent++;
                    }

                    ptr.mGetNext(ref ptr);
                }

                TimeSpan tsCountTotal = dtCurrent - dtStart;
                TimeSpan tsExTotal = new TimeSpan(iCountBelowCurrent - iCountBelowStart, 0, 0, 0);
                TimeSpan tsExCount = tsCountTotal - tsExTotal;

                iExDays = (int)Math.Floor(tsExCount.TotalDays);

                Debug.mWriteComment(Debug.enSpace.Only_in_Debug, "CountExclusionList.mGetExcludedCount count(Up): "
                    + tsCountTotal.TotalDays.ToString()
                    + " exclu: " + tsExTotal.TotalDays.ToString()
                    + "excluded: " + iExDays.ToString()
                    );
            }
            else
            {
                int iCountBelowStart = 0;
                int iCountBelowCurrent = 0;

                DataIndexNd ptr = null;
                this.dtExclusions.mGetListHeadHdr(ref ptr);
                while (ptr != null)
                {
                    DateTime dtExcl = ((CountExclusion)ptr.Data).mGetExclusionDate();
                    // "<=" here counts exclusions in (current day, start day], so the current day
                    // is not removed but the target day is. Example: start at 09:00 on D+3,
                    // current at 10:00 on D, D+2 excluded. Remaining time is 2 days 23 h; minus 1
                    // day gives 1 day 23 h, which rounds up to 2.
                    if (dtExcl <= dtStartZeroDay)
                    {
                        iCountBelowStart++;
                    }
                    if (dtExcl <= dtCurrentZeroDay)
                    {
                        iCountBelowCurrent++;
                    }

                    ptr.mGetNext(ref ptr);
                }

                TimeSpan tsCountTotal = dtStart - dtCurrent;
                TimeSpan tsExTotal = new TimeSpan(iCountBelowStart - iCountBelowCurrent, 0, 0, 0);
                TimeSpan tsExCount = tsCountTotal - tsExTotal;

                iExDays = (int)Math.Ceiling(tsExCount.TotalDays);

                Debug.mWriteComment(Debug.enSpace.Only_in_Debug, "CountExclusionList.mGetExcludedCount count(Down): "
                    + tsCountTotal.TotalDays.ToString()
                    + " exclu: " + tsExTotal.TotalDays.ToString()
                    + "excluded: " + iExDays.ToString()
                    );
            }


            return iExDays;
        }

        /// <summary>
        /// Wraps the date in a CountExclusion, adds it and re-sorts the list. It always returns 0.
        /// </summary>
        public int mSetExclusionDate(DateTime dtDate)
        {
            CountExclusion exNew = new CountExclusion();
            exNew.mSetExclusionDate(dtDate);
            this.dtExclusions.mAddDataWithSortOW(exNew);

            // sort
            this.dtExclusions.mSortAndOptimizeData(20);

            return 0;
        }
        /// <summary>
        /// Removes the entry matching dtDate, using a probe CountExclusion to find it. A miss is
        /// only logged, and the method returns 0 either way.
        /// </summary>
        public int mResetExclusionDate(DateTime dtDate)
        {
            CountExclusion ex = new CountExclusion();
            ex.mSetExclusionDate(dtDate);
            if (this.dtExclusions.mDeleteData(ex) != 0)
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mResetExclusionDate Not found: " + dtDate.ToString());
            }
            return 0;
        }


        /// <summary>
        /// Looks the date up with a probe CountExclusion; mGetDataHdr returning 0 means a matching
        /// entry was found.
        /// </summary>
        public bool mGetIsExclusionDate(DateTime dtDate)
        {
            CountExclusion exDate = new CountExclusion();
            exDate.mSetExclusionDate(dtDate);

            IDataNodeNd dtExInList = null;
            if (this.dtExclusions.mGetDataHdr(exDate, ref dtExInList) == 0)
            {
                return true;
            }

            return false;
        }



        public int mSetTitle(string strInTitle)
        {
            this.strTitle = strInTitle;
            return 0;
        }

        public string mGetTitle()
        {
            return this.strTitle;
        }



        public int mResetAll()
        {
            this.mInitialize();
            return 0;

        }

        /// <summary>
        /// Writes the version attribute onto OutElem, then one title child, then one Ex child per
        /// exclusion in list order, each filled in by the CountExclusion itself. Exceptions are
        /// logged and rethrown, so mSaveToFile sees the failure.
        /// </summary>
        private int _mGetXmlElement(XmlDocument DocHdr, XmlElement OutElem)
        {
            try
            {

                XMLWrite.mAddAttribute(DocHdr, OutElem, XmlId.VersionID, XmlId.Version_01);
                XmlElement elem = XMLWrite.mAddChildElement(DocHdr, OutElem, XmlId.LB_ExTitle);
                XMLWrite.mAddAttribute(DocHdr, elem, XmlId.ID_ext, this.strTitle);

                XmlElement elemEx;
                DataIndexNd ptrDtEx = null;
                this.dtExclusions.mGetListHeadHdr(ref ptrDtEx);
                while (ptrDtEx != null)
                {
                    CountExclusion excl = (CountExclusion)ptrDtEx.Data;

                    elemEx = XMLWrite.mAddChildElement(DocHdr, OutElem, XmlId.LB_Ex);
                    excl.mGetXmlElement(DocHdr, elemEx);

                    ptrDtEx.mGetNext(ref ptrDtEx);
                }

            }
            catch (Exception ex)
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mGetXmlElement Error -> " + ex.Message);
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Anything is read only when the version attribute equals Version_01. Otherwise an
        /// XmlDataVersionException is thrown, logged by the catch below and rethrown, which lets
        /// mLoadFromFile return 2 instead of 1.
        /// </summary>
        private int _mSetFromXmlElement(XmlElement InElem)
        {
            try
            {
                string strVer = "";
                strVer = XMLRead.mGetXMLAttValue(InElem, XmlId.VersionID, strVer);

                if (strVer == XmlId.Version_01)
                {
                    // read data
                    this.mInitialize();

                    // The object has just been cleared, so the children alone define the result.
                    // Unknown element names are skipped, and a repeated title element overwrites
                    // the earlier one.
                    XmlElement elem = XMLRead.mGetFirstChild(InElem);
                    while (elem != null)
                    {
                        string eName = XMLRead.mGetXMLElementName(elem);

                        if (eName == XmlId.LB_ExTitle)
                        {
                            this.strTitle = XMLRead.mGetXMLAttValue(elem, XmlId.ID_ext, this.strTitle);
                        }
                        else if (eName == XmlId.LB_Ex)
                        {
                            CountExclusion excl = new CountExclusion();
                            excl.mSetFromXmlElement(elem);
                            // Items are appended in file order and sorted once after the loop,
                            // rather than sorted on each add as in mSetExclusionDate.
                            this.dtExclusions.mAddDataToTail(excl);
                        }

                        elem = XMLRead.mGetNextSibling(elem);
                    }
                    this.dtExclusions.mSortAndOptimizeData();
                }
                else
                {
                    Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mGetXmlElement Version error.");
                    throw new XmlDataVersionException("CountExclusionList : バージョンが異なります");
                }

            }
            catch (Exception ex)
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mSetFromXmlElement XML Error. ->" + ex.Message);
                throw;
            }

            return 0;
        }

        /// <summary>
        /// Returns 0 on success. It returns 1 when the file cannot be loaded as XML, when the root
        /// element name is not LB_Root, or when parsing fails, and 2 when the version is not
        /// supported.
        /// </summary>
        public int mLoadFromFile(string strFilePath)
        {
            XmlDocument xmlDoc = new XmlDocument();

            try
            {
                xmlDoc.Load(strFilePath);
            }
            catch (Exception ex)
            {
                Debug.mWriteComment(Debug.enSpace.Only_in_Debug, "CountExclusionList.mLoadFromFile Loading Error -> " + ex.Message);
                xmlDoc = null;
                return 1;
            }
            XmlElement elem = xmlDoc.DocumentElement;
            string eName = XMLRead.mGetXMLElementName(elem);
            if (eName == XmlId.LB_Root)
            {
                // Read into a new list, so a failure leaves this one as it was.
                CountExclusionList celRead = new CountExclusionList();
                try
                {
                    celRead._mSetFromXmlElement(elem);
                }
                catch (XmlDataVersionException ex)
                {
                    Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mLoadFromFile File version error -> " + ex.Message);
                    xmlDoc = null;
                    return 2; // Version Error.
                }
                catch (Exception ex)
                {
                    Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mLoadFromFile File loading error -> " + ex.Message);
                    xmlDoc = null;
                    return 1;
                }
                // Reached only when parsing succeeded. The copy replaces this object's title and
                // list in place, so anything holding a reference to this object sees the loaded
                // data.
                this.mCopy(celRead);
            }
            else
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mLoadFromFile RootNodeName is error -> " + eName);
                return 1;
            }

            xmlDoc = null;

            return 0;
        }

        /// <summary>
        /// Builds an XML document declared as UTF-8 with LB_Root as its root, creates the target
        /// folder if needed and writes the file. Each failing step is logged and returns 1; success
        /// returns 0.
        /// </summary>
        public int mSaveToFile(string strFilePath)
        {
            #region xml
            XmlDocument xmlDoc = new XmlDocument();

            XmlDeclaration newXmlDec = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            xmlDoc.AppendChild(newXmlDec);


            XmlElement rootElement = xmlDoc.CreateElement(XmlId.LB_Root);
            try
            {
                this._mGetXmlElement(xmlDoc, rootElement);
            }
            catch (Exception ex)
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mSaveToFile _mGetXmlElement error -> " + ex.Message);
                xmlDoc = null;
                return 1;
            }
            // The root is attached only after it has been filled, so a failed fill never reaches
            // the document.
            xmlDoc.AppendChild(rootElement);


            string strDirectory = FilePath.mGetDirectoryPathFromFilePath(strFilePath);

            System.IO.DirectoryInfo di;

            try
            {
                di = new System.IO.DirectoryInfo(strDirectory);
            }
            catch (Exception ex)
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mSaveToFile File saving error -> " + ex.Message);
                xmlDoc = null;
                return 1;
            }

            try
            {
                // DirectoryInfo.Create does nothing when the folder already exists, so saving into
                // an existing folder still proceeds.
                di.Create();
            }
            catch (Exception ex)
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mSaveToFile File saving error -> " + ex.Message);
                xmlDoc = null;
                return 1;
            }

            try
            {
                xmlDoc.Save(strFilePath);
            }
            catch (Exception ex)
            {
                Debug.mWriteComment(Debug.enSpace.With_Error, "CountExclusionList.mSaveToFile File saving error -> " + ex.Message);
                xmlDoc = null;
                return 1;
            }

            xmlDoc = null;
            #endregion


            return 0;
        }



    }
}
