/*
 * Bundles a DataRow, a DataTable and a Userinfo so they can be passed around as one object. The
 * properties store and return the references they are given without copying them, so changes made
 * through one holder show up anywhere else the same row, table or user object is used.
 */
using System.Data;

namespace SystemVariable
{
    /// <summary>
    /// 树扩展类. 
    /// </summary>
    class TreeExpandsObject
    {
        DataRow vDataRow;
        DataTable vDataTable;
        Userinfo vUserinfo;
        public System.Data.DataRow DataRow_KM_E05
        {
            get { return vDataRow; }
            set { vDataRow = value; }
        }
        public System.Data.DataTable DataTable_KM_A02
        {
            get { return vDataTable; }
            set { vDataTable = value; }
        }
        public Userinfo UserInfo
        {
            get { return vUserinfo; }
            set { vUserinfo = value; }
        }

        /// <summary>
        /// Gives only the default type name, not the contents.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
