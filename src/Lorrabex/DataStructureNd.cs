/*
 * Keeps IDataNodeNd nodes in a List of DataIndexNd positions and, after appending, inserting,
 * sorting or removing one node, relinks every position's Next so callers can walk from
 * mGetListHeadHdr with mGetNext. Nodes can be appended in any order, inserted at their sorted
 * place with an equal-ranked node overwritten, or sorted later. Lookup and delete match by
 * mCompareIndex returning 0, not by reference. Methods answer 0 for success and 1 for empty or not
 * found.
 */
using System.Collections.Generic;
using System.Linq;

namespace Lorrabex
{
    /// <summary>
    /// IDataNodeNd を並べて持つリスト。並び順は各ノードの mCompareIndex で決まる。
    /// </summary>
    public class DataStructureNd
    {
        /// <summary>
        /// The order of this list is the walk order; the Next fields agree with it only after
        /// _mRelink.
        /// </summary>
        private List<DataIndexNd> lstNodes = new List<DataIndexNd>();

        public DataStructureNd()
        {
        }

        /// <summary>
        /// コピー元の各ノードを mCopyInstance で複製して同じ順に持つ。
        /// </summary>
        public DataStructureNd(DataStructureNd Object)
        {
            foreach (DataIndexNd node in Object.lstNodes)
            {
                // The cast throws InvalidCastException if mCopyInstance returns an object that is
                // not an IDataNodeNd.
                mAddDataToTail((IDataNodeNd)node.Data.mCopyInstance());
            }
        }

        public int mGetDataNum()
        {
            return lstNodes.Count;
        }

        /// <summary>
        /// 先頭の位置を返す。空なら null。
        /// </summary>
        /// <returns>先頭があれば0、空なら1</returns>
        public int mGetListHeadHdr(ref DataIndexNd Head)
        {
            // An empty list gives Head null and returns 1.
            Head = (lstNodes.Count > 0) ? lstNodes[0] : null;
            return (Head != null) ? 0 : 1;
        }

        public int mAddDataToTail(IDataNodeNd InData)
        {
            lstNodes.Add(new DataIndexNd(InData));
            _mRelink();
            return 0;
        }

        /// <summary>
        /// 並び順の位置に挿入する。同じ順位のノードがあればそれを上書きする。
        /// </summary>
        public int mAddDataWithSortOW(IDataNodeNd InData)
        {
            int i = 0;
            // Linear scan for the first node not ranked before InData; e.g. with ranks 1, 3, 5 and
            // a new node of rank 4 the scan stops at i = 2, so the new node goes between 3 and 5.
            while (i < lstNodes.Count && lstNodes[i].Data.mCompareIndex(InData) < 0)
            {
                i++;
            }

            if (i < lstNodes.Count && lstNodes[i].Data.mCompareIndex(InData) == 0)
            {
                // Only Data of the existing position is replaced; the DataIndexNd and its Next
                // stay, so no relink is needed.
                lstNodes[i].Data = InData;
            }
            else
            {
                // When i equals Count, Insert appends at the tail.
                lstNodes.Insert(i, new DataIndexNd(InData));
                _mRelink();
            }
            return 0;
        }

        /// <summary>
        /// mCompareIndex の順に並べ直す。同じ順位のノードは元の順を保つ。
        /// </summary>
        public int mSortAndOptimizeData()
        {
            // OrderBy is a stable sort, so equal-ranked nodes keep their earlier order; duplicates
            // are kept, and the list is rebuilt from the same DataIndexNd objects.
            lstNodes = lstNodes.OrderBy(node => node.Data, Comparer<IDataNodeNd>.Create((a, b) => a.mCompareIndex(b))).ToList();
            _mRelink();
            return 0;
        }

        /// <summary>
        /// mSortAndOptimizeData() と同じ。iReserve は並べ方に関わらない。
        /// </summary>
        public int mSortAndOptimizeData(int iReserve)
        {
            return mSortAndOptimizeData();
        }

        /// <summary>
        /// Key と同じ順位のノードを削除する。
        /// </summary>
        /// <returns>削除したら0、見つからなければ1</returns>
        public int mDeleteData(IDataNodeNd Key)
        {
            // When several nodes share Key's rank, only the first in list order is found and
            // removed.
            int i = _mFind(Key);
            if (i < 0)
            {
                return 1;
            }
            lstNodes.RemoveAt(i);
            _mRelink();
            return 0;
        }

        /// <summary>
        /// Key と同じ順位のノードを返す。
        /// </summary>
        /// <returns>見つかれば0、見つからなければ1</returns>
        public int mGetDataHdr(IDataNodeNd Key, ref IDataNodeNd Found)
        {
            int i = _mFind(Key);
            if (i < 0)
            {
                // On a miss Found keeps the value the caller passed in.
                return 1;
            }
            Found = lstNodes[i].Data;
            return 0;
        }

        public int mDeleteAllData()
        {
            // No relink: a DataIndexNd a caller still holds keeps its old Next chain.
            lstNodes.Clear();
            return 0;
        }

        private int _mFind(IDataNodeNd Key)
        {
            // FindIndex gives -1 when no node matches, which the callers test as i < 0.
            return lstNodes.FindIndex(node => node.Data.mCompareIndex(Key) == 0);
        }

        private void _mRelink()
        {
            // Each position points to the one after it and the last to null; e.g. three positions
            // give 0 to 1, 1 to 2, 2 to null.
            for (int i = 0; i < lstNodes.Count; i++)
            {
                lstNodes[i].Next = (i + 1 < lstNodes.Count) ? lstNodes[i + 1] : null;
            }
        }
    }
}
