/*
 * Holds a single shared instance that copies the keys and values of GlobalProperty into a new
 * two-column DataTable ("key", "value"). GetPublicProperty builds the table, then uses FindDataRow
 * to skip keys already present and Add_DataRow to append the rest. Each call returns a fresh
 * table, so later changes to GlobalProperty do not show in a table already returned. The method
 * returns null when GlobalProperty gives no key collection or when filling the table throws.
 */
using System.Collections.Generic;
using System.Data;
using PublicVariable;
namespace SystemVariable
{
    /// <summary>
    /// 全局属性类,作为单件不需要扩展.
    /// </summary>
    class GlobalPropertyVariable
    {
        /// <summary>
        /// The constructor is private, so an instance can only be obtained through GetIntance.
        /// </summary>
        private GlobalPropertyVariable()
        {
        }

        /// <summary>
        /// The instance is created on the first GetIntance call and reused after that.
        /// </summary>
        private static GlobalPropertyVariable vGlobalPropertyVariable;

        public static GlobalPropertyVariable GetIntance()
        {
            if (vGlobalPropertyVariable == null)
            {
                vGlobalPropertyVariable = new GlobalPropertyVariable();
            }
            return vGlobalPropertyVariable;
        }

        /// <summary>
        /// 创建选项缓存数据表。
        /// </summary>
        /// <returns>基础数据表。</returns>
        private DataTable CreateTable()
        {
            DataTable tbm = new DataTable("GlobalProperty");
            tbm.Columns.Add("key", typeof(string));
            tbm.Columns.Add("value", typeof(string));

            // Making "key" the primary key lets Rows.Find look up rows by key, and it makes the
            // table reject a second row with the same key.
            DataColumn[] pk = new DataColumn[1];
            pk[0] = tbm.Columns["key"];

            tbm.PrimaryKey = pk;
            return tbm;
        }
        /// <summary>
        /// 获取公共属性的值.
        /// </summary>
        public DataTable GetPublicProperty()
        {
            ICollection<string> keys =  GlobalProperty.GetInstance().GetKeys();
            if (keys != null) 
            {
                // A new table is built on each call, so callers get a snapshot rather than a live
                // view.
                DataTable vGlobalPropertyTable = CreateTable();
                try
                {
                    foreach (string key in keys)
                    {
                        // A key that appears twice in the collection keeps its first value,
                        // because the second lookup finds the row already there.
                        DataRow vRow = FindDataRow(vGlobalPropertyTable,key);
                        if (vRow == null)
                        {
                            // A null property value is listed as an empty text.
                            string value = System.Convert.ToString(GlobalProperty.GetInstance().GetPropertyValue(key));
                            Add_DataRow(vGlobalPropertyTable, key, value);
                        }
                    }
                    return vGlobalPropertyTable;
                }
                catch { }
            }
            return null;
        }

        private DataRow FindDataRow(DataTable vGlobalPropertyTable,string key) 
        {
            if (vGlobalPropertyTable != null) 
            {
               // Rows.Find relies on the primary key set in CreateTable and returns null when no
               // row matches.
               DataRow vRow= vGlobalPropertyTable.Rows.Find(key);
               if (vRow != null) {
                   return vRow;
               }
            }
            return null;
        }

        /// <summary>
        /// Returns the new row, or null if the table is null or adding fails; a duplicate key would
        /// make Rows.Add throw, and that error is caught here.
        /// </summary>
        private DataRow Add_DataRow(DataTable vGlobalPropertyTable, string key, string value) 
        {
            try
            {
                if (vGlobalPropertyTable != null) 
                {
                    DataRow vRow = vGlobalPropertyTable.NewRow();
                    vRow["key"] = key;
                    vRow["value"] = value;
                    vGlobalPropertyTable.Rows.Add(vRow);
                    return vRow;
                }
            }
            catch { }
            return null;
        }

    }
}
