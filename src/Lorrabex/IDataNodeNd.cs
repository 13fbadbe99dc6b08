/*
 * Contract for nodes held by DataStructureNd: mCompareIndex gives the rank used for sorting,
 * lookup and overwrite, and mCopyInstance serves its copy constructor.
 */
namespace Lorrabex
{
    /// <summary>
    /// DataStructureNd に格納するノードのインターフェース。
    /// </summary>
    public interface IDataNodeNd
    {
        /// <summary>
        /// 並び順の比較。自分が前なら負、同じなら0、後ろなら正。
        /// </summary>
        int mCompareIndex(IDataNodeNd CompareTo);

        void mCopyData(IDataNodeNd Original);

        object mCreateNewInstance();

        object mCopyInstance();
    }
}
