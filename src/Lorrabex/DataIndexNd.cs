/*
 * One position of a DataStructureNd list, holding a node and a link to the next position, which
 * DataStructureNd resets after each append, insert, sort or single removal.
 */
namespace Lorrabex
{
    /// <summary>
    /// DataStructureNd のリスト上の位置。Data がその位置のノード。
    /// </summary>
    public class DataIndexNd
    {
        public IDataNodeNd Data;

        /// <summary>
        /// Assigned by DataStructureNd when it relinks; null at the tail.
        /// </summary>
        internal DataIndexNd Next;

        internal DataIndexNd(IDataNodeNd InData)
        {
            Data = InData;
            Next = null;
        }

        /// <summary>
        /// 次の位置を返す。最後の位置の次は null。
        /// </summary>
        /// <returns>次があれば0、最後なら1</returns>
        public int mGetNext(ref DataIndexNd NextIndex)
        {
            NextIndex = Next;
            return (NextIndex != null) ? 0 : 1;
        }
    }
}
