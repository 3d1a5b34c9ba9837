/*
 * Keeps two in-memory DataTables for the current user and saves them to an XML file under a
 * per-user resource directory. The "SystemVariable" table holds variables and is keyed by xt_id,
 * blmc and app_code; the "KM_E05" table holds systems and is keyed by APP_CODE. The single
 * instance loads the file when it is built, merges server-supplied system lists and variable sets
 * into both tables, and serves lookups. Most lookups first find a KM_E05 row by xt_id, server
 * address (FWQDZ), server id (FWID), PORT and TYRZ_APP_CODE, then read that row's app_code
 * variables and resolve their values through GetRealValue. Server replies from DataCommunication
 * arrive as XML strings, and a null, blank or "ERROR"-containing reply counts as no data. Many
 * methods catch every exception and return null, false or nothing instead.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.IO;
using ClassDefine;
using Global;
using PublicVariable;
using System.Windows.Forms;
using DataCommunications;

namespace SystemVariable
{
    /// <summary>
    /// Singleton whose private constructor is called only from GetIntance, so every caller shares
    /// the same two cached tables.
    /// </summary>
    internal class SystemVariable
    {

        /// <summary>
        /// The one shared instance, created on the first GetIntance call.
        /// </summary>
        private static SystemVariable vSystemVariable;
       

        /// <summary>
        /// Full path of the per-user XML file that the constructor loads and that SavePrivateTable
        /// and Update write; it is set once in the constructor.
        /// </summary>
        private string vPrivateSystemVariablefilename;
        /// <summary>
        /// Under the static file lock, creates the resource directory and the user subdirectory if
        /// they are missing, then loads the cache. The subdirectory path is plain string
        /// concatenation with no separator inserted between the two parts.
        /// </summary>
        private SystemVariable()
        {
            lock (vFileLock)
            {
                if (!Directory.Exists(SystemConst.vUserResourceDir))
                {
                    Directory.CreateDirectory(SystemConst.vUserResourceDir);
                }
                if (!Directory.Exists(SystemConst.vUserResourceDir + StaticAttrible.YHM))
                {
                    Directory.CreateDirectory(SystemConst.vUserResourceDir + StaticAttrible.YHM);
                }
                vPrivateSystemVariablefilename = SystemConst.vUserResourceDir + StaticAttrible.YHM + "\\PrivateSystemVariable.xml";
                if (!File.Exists(vPrivateSystemVariablefilename))
                {
                    // File.Create returns an open stream; closing it at once releases the handle
                    // so LoadPrivateTable can read the file straight after.
                    File.Create(vPrivateSystemVariablefilename).Close();
                }
                // A newly created empty file has no root element, so ReadXml fails there and
                // LoadPrivateTable falls back to empty tables with keys.
                LoadPrivateTable(vPrivateSystemVariablefilename);
            }
        }

        /// <summary>
        /// Returns the shared instance and builds it on the first call, which also creates the
        /// directories and loads the user file.
        /// </summary>
        public static SystemVariable GetIntance()
        {
            if (vSystemVariable == null)
            {
                vSystemVariable = new SystemVariable();
            }
            return vSystemVariable;
        }

        /// <summary>
        /// Last value read from the "IsTempControlFrame" global property in CreateKm_e05DataSource;
        /// it keeps that value until a later read replaces it.
        /// </summary>
        bool tempflag = false;
        #region Event
        public event GetDataSourceData GetDataSourceData;
        public event GetSystemValue GetSystemValue;
        /// <summary>
        /// Raised by InitSystemTable and InitSystemVaribleSystemTable with a KM_E05 table for the
        /// handler to display.
        /// </summary>
        internal event FillTreeEventHandler FillTreeEvent;
        #endregion
        #region Attrible
        private DataSet v_SystemVariableDataSet;
        public DataSet SystemVariableDataSet
        {
            set { v_SystemVariableDataSet = value; }
            get { return v_SystemVariableDataSet; }
        }
        /// <summary>
        /// DataSet parsed from the latest system-list XML in InitSystemTable; FillTreeEvent
        /// receives its KM_E05 table, not the cached one.
        /// </summary>
        private DataSet v_SystemDataSet;
        /// <summary>
        /// Cache of variables for all systems, keyed by xt_id, blmc and app_code, so one variable
        /// name can exist once per system; LoadPrivateTable assigns it on every path.
        /// </summary>
        private DataTable v_AllSystemVariableTable;
        /// <summary>
        /// Cache of KM_E05 system rows keyed by APP_CODE; this is the table Rows.Find(appcode)
        /// searches throughout the class.
        /// </summary>
        private DataTable v_AllSystemTable;
        /// <summary>
        /// Set once the system list has been asked for, so CreateKm_e05DataSource fetches it from
        /// the server at most once while the cache is empty.
        /// </summary>
        private bool vIsGetKM_E05;
        public bool IsGetKM_E05
        {
            get { return vIsGetKM_E05; }
            set { vIsGetKM_E05 = value; }
        }
        #endregion
        #region Function
        #region Invoke - Function
        /// <summary>
        /// Merges a system list from the server into the cache and raises FillTreeEvent. With
        /// usable XML, Filters_SystemDataTable merges the server rows into v_AllSystemTable and
        /// returns the cached systems the server no longer lists. UpdateSystemVariableTable then
        /// deletes those systems and their variables. With null, blank or unparsable XML, the
        /// server table is built or kept and only the cached systems missing from it are copied in,
        /// so nothing is deleted.
        /// </summary>
        internal void InitSystemTable(string systemxml)
        {
            if (systemxml != null && systemxml.Trim() != "")
            {
                // A fresh DataSet on each call, so rows from an earlier call never carry over into
                // the table handed to FillTreeEvent.
                v_SystemDataSet = new DataSet();

                try
                {
                    v_SystemDataSet.ReadXml(new StringReader(systemxml));
                    // Gives KM_E05 every expected column and the APP_CODE key before the merge
                    // calls Rows.Find on it.
                    CreateOrSetting_SystemTable(ref v_SystemDataSet);
                    //最新的所有系统
                    DataTable cpSystemTable = Filters_SystemDataTable(v_SystemDataSet.Tables["KM_E05"], v_AllSystemTable);
                    //同步老系统的变量
                    UpdateSystemVariableTable(v_AllSystemTable, cpSystemTable, v_AllSystemVariableTable);
                }
                catch (Exception ex)
                {
                    // ReadXml may have failed partway, so the DataSet may hold a partial table;
                    // normalizing it here still leaves a keyed KM_E05 table for the copy loop
                    // below.
                    CreateOrSetting_SystemTable(ref v_SystemDataSet);
                    //最新的系统比老的系统多的系统
                    if (v_AllSystemTable != null)
                    {
                        foreach (DataRow vDataRow in v_AllSystemTable.Rows)
                        {
                            // Rows.Find(app_code) relies on the APP_CODE key that
                            // CreateOrSetting_SystemTable sets; a cached system whose code is
                            // already present is skipped, so the server's copy wins.
                            if (v_SystemDataSet.Tables["KM_E05"].Rows.Find(vDataRow["app_code"].ToString()) == null)
                            {
                                v_SystemDataSet.Tables["KM_E05"].ImportRow(vDataRow);
                            }
                        }
                    }
                }
            }
            else
            {
                // On the first call with no XML, v_SystemDataSet is still null and the ref
                // parameter replaces it with a new DataSet holding an empty KM_E05 table.
                CreateOrSetting_SystemTable(ref v_SystemDataSet);
                //最新的系统比老的系统多的系统
                if (v_AllSystemTable != null)
                {
                    foreach (DataRow vDataRow in v_AllSystemTable.Rows)
                    {
                        if (v_SystemDataSet.Tables["KM_E05"].Rows.Find(vDataRow["app_code"].ToString()) == null)
                        {
                            v_SystemDataSet.Tables["KM_E05"].ImportRow(vDataRow);
                        }
                    }
                }
            }

            // Raised on every path, with the possibly merged server table rather than
            // v_AllSystemTable.
            if (FillTreeEvent != null)
            {
                FillTreeEvent(v_SystemDataSet.Tables["KM_E05"]);
            }
        }

        /// <summary>
        /// Brings the "SystemVariable" table of a DataSet to the expected schema and returns it.
        /// With xtid or appcode equal to "0", as LoadPrivateTable passes, it only adds missing
        /// columns and the key. Otherwise AddData normalizes the rows and fills in cached values,
        /// and ImportDataToAllSystemVarable merges them with the cache. If the DataSet has no such
        /// table, it gets an empty keyed one that AddLocalTable fills from the cache for that
        /// system. A null DataSet is replaced only locally, so the returned table is then the
        /// caller's only handle.
        /// </summary>
        public DataTable CreateOrSetting_SystemVariableTable(DataSet vSystemVariableDataSet, string xtid, string appcode)
        {
            if (vSystemVariableDataSet == null)
            {
                vSystemVariableDataSet = new DataSet();
            }
            #region SystemVariable

            if (vSystemVariableDataSet.Tables["SystemVariable"] != null)
            {
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["blmc"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("blmc", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["blbt"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("blbt", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["sfxs"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("sfxs", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["lx"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("lx", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["sjlx"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("sjlx", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["mrz"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("mrz", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["cdbt"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("cdbt", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["jmbtxs"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("jmbtxs", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["xsms"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("xsms", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["qzbds"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("qzbds", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["iniparm"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("iniparm", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["xt_id"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("xt_id", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["app_code"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("app_code", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["guid"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("guid", typeof(string));
                }
                if (vSystemVariableDataSet.Tables["SystemVariable"].Columns["value"] == null)
                {
                    vSystemVariableDataSet.Tables["SystemVariable"].Columns.Add("value", typeof(string));
                }
                // AddData stamps every row with xt_id and app_code before the key below is set, so
                // those key columns hold values when the constraint is put on.
                if (xtid != "0" && appcode != "0")
                {
                    AddData(vSystemVariableDataSet.Tables["SystemVariable"], xtid, appcode);
                }
                // Setting PrimaryKey fails when the key columns hold nulls or repeated
                // combinations, so every row needs a blmc and a unique (xt_id, blmc, app_code) by
                // this point.
                if (vSystemVariableDataSet.Tables["SystemVariable"].PrimaryKey.Length == 0)
                {
                    // The key column order is xt_id, blmc, app_code; FindRow passes its search
                    // values in the same order.
                    DataColumn[] dc = new DataColumn[3];
                    dc[0] = vSystemVariableDataSet.Tables["SystemVariable"].Columns["xt_id"];
                    dc[1] = vSystemVariableDataSet.Tables["SystemVariable"].Columns["blmc"];
                    dc[2] = vSystemVariableDataSet.Tables["SystemVariable"].Columns["app_code"];
                    vSystemVariableDataSet.Tables["SystemVariable"].PrimaryKey = dc;
                }
                // Runs only once the table is keyed, because the merge calls FindRow on it.
                if (xtid != "0" && appcode != "0")
                {
                    ImportDataToAllSystemVarable(vSystemVariableDataSet.Tables["SystemVariable"], xtid, appcode);
                }
            }
            else
            {
                // The new table starts empty; the import below copies this system's cached
                // variables into it through AddLocalTable.
                DataTable vSystemTable = CreateSystemTable();
                vSystemVariableDataSet.Tables.Add(vSystemTable);
                if (xtid != "0" && appcode != "0")
                {
                    ImportDataToAllSystemVarable(vSystemTable, xtid, appcode);
                }
            }
            #endregion
            return vSystemVariableDataSet.Tables["SystemVariable"];
        }

        /// <summary>
        /// Copies the yhmqc, yhzbt and yhzname columns of the cached system row into the global
        /// StaticAttrible fields; an unknown app_code leaves those fields as they were.
        /// </summary>
        private void SetStaticValue(string appcode)
        {
            if (v_AllSystemTable != null)
            {
                DataRow vDataRow = v_AllSystemTable.Rows.Find(appcode);
                if (vDataRow != null)
                {
                    // Column lookups by name fall back to a case-insensitive match, so "yhmqc"
                    // finds the "YHMQC" column created by CreateKM_E05Table.
                    StaticAttrible.YHMQC = vDataRow["yhmqc"].ToString();
                    StaticAttrible.YHZBT = vDataRow["yhzbt"].ToString();
                    StaticAttrible.YHZMC = vDataRow["yhzname"].ToString();
                }
            }
        }

        /// <summary>
        /// Normalizes a server variable table in place. Any cdbt, jmbtxs or sfxs other than "0"
        /// (spaces allowed) becomes "1", so a blank or missing flag becomes "1". xsms becomes an
        /// integer string: "2" stays "2", " 3 " becomes "3", and "abc" or blank becomes "0". lx is
        /// forced to "1", and the row takes the given xt_id and app_code. A cached row with the
        /// same key supplies the value, so a locally stored value overrides the server's.
        /// </summary>
        private void AddData(DataTable vSystemVariable, string xtid, string appcode)
        {
            if (vSystemVariable != null)
            {
                foreach (DataRow rowSystemVariable in vSystemVariable.Rows)
                {
                    rowSystemVariable.BeginEdit();
                    // The check trims but the stored value does not change, so " 0 " stays " 0 "
                    // rather than being rewritten as "0".
                    if (rowSystemVariable["cdbt"].ToString().Trim() != "0")
                    {
                        rowSystemVariable["cdbt"] = "1";
                    }

                    if (rowSystemVariable["jmbtxs"].ToString().Trim() != "0")
                    {
                        rowSystemVariable["jmbtxs"] = "1";
                    }

                    if (rowSystemVariable["sfxs"].ToString().Trim() != "0")
                    {
                        rowSystemVariable["sfxs"] = "1";
                    }

                    // int.TryParse leaves 0 in xsms1 on failure, which is why unparsable text is
                    // stored as "0".
                    int xsms1 = 0;
                    int.TryParse(rowSystemVariable["xsms"].ToString(), out xsms1);
                    rowSystemVariable["xsms"] = xsms1.ToString();
                    rowSystemVariable["lx"] = "1";
                    rowSystemVariable["xt_id"] = xtid;
                    rowSystemVariable["app_code"] = appcode;

                    // Looks up the cache, not this table, so this table needs no key yet; a DBNull
                    // blmc is searched for as "".
                    DataRow vCacheDataRow = FindRow(v_AllSystemVariableTable, xtid, rowSystemVariable["blmc"].ToString(), appcode);
                    if (vCacheDataRow != null)
                    {
                        string value = vCacheDataRow["value"].ToString();
                        rowSystemVariable["value"] = value;
                    }
                    rowSystemVariable.EndEdit();
                }
            }
        }

        /// <summary>
        /// Merges one system's server variables into the cache. Server rows whose key is not cached
        /// are imported first. Filters_DataTable then replaces each cached row of the same lx,
        /// xt_id and app_code with the server row, and deletes those the server lacks. Finally
        /// AddLocalTable copies the system's remaining cached rows, which by then are only those
        /// with another lx, back into the server table.
        /// </summary>
        private void ImportDataToAllSystemVarable(DataTable vSystemVariable, string xtid, string appcode)
        {
            if (vSystemVariable != null)
            {
                if (v_AllSystemVariableTable == null)
                {
                    // Clone copies the columns and the primary key but no rows, so the cache takes
                    // its schema and key from the first table merged into it.
                    v_AllSystemVariableTable = vSystemVariable.Clone();
                }
                // Only keys not already cached are imported here; keys that are cached get the
                // server's version in Filters_DataTable.
                foreach (DataRow vDataRow in vSystemVariable.Rows)
                {
                    if (FindRow(v_AllSystemVariableTable, xtid, vDataRow["blmc"].ToString(), appcode) == null)
                    {
                        v_AllSystemVariableTable.ImportRow(vDataRow);
                    }
                }
                //同步系统变量
                Filters_DataTable(vSystemVariable, v_AllSystemVariableTable);
                // DataTable.Select skips deleted rows, so cached rows removed by Filters_DataTable
                // are not copied back.
                AddLocalTable(vSystemVariable, v_AllSystemVariableTable, xtid, appcode);
            }
        }


        /// <summary>
        /// Same job as CreateOrSetting_SystemVariableTable, for KM_E05: adds any missing column
        /// from the set CreateKM_E05Table defines and keys the table on APP_CODE if it has no key.
        /// A missing table is replaced by a new one. A null DataSet is replaced through the ref
        /// parameter, so the caller sees the new one. Returns the KM_E05 table.
        /// </summary>
        private DataTable CreateOrSetting_SystemTable(ref DataSet vSystemDataSet)
        {
            if (vSystemDataSet == null)
            {
                vSystemDataSet = new DataSet("DateSet");
            }
            if (vSystemDataSet.Tables["KM_E05"] != null)
            {
                if (vSystemDataSet.Tables["KM_E05"].Columns["APP_CODE"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("APP_CODE", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["XTMC"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("XTMC", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["APPTITLE"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("APPTITLE", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["LYID"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("LYID", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["JQID"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("JQID", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["JOINDATE"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("JOINDATE", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["SFTYRZ"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("SFTYRZ", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["XTGLYQC"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("XTGLYQC", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["XT_ID"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("XT_ID", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["FWID"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("FWID", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["FWQDZ"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("FWQDZ", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["MC"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("MC", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["PORT"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("PORT", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["LYMC"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("LYMC", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["LYMS"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("LYMS", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["YHZNAME"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("YHZNAME", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["YHMQC"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("YHMQC", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["YHZBT"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("YHZBT", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["TYRZ_APP_CODE"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("TYRZ_APP_CODE", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["USERS"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("USERS", typeof(string));
                }
                if (vSystemDataSet.Tables["KM_E05"].Columns["LOADED"] == null)
                {
                    vSystemDataSet.Tables["KM_E05"].Columns.Add("LOADED", typeof(string));
                }
                // A key that is already present is left in place; the Rows.Find(app_code) calls
                // elsewhere work only when that key is APP_CODE.
                if (vSystemDataSet.Tables["KM_E05"].PrimaryKey.Length == 0)
                {
                    DataColumn[] dc = new DataColumn[1];
                    dc[0] = vSystemDataSet.Tables["KM_E05"].Columns["APP_CODE"];
                    vSystemDataSet.Tables["KM_E05"].PrimaryKey = dc;
                }
                return vSystemDataSet.Tables["KM_E05"];
            }
            else
            {
                DataTable KM_E05 = CreateKM_E05Table();
                vSystemDataSet.Tables.Add(KM_E05);
                return KM_E05;
            }

        }

        /// <summary>
        /// Mirrors one edited variable row into the cache. A null row, a deleted row (whose fields
        /// cannot be read) or a missing cache does nothing. A cache row found by key is either
        /// deleted (delete true) or replaced by a copy of the edited row. With no key match, as
        /// after a blmc rename, the first cache row with the same guid is replaced, or the row is
        /// added if none matches; this branch runs even when delete is true. Errors are swallowed.
        /// </summary>
        internal void AllSystemVariable_Opertion(DataRow vDataRow, bool delete)
        {
            try
            {
                if (
                    vDataRow != null &&
                    v_AllSystemVariableTable != null &&
                    vDataRow.RowState != DataRowState.Deleted
                    )
                {
                    // Uses the public FindRow, which searches v_AllSystemVariableTable by the
                    // row's own key values.
                    DataRow vCacheDataRow = FindRow(vDataRow["xt_id"].ToString(), vDataRow["blmc"].ToString(), vDataRow["app_code"].ToString());
                    if (vCacheDataRow != null)
                    {
                        if (delete)
                        {
                            vCacheDataRow.Delete();
                        }
                        else
                        {
                            // The old row is removed before the import because a second row with
                            // the same key would break the primary key.
                            v_AllSystemVariableTable.Rows.Remove(vCacheDataRow);
                            v_AllSystemVariableTable.ImportRow(vDataRow);
                        }
                    }
                    else
                    {
                        // The guid fallback finds a row whose key columns changed, so the renamed
                        // row replaces it instead of sitting beside it.
                        DataRow[] vCacheDataRows = v_AllSystemVariableTable.Select("guid='" + vDataRow["guid"].ToString() + "'");
                        if (vCacheDataRows.Length == 0)
                        {
                            v_AllSystemVariableTable.ImportRow(vDataRow);
                        }
                        else
                        {
                            v_AllSystemVariableTable.Rows.Remove(vCacheDataRows[0]);
                            v_AllSystemVariableTable.ImportRow(vDataRow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Creates a row from the fifteen values and adds it to the given table. It returns the new
        /// row, or null when the table is null or the add fails, for example on a duplicate key or
        /// a null key column. Errors are swallowed.
        /// </summary>
        internal DataRow SystemVariable_AddRow(DataTable vSystemVariableTable, string blmc, string blbt, string sfxs, string lx, string sjlx, string mrz, string cdbt, string jmbtxs, string xsms, string qzbds, string iniparm, string xt_id, string appcode, string guid, string value)
        {
            if (vSystemVariableTable != null)
            {
                try
                {
                    DataRow vDataRow = vSystemVariableTable.NewRow();
                    vDataRow.BeginEdit();
                    vDataRow["blmc"] = blmc;
                    vDataRow["blbt"] = blbt;
                    vDataRow["sfxs"] = sfxs;
                    vDataRow["lx"] = lx;
                    vDataRow["sjlx"] = sjlx;
                    vDataRow["mrz"] = mrz;
                    vDataRow["cdbt"] = cdbt;
                    vDataRow["jmbtxs"] = jmbtxs;
                    vDataRow["xsms"] = xsms;
                    vDataRow["qzbds"] = qzbds;
                    vDataRow["iniparm"] = iniparm;
                    vDataRow["xt_id"] = xt_id;
                    vDataRow["app_code"] = appcode;
                    vDataRow["guid"] = guid;
                    vDataRow["value"] = value;
                    vDataRow.EndEdit();
                    // The row is added only after EndEdit, so key constraints are checked once,
                    // when it joins the table.
                    vSystemVariableTable.Rows.Add(vDataRow);
                    return vDataRow;
                }
                catch (Exception ex)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Sets only the value of the row keyed by xt_id, blmc and appcode; returns the row, or
        /// null when the table is null, nothing matches or an error is swallowed.
        /// </summary>
        internal DataRow SystemVariable_UpdateRow(DataTable vSystemVariableTable, string blmc, string xt_id, string appcode, string value)
        {
            if (vSystemVariableTable != null)
            {
                try
                {
                    DataRow vDataRow = this.FindRow(vSystemVariableTable, xt_id, blmc, appcode);
                    if (vDataRow != null)
                    {
                        vDataRow.BeginEdit();
                        vDataRow["value"] = value;
                        vDataRow.EndEdit();
                        return vDataRow;
                    }

                }
                catch (Exception ex)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the first row whose guid matches and rewrites blmc, blbt, sjlx (from datatype),
        /// sfxs, cdbt and jmbtxs; this overload is the one that can rename a variable's key.
        /// </summary>
        internal DataRow SystemVariable_UpdateRow(DataTable vSystemVariableTable, string guid, string blmc, string blbt, string datatype, string sfxs, string cdbt, string jmbtxs)
        {
            if (vSystemVariableTable != null)
            {
                try
                {
                    // A guid matching several rows updates only the first one Select returns.
                    DataRow[] vDataRowArray = vSystemVariableTable.Select("guid='" + guid + "'");
                    DataRow vDataRow = null;
                    if (vDataRowArray != null && vDataRowArray.Length > 0)
                    {
                        vDataRow = vDataRowArray[0];
                    }
                    if (vDataRow != null)
                    {
                        vDataRow.BeginEdit();
                        // blmc is part of the key, so a new name that collides with an existing
                        // variable of the same xt_id and app_code makes EndEdit throw; the method
                        // then returns null.
                        vDataRow["blmc"] = blmc;
                        vDataRow["blbt"] = blbt;
                        vDataRow["sjlx"] = datatype;
                        vDataRow["sfxs"] = sfxs;
                        vDataRow["cdbt"] = cdbt;
                        vDataRow["jmbtxs"] = jmbtxs;
                        vDataRow.EndEdit();
                        return vDataRow;
                    }

                    
                }
                catch (Exception ex)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Like the value-only overload, but also writes xsms; returns null on a null table, no
        /// match or an error.
        /// </summary>
        internal DataRow SystemVariable_UpdateRow(DataTable vSystemVariableTable, string blmc, string xt_id, string appcode, string value, string xsms)
        {

            if (vSystemVariableTable != null)
            {
                try
                {
                    DataRow vDataRow = this.FindRow(vSystemVariableTable, xt_id, blmc, appcode);
                    if (vDataRow != null)
                    {
                        vDataRow.BeginEdit();
                        vDataRow["value"] = value;
                        vDataRow["xsms"] = xsms;
                        vDataRow.EndEdit();
                        return vDataRow;
                    }

                }
                catch (Exception ex)
                {
                }
            }
            return null;
        }


        /// <summary>
        /// Applies a full update to the cached row keyed by xt_id, blmc and appcode; does nothing
        /// when the cache is null.
        /// </summary>
        public void SystemVariable_UpdateRow(string blmc, string blbt, string sfxs, string lx, string sjlx, string mrz, string cdbt, string jmbtxs, string xsms, string qzbds, string iniparm, string xt_id, string appcode, string value)
        {
            if (v_AllSystemVariableTable != null)
            {
                SystemVariable_UpdateRow(v_AllSystemVariableTable, blmc, blbt, sfxs, lx, sjlx, mrz, cdbt, jmbtxs, xsms, qzbds, iniparm, xt_id, appcode, value);
            }
        }

        /// <summary>
        /// Overwrites every column except the key columns (xt_id, blmc, app_code) and guid; a
        /// missing row and any error are silently ignored.
        /// </summary>
        private void SystemVariable_UpdateRow(DataTable vSystemVariableTable, string blmc, string blbt, string sfxs, string lx, string sjlx, string mrz, string cdbt, string jmbtxs, string xsms, string qzbds, string iniparm, string xt_id, string appcode, string value)
        {
            if (vSystemVariableTable != null)
            {
                try
                {
                    DataRow vDataRow = this.FindRow(vSystemVariableTable, xt_id, blmc, appcode);
                    if (vDataRow != null)
                    {
                        vDataRow.BeginEdit();
                        vDataRow["blbt"] = blbt;
                        vDataRow["sfxs"] = sfxs;
                        vDataRow["lx"] = lx;
                        vDataRow["sjlx"] = sjlx;
                        vDataRow["mrz"] = mrz;
                        vDataRow["cdbt"] = cdbt;
                        vDataRow["jmbtxs"] = jmbtxs;
                        vDataRow["xsms"] = xsms;
                        vDataRow["qzbds"] = qzbds;
                        vDataRow["iniparm"] = iniparm;
                        vDataRow["value"] = value;
                        vDataRow.EndEdit();
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }


        /// <summary>
        /// Marks the cached variable keyed by xt_id, blmc and appcode as deleted; the file changes
        /// only when the cache is next written.
        /// </summary>
        public void SystemVariable_DeleteRow(string blmc, string xt_id, string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                SystemVariable_DeleteRow(v_AllSystemVariableTable, blmc, xt_id, appcode);
            }
        }

        /// <summary>
        /// A key that matches nothing, or any error, leaves the table unchanged.
        /// </summary>
        private void SystemVariable_DeleteRow(DataTable vSystemVariableTable, string blmc, string xt_id, string appcode)
        {
            if (vSystemVariableTable != null)
            {
                try
                {
                    DataRow vDataRow = this.FindRow(vSystemVariableTable, xt_id, blmc, appcode);
                    if (vDataRow != null)
                    {
                        // Delete removes a row that was added since the last accept and marks any
                        // other row as deleted; both drop out of Select and Find results.
                        vDataRow.Delete();
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Returns the rows for one xt_id as a new table that shares the schema and key. For "-1"
        /// it returns the passed table itself, not a copy, so edits to the result change the
        /// source. Null on a null table or an error.
        /// </summary>
        private DataTable GetSystemVariableDataTable(DataTable vSystemVariableTable, string xt_id)
        {
            if (vSystemVariableTable != null)
            {
                try
                {
                    // The filter value is quoted, so xt_id is matched as text.
                    if (xt_id != "-1")
                    {
                        DataTable systemVariabletable = vSystemVariableTable.Clone();
                        DataRow[] vDataRows = vSystemVariableTable.Select("xt_id='" + xt_id + "'");
                        foreach (DataRow r in vDataRows)
                        {
                            systemVariabletable.ImportRow(r);
                        }
                        return systemVariabletable;
                    }
                    else
                    {
                        return vSystemVariableTable;
                    }
                }
                catch (Exception ex)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Public form of the key lookup; it always searches the cache and returns null when the
        /// cache has not been created.
        /// </summary>
        public DataRow FindRow(string xt_id, string blmc,string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                return FindRow(v_AllSystemVariableTable, xt_id, blmc, appcode);
            }
            return null;
        }

        /// <summary>
        /// Looks a row up by the three-part primary key. Rows.Find throws when the table has no key
        /// or a key of another length; that is caught and becomes null, like a plain miss.
        /// </summary>
        private DataRow FindRow(DataTable vSystemVariableTable, string xt_id, string blmc, string appcode)
        {
            if (vSystemVariableTable != null)
            {
                try
                {
                    object[] vObjects = new object[3];
                    vObjects[0] = xt_id;
                    vObjects[1] = blmc;
                    vObjects[2] = appcode;
                    // Search values must follow the key column order xt_id, blmc, app_code; a
                    // different order finds nothing.
                    DataRow vDataRow = vSystemVariableTable.Rows.Find(vObjects);
                    if (vDataRow != null)
                    {
                        return vDataRow;
                    }
                    else
                    {
                        return null;
                    }
                }
                catch (Exception ex)
                {
                }
                return null;
            }
            return null;
        }

        /// <summary>
        /// Finds the cached system by the five values that together pick one system entry: xt_id,
        /// fwqdz, port, fwid and TYRZ_APP_CODE. Returns the first match or null.
        /// </summary>
        public DataRow FindSystemTableRow(string xtid, string serverip, string serverid, string port,string appcode)
        {
            if (v_AllSystemTable != null)
            {
                DataRow[] vDataRows = v_AllSystemTable.Select("xt_id='" + xtid + "' and fwqdz='" + serverip + "' and port='" + port + "'and fwid='" + serverid + "'and TYRZ_APP_CODE='" + appcode + "'");
                if (vDataRows != null && vDataRows.Length > 0)
                {
                    return vDataRows[0];
                }
            }
            return null;
        }

        /// <summary>
        /// Looks the system up by app_code with Select rather than Rows.Find, so it does not depend
        /// on the table key; returns the first match or null.
        /// </summary>
        public DataRow FindSystemTableRow(string appcode)
        {
            if (v_AllSystemTable != null)
            {
                DataRow[] vDataRows = v_AllSystemTable.Select("app_code='" + appcode + "'");
                if (vDataRows != null && vDataRows.Length > 0)
                {
                    return vDataRows[0];
                }
            }
            return null;
        }


        /// <summary>
        /// Returns copies of all cached variables for an app_code, whatever their xt_id, in a new
        /// table. It returns null, not an empty table, when nothing matches.
        /// </summary>
        public DataTable FindSystemVaribleDataTable(string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                DataTable systemVariableTable = v_AllSystemVariableTable.Clone();
                DataRow[] vDataRows = v_AllSystemVariableTable.Select("app_code='" + appcode + "'");
                if (vDataRows != null && vDataRows.Length > 0)
                {
                    foreach (DataRow r in vDataRows)
                    {
                        systemVariableTable.ImportRow(r);
                    }
                    return systemVariableTable;
                }
            }
            return null;
        }

        /// <summary>
        /// Local version: reads from the cache only. Passing type "value" (in any case) returns the
        /// resolved value; any other type returns that column as stored. It returns null when the
        /// system or the variable is unknown. It also sets the global group fields for that
        /// system, a side effect that later callers of StaticAttrible see.
        /// </summary>
        public string GetValueByName(string Name, string xtid, string serverip, string serverid, string port, string type, string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                // The system row is found first because the variable key needs that system's
                // app_code, which the caller does not pass.
                DataRow vDataRow = FindSystemTableRow(xtid, serverip, serverid, port, appcode);
                if (vDataRow != null)
                {
                    SetStaticValue(vDataRow["app_code"].ToString());
                    DataRow vDataRow1 = FindRow(v_AllSystemVariableTable, xtid, Name, vDataRow["app_code"].ToString());
                    if (vDataRow1 != null)
                    {
                        // Any type other than "value" is used as a column name with no check, so
                        // an unknown column throws to the caller.
                        if (type.ToLower() != "value")
                            return vDataRow1[type].ToString();
                        string value = vDataRow1["value"].ToString();
                        GetRealValue(vDataRow1, ref value);
                        return value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the raw text into the cached value column without resolving it; it does nothing
        /// when the system or the variable is unknown and does not save the file.
        /// </summary>
        public void SetValueByName(string Name, string xtid, string serverip, string serverid, string port, string value,string appcode)
        {
            if (v_AllSystemVariableTable != null)
            
            {
                DataRow vDataRow = FindSystemTableRow(xtid, serverip, serverid, port,appcode);
                if (vDataRow != null)
                {
                    DataRow vDataRow1 = FindRow(v_AllSystemVariableTable, xtid, Name, vDataRow["app_code"].ToString());
                    if (vDataRow1 != null)
                    {
                        // The new value is stored in the cache only; SavePrivateTable must run to
                        // put it in the file.
                        vDataRow1["value"] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Reads any column (findname) of the cached variable with key XTID, Name, appcode as text;
        /// null when the cache is missing.
        /// </summary>
        public string GetFindString(string XTID, string Name, string findname, string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                return GetFindString(v_AllSystemVariableTable, XTID, Name, findname, appcode);
            }
            return null;
        }

        private string GetFindString(DataTable vSystemVariableTable, string XTID, string Name, string findname, string appcode)
        {
            if (vSystemVariableTable != null && XTID != null && Name != null && findname != null || appcode != null)
            {
                try
                {
                    // Checking the column first makes an unknown findname return null instead of
                    // throwing.
                    if (vSystemVariableTable.Columns.Contains(findname))
                    {
                        DataRow vDataRow = FindRow(vSystemVariableTable, XTID, Name, appcode);
                        if (vDataRow != null)
                        {
                            return vDataRow[findname].ToString();
                        }
                    }

                }
                catch (Exception ex)
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Writes any column of the cached variable with key XTID, Name, appcode; does nothing when
        /// the cache is missing.
        /// </summary>
        public void SetFindString(string XTID, string Name, string findname, string value, string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                SetFindString(v_AllSystemVariableTable, XTID, Name, findname, value, appcode);
            }
        }

        private void SetFindString(DataTable vSystemVariableTable, string XTID, string Name, string findname, string value, string appcode)
        {
            // Every argument except value must be non-null, or nothing is written.
            if (vSystemVariableTable != null && XTID != null && Name != null && findname != null && appcode != null)
            {
                try
                {
                    if (vSystemVariableTable.Columns.Contains(findname))
                    {
                        DataRow vDataRow = FindRow(vSystemVariableTable, XTID, Name, appcode);
                        if (vDataRow != null)
                        {
                            vDataRow.BeginEdit();
                            vDataRow[findname] = value;
                            vDataRow.EndEdit();
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Static lock shared by the constructor and SavePrivateTable around their file work.
        /// </summary>
        public static object vFileLock = new object();

        /// <summary>
        /// Writes both caches to the user's file under the file lock. It first creates a directory
        /// named from the "USERNAME" global property. Empty tables are left out, and when both are
        /// empty nothing is written, yet the method still returns true. It returns false only when
        /// an exception is caught.
        /// </summary>
        public bool SavePrivateTable()
        {
            lock (vFileLock)
            {
                try
                {
                    // The directory here comes from the USERNAME property through Path.Combine,
                    // while the file path was fixed in the constructor.
                    string vUserName = GlobalProperty.GetInstance().GetPropertyValue("USERNAME").ToString();
                    String vDirectory = Path.Combine(SystemConst.vUserResourceDir, vUserName);
                    if (!Directory.Exists(vDirectory))
                    {
                        Directory.CreateDirectory(vDirectory);
                    }
                    // Replaces the shared vDataSet field, which Update later merges into and
                    // writes.
                    vDataSet = new DataSet();
                    if (v_AllSystemVariableTable != null && v_AllSystemVariableTable.Rows.Count > 0)
                    {
                        vDataSet.Merge(v_AllSystemVariableTable);
                    }
                    if (v_AllSystemTable != null && v_AllSystemTable.Rows.Count > 0)
                    {
                        vDataSet.Merge(v_AllSystemTable);
                    }
                    if (vDataSet.Tables.Count > 0)
                    {
                        vDataSet.WriteXml(vPrivateSystemVariablefilename);

                    }
                    // Also reached when nothing was written because both tables were empty.
                    return true;
                }
                catch (Exception ex)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Scratch DataSet used to write the file: SavePrivateTable rebuilds it on each call, while
        /// Update creates it only when it is null and merges into it.
        /// </summary>
        private DataSet vDataSet;
        /// <summary>
        /// Updates the login group for one system and writes the file. When the cache has systems,
        /// the matching row's YHZNAME takes yhzmc and YHZBT is fetched from the server with a group
        /// filter. When the cache is empty and "IsTempControlFrame" is true, it resolves the login
        /// data and creates or updates the KM_E05 row, marked "TRUE". In both cases the system
        /// table is merged into vDataSet and written without taking vFileLock. Errors are
        /// swallowed.
        /// </summary>
        public void Update(string xtid, string serverip, string serverid, string port, string yhzmc, string _appcode)
        {
            try
            {
                if (v_AllSystemTable != null && v_AllSystemTable.Rows.Count > 0)
                {
                    DataRow[] vDataRowArray = v_AllSystemTable.Select("XT_ID='" + xtid.ToString() + "' and FWQDZ='" + serverip.ToString() + "' and FWID='" + serverid.ToString() + "' and PORT='" + port.ToString() + "' and TYRZ_APP_CODE='"+_appcode+"'");
                    if (vDataRowArray != null && vDataRowArray.Length > 0)
                    {
                        // The loop stops at the same row object that Select returned, then sets
                        // its fields.
                        foreach (DataRow r in v_AllSystemTable.Rows)
                        {
                            if (r == vDataRowArray[0])
                            {
                                r["YHZNAME"] = yhzmc;
                                // The group filter passed to the server has the form yhzmc in
                                // ('admin') for group admin.
                                r["YHZBT"] = Get_YhZ_BT(xtid, serverip, serverid, port, string.Format("yhzmc in ({0})", "'" + yhzmc + "'"), _appcode);
                                break;
                            }
                        }
                    }

                }
                else
                {
                    // The flag stays false when the property is missing; a value that is not a
                    // bool makes the cast throw, and the outer catch ends the update.
                    bool flag = false;
                    if (GlobalProperty.GetInstance().GetPropertyValue("IsTempControlFrame") != null)
                    {
                        flag = (bool)GlobalProperty.GetInstance().GetPropertyValue("IsTempControlFrame");
                    }
                    if (flag == true)
                    {
                        string app_code = "";
                        string yhzbt = "";
                        string yhmqc = "";
                        string users = "";
                        // Fills app_code, yhzmc, yhmqc, yhzbt and users from the cache or the
                        // server; yhzmc starts as the caller's value and may be replaced.
                        InitSystemTableFromServerId(xtid, serverip, serverid, port, ref app_code, ref yhzmc, ref yhmqc, ref yhzbt, ref users, _appcode);
                        //这是冻结暂存控制台的系统，由于有登录的管理员组，重新建立KM_E05的变量值......
                        CreateKm_e05DataSource(ref app_code, xtid, serverip, serverid, port, yhzmc, yhmqc, yhzbt, users, "TRUE", _appcode);
                    }
                }

                // vDataSet may still hold the variable table from an earlier SavePrivateTable;
                // Merge updates rows by key, so the written file can include both tables.
                if (vDataSet == null)
                {
                    vDataSet = new DataSet();
                }
                vDataSet.Merge(v_AllSystemTable);
                vDataSet.WriteXml(this.vPrivateSystemVariablefilename);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reports whether the cache holds any system rows and sets IsGetKM_E05 to match.
        /// FillTreeEvent is raised only when there are rows. The constructor always assigns
        /// v_AllSystemTable, so it is not null here.
        /// </summary>
        public bool InitSystemVaribleSystemTable()
        {
            if (v_AllSystemTable.Rows.Count > 0)
            {
                vIsGetKM_E05 = true;
                if (FillTreeEvent != null)
                {
                    FillTreeEvent(v_AllSystemTable);
                }
                return true;
            }
            else
            {
                vIsGetKM_E05 = false;
                return false;
            }
        }


        /// <summary>
        /// Loads both caches from the user file. The "0" arguments make
        /// CreateOrSetting_SystemVariableTable only fix the schema and key, without stamping or
        /// merging rows. Any failure, such as an empty or unreadable file or key values that break
        /// the primary key, replaces both caches with new empty tables. A missing path does the
        /// same.
        /// </summary>
        private void LoadPrivateTable(string filepath)
        {
            if (filepath != null && File.Exists(filepath))
            {
                try
                {
                    DataSet vDataSet = new DataSet();
                    vDataSet.ReadXml(filepath);
                    // Runs while v_AllSystemVariableTable is still null; with "0" ids the merge
                    // into the cache is skipped.
                    v_AllSystemVariableTable = CreateOrSetting_SystemVariableTable(vDataSet, "0", "0");
                    v_AllSystemTable = CreateOrSetting_SystemTable(ref vDataSet);
                }
                catch (Exception ex)
                {
                    // Both tables are replaced, even when only the second step failed, so the two
                    // caches always come from the same source.
                    v_AllSystemVariableTable = CreateSystemTable();
                    v_AllSystemTable = CreateKM_E05Table();
                }
            }
            else
            {
                v_AllSystemVariableTable = CreateSystemTable();
                v_AllSystemTable = CreateKM_E05Table();
            }
        }

        /// <summary>
        /// Builds an empty variable table with the fifteen text columns and the (xt_id, blmc,
        /// app_code) primary key.
        /// </summary>
        private DataTable CreateSystemTable()
        {
            DataTable vSystemVariable = new DataTable("SystemVariable");
            DataColumn blmc = vSystemVariable.Columns.Add("blmc", typeof(string));
            DataColumn blbt = vSystemVariable.Columns.Add("blbt", typeof(string));
            DataColumn sfxs = vSystemVariable.Columns.Add("sfxs", typeof(string));
            DataColumn lx = vSystemVariable.Columns.Add("lx", typeof(string));
            DataColumn sjlx = vSystemVariable.Columns.Add("sjlx", typeof(string));
            DataColumn mrz = vSystemVariable.Columns.Add("mrz", typeof(string));
            DataColumn cdbt = vSystemVariable.Columns.Add("cdbt", typeof(string));
            DataColumn jmbtxs = vSystemVariable.Columns.Add("jmbtxs", typeof(string));
            DataColumn xsms = vSystemVariable.Columns.Add("xsms", typeof(string));
            DataColumn qzbds = vSystemVariable.Columns.Add("qzbds", typeof(string));
            DataColumn iniparm = vSystemVariable.Columns.Add("iniparm", typeof(string));
            DataColumn value = vSystemVariable.Columns.Add("value", typeof(string));
            DataColumn xt_id = vSystemVariable.Columns.Add("xt_id", typeof(string));
            DataColumn guid = vSystemVariable.Columns.Add("guid", typeof(string));
            DataColumn app_code = vSystemVariable.Columns.Add("app_code", typeof(string));

            // Key order matches the values FindRow passes to Rows.Find.
            DataColumn[] dc = new DataColumn[3];
            dc[0] = xt_id;
            dc[1] = blmc;
            dc[2] = app_code;
            vSystemVariable.PrimaryKey = dc;
            return vSystemVariable;
        }

        /// <summary>
        /// Builds an empty KM_E05 table with the same text columns that CreateOrSetting_SystemTable
        /// adds, keyed on APP_CODE.
        /// </summary>
        private DataTable CreateKM_E05Table()
        {
            DataTable vKM_E05 = new DataTable("KM_E05");
            DataColumn appcode = vKM_E05.Columns.Add("APP_CODE", typeof(string));
            vKM_E05.Columns.Add("XTMC", typeof(string));
            vKM_E05.Columns.Add("APPTITLE", typeof(string));
            vKM_E05.Columns.Add("LYID", typeof(string));
            vKM_E05.Columns.Add("JQID", typeof(string));
            vKM_E05.Columns.Add("JOINDATE", typeof(string));
            vKM_E05.Columns.Add("SFTYRZ", typeof(string));
            vKM_E05.Columns.Add("XTGLYQC", typeof(string));
            vKM_E05.Columns.Add("XT_ID", typeof(string));
            vKM_E05.Columns.Add("FWID", typeof(string));
            vKM_E05.Columns.Add("FWQDZ", typeof(string));
            vKM_E05.Columns.Add("MC", typeof(string));
            vKM_E05.Columns.Add("PORT", typeof(string));
            vKM_E05.Columns.Add("LYMC", typeof(string));
            vKM_E05.Columns.Add("LYMS", typeof(string));
            vKM_E05.Columns.Add("YHZNAME", typeof(string));
            vKM_E05.Columns.Add("YHMQC", typeof(string));
            vKM_E05.Columns.Add("YHZBT", typeof(string));
            vKM_E05.Columns.Add("USERS", typeof(string));
            vKM_E05.Columns.Add("TYRZ_APP_CODE", typeof(string));
            vKM_E05.Columns.Add("LOADED", typeof(string));
            DataColumn[] dc = new DataColumn[1];
            dc[0] = appcode;
            vKM_E05.PrimaryKey = dc;
            return vKM_E05;
        }

        /// <summary>
        /// Cached rows are matched on the lx, xt_id and app_code of the public table's first row,
        /// since AddData gives every row of that table the same values. Example: cache holds A and
        /// B for the system, and the public table holds A and C. Cached A is deleted and the public
        /// A is imported in its place; B is deleted. C was imported before this call.
        /// </summary>
        private void Filters_DataTable(DataTable PublicSystemVariableTable, DataTable AllSystemVariableTable)
        {
            //进行统一装载的时候，需要把个人变量定义中相关系统的个人化变量剔除，统一使用系统公共变量中的变量。
            if (PublicSystemVariableTable != null && AllSystemVariableTable != null)
            {
                if (PublicSystemVariableTable.Rows.Count > 0)
                {
                    // Only the first row is read; the other rows share these values after AddData.
                    string lx = PublicSystemVariableTable.Rows[0]["lx"].ToString();
                    string xt_id = PublicSystemVariableTable.Rows[0]["xt_id"].ToString();
                    string app_code = PublicSystemVariableTable.Rows[0]["app_code"].ToString();
                    // Select skips rows already deleted, so rows removed earlier are not processed
                    // again.
                    DataRow[] vCacheDataRows = AllSystemVariableTable.Select("lx='" + lx + "' and xt_id ='" + xt_id + "' and app_code='" + app_code + "'");
                    foreach (DataRow vCacheDataRow in vCacheDataRows)
                    {
                        DataRow vDataRow = FindRow(PublicSystemVariableTable, xt_id, vCacheDataRow["blmc"].ToString(), app_code);
                        if (vDataRow == null)
                        {
                            // A cached variable that the public table lacks is dropped from the
                            // cache.
                            vCacheDataRow.Delete();
                        }
                        else
                        {
                            string value = vDataRow["value"].ToString();
                            // Deleting first frees the key, so the public row can then be imported
                            // under the same key.
                            vCacheDataRow.Delete();
                            vDataRow["value"] = value;
                            AllSystemVariableTable.ImportRow(vDataRow);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Merges a server KM_E05 table into the cached one and returns the cached systems the
        /// server no longer lists. For a system in both, the server row takes any non-blank
        /// yhzname, yhmqc, yhzbt, users and loaded from the cache and then replaces the cached row.
        /// Example: cache {A, B}, server {B, C}: the cache becomes {A, B, C} and the returned table
        /// lists A. Returns null when either table is null or the server table is empty.
        /// </summary>
        private DataTable Filters_SystemDataTable(DataTable PublicSystemTable, DataTable PrivateSystemTable)
        {
            if (PublicSystemTable != null && PrivateSystemTable != null)
            {
                if (PublicSystemTable.Rows.Count > 0)
                {
                    // Copy holds a snapshot of the cache taken before the merge; rows for systems
                    // the server still lists are deleted from this copy below.
                    DataTable dictable = PrivateSystemTable.Copy();
                    foreach (DataRow vDataRow in PublicSystemTable.Rows)
                    {
                        // Relies on the APP_CODE key of the cached table.
                        DataRow tempcacheDataRow = PrivateSystemTable.Rows.Find(vDataRow["app_code"].ToString());
                        if (tempcacheDataRow == null)
                        {
                            PrivateSystemTable.ImportRow(vDataRow);
                        }
                        else
                        {
                            DataRow vcacheDataRow = dictable.Rows.Find(vDataRow["app_code"].ToString());
                            if (vcacheDataRow != null)
                            {
                                vcacheDataRow.Delete();
                            }
                            // Only non-blank cached values are carried over, so a blank cached
                            // field leaves the server's value in place.
                            string tempstring = tempcacheDataRow["yhzname"].ToString().Trim();
                            if (tempstring != "")
                            {
                                vDataRow["yhzname"] = tempstring;
                            }
                            tempstring = tempcacheDataRow["yhmqc"].ToString().Trim();
                            if (tempstring != "")
                            {
                                vDataRow["yhmqc"] = tempstring;
                            }
                            tempstring = tempcacheDataRow["yhzbt"].ToString().Trim();
                            if (tempstring != "")
                            {
                                vDataRow["yhzbt"] = tempstring;
                            }
                            tempstring = tempcacheDataRow["users"].ToString().Trim();
                            if (tempstring != "")
                            {
                                vDataRow["users"] = tempstring;
                            }
                            tempstring = tempcacheDataRow["loaded"].ToString().Trim();
                            if (tempstring != "")
                            {
                                vDataRow["loaded"] = tempstring;
                            }
                            // The cached row is deleted before the import so the server row can
                            // take the same APP_CODE key.
                            tempcacheDataRow.Delete();
                            PrivateSystemTable.ImportRow(vDataRow);
                        }
                    }

                    // The caller passes this to UpdateSystemVariableTable to drop systems that
                    // exist only in the cache.
                    return dictable;
                }
            }
            return null;
        }

        /// <summary>
        /// For each system row in the second table, deletes all cached variables with that app_code
        /// and the system's row in the first table. The third parameter has the same name as the
        /// field and hides it, so inside this method it refers to the argument.
        /// </summary>
        private void UpdateSystemVariableTable(DataTable PublicSystemTable, DataTable DeletePrivateSystemTable, DataTable v_AllSystemVariableTable)
        {
            if (DeletePrivateSystemTable != null && v_AllSystemVariableTable != null && PublicSystemTable != null)
            {
                foreach (DataRow vDataRow in DeletePrivateSystemTable.Rows)
                {
                    // Matches on app_code only, so variables of every xt_id under that system are
                    // removed.
                    DataRow[] CacheDataRows = v_AllSystemVariableTable.Select("app_code='" + vDataRow["app_code"].ToString() + "'");
                    foreach (DataRow cache in CacheDataRows)
                    {
                        cache.Delete();
                    }
                    DataRow row = PublicSystemTable.Rows.Find(vDataRow["app_code"].ToString());
                    if (row != null)
                    {
                        row.Delete();
                    }
                }

            }
        }

        /// <summary>
        /// Copies into the public table every cached variable of the given xt_id and app_code that
        /// the public table lacks, so local-only variables stay visible. Returns the public table
        /// itself, also when either table is null.
        /// </summary>
        public DataTable AddLocalTable(DataTable PublicSystemVariableTable, DataTable AllSystemVariableTable, string xt_id, string app_code)
        {
            if (PublicSystemVariableTable != null && AllSystemVariableTable != null)
            {
                // Select skips deleted rows, so variables removed by Filters_DataTable are not
                // copied back.
                DataRow[] vCacheDataRows = AllSystemVariableTable.Select("xt_id ='" + xt_id + "' and app_code='" + app_code + "'");
                foreach (DataRow vCacheDataRow in vCacheDataRows)
                {
                    DataRow vDataRow = FindRow(PublicSystemVariableTable, xt_id, vCacheDataRow["blmc"].ToString(), app_code);
                    if (vDataRow == null)
                    {
                        PublicSystemVariableTable.ImportRow(vCacheDataRow);
                    }
                }
                return PublicSystemVariableTable;
            }
            return PublicSystemVariableTable;
        }

        /// <summary>
        /// Builds the name/value list for one system from the cache. It finds the system row, sets
        /// the global group fields, then adds one pair for each cached variable of that app_code
        /// and xt_id, resolved through GetRealValue. It ends with the YHZMC and YHZBT pairs from
        /// the system row. Returns null when the cache is empty, the system is unknown or it has no
        /// variables.
        /// </summary>
        public List<SKeyValuePair> AddvPublicVarToSJYParamList(string xtid, string serverip, string serverid, string port, string appcode)
        {
            if (v_AllSystemVariableTable != null && v_AllSystemVariableTable.Rows.Count > 0)
            {
                DataRow vDataRow = FindSystemTableRow(xtid, serverip, serverid, port, appcode);
                if (vDataRow != null)
                {
                    SetStaticValue(vDataRow["app_code"].ToString());
                    // Filters on both app_code and xt_id, so variables stored for this app_code
                    // under another xt_id are left out.
                    DataRow[] vDataRows = v_AllSystemVariableTable.Select("app_code='" + vDataRow["app_code"].ToString() + "' and xt_id ='" + xtid + "'");
                    if (vDataRows != null && vDataRows.Length > 0)
                    {
                        List<SKeyValuePair> sSKeyValuePairList = new List<SKeyValuePair>();
                        foreach (DataRow r in vDataRows)
                        {
                            SKeyValuePair p = new SKeyValuePair();
                            p.Key = r["blmc"].ToString();
                            string value = "";
                            // The starting "" does not matter; GetRealValue rereads the value from
                            // the row.
                            GetRealValue(r,ref value);
                            p.Value = value;
                            sSKeyValuePairList.Add(p);
                        }
                        string yhzName = vDataRow["yhzname"].ToString();
                        string yhzBT = vDataRow["yhzbt"].ToString();
                        // The group pairs go after the variables.
                        sSKeyValuePairList = ReturnDefaultKeyPair(sSKeyValuePairList, yhzName, yhzBT);
                        return sSKeyValuePairList;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Appends a YHZMC pair and a YHZBT pair unless the list already contains an equal pair; a
        /// null list is replaced by a new one. Contains uses SKeyValuePair's own equality.
        /// </summary>
        public List<SKeyValuePair> ReturnDefaultKeyPair(List<SKeyValuePair> vValuePairLisst, string yhzName, string yhzBT)
        {
            if (vValuePairLisst == null)
            {
                vValuePairLisst = new List<SKeyValuePair>();
            }
            #region
            SKeyValuePair vSKeyValuePair;
            vSKeyValuePair = new SKeyValuePair();
            vSKeyValuePair.Key = "YHZMC";
            vSKeyValuePair.Value = yhzName;
            // Whether a pair with the same key but another value counts as present depends on how
            // SKeyValuePair defines equality.
            if (!vValuePairLisst.Contains(vSKeyValuePair))
            {
                vValuePairLisst.Add(vSKeyValuePair);
            }
            vSKeyValuePair = new SKeyValuePair();
            vSKeyValuePair.Key = "YHZBT";
            vSKeyValuePair.Value = yhzBT;
            if (!vValuePairLisst.Contains(vSKeyValuePair))
            {
                vValuePairLisst.Add(vSKeyValuePair);
            }
            #endregion
            return vValuePairLisst;
        }

        /// <summary>
        /// Returns the cached yhzname of the system, with no server call; null when the system is
        /// unknown.
        /// </summary>
        public string getYHZName(string xtid, string serverip, string serverid, string port,string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                DataRow vDataRow = FindSystemTableRow(xtid, serverip, serverid, port,appcode);
                if (vDataRow != null)
                {
                    return vDataRow["yhzname"].ToString();
                }
            }
            return null;
        }

        /// <summary>
        /// Asks the server for the current user's record and returns its raw "groupnames" text,
        /// without splitting it. Null for a blank reply, a reply containing "ERROR" in any case, an
        /// empty group list or any exception.
        /// </summary>
        public string getAllYHZName(string xtid, string serverip, string serverid, string port, string appcode)
        {
            try
            {
                string user = DataCommunication.GetInstance().GetUser(serverip, serverid, port, StaticAttrible.YHM, appcode);
                // The "ERROR" test is upper-cased and matches anywhere in the reply, so any reply
                // that contains that word is treated as a failure.
                if (user != null && user.Trim() != "" && user.ToUpper().IndexOf("ERROR") < 0)
                {
                    DataSet vDataSet = new DataSet();
                    vDataSet.ReadXml(new StringReader(user));
                    if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                    {
                        // Only the first row of the first table is read.
                        string groupnames = vDataSet.Tables[0].Rows[0]["groupnames"].ToString();
                        if (groupnames.Trim() != "")
                        {
                            return groupnames;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Returns the cached yhzbt of the system, with no server call; null when the system is
        /// unknown.
        /// </summary>
        public string getYHZBT(string xtid, string serverip, string serverid, string port, string appcode)
        {
            if (v_AllSystemVariableTable != null)
            {
                DataRow vDataRow = FindSystemTableRow(xtid, serverip, serverid, port, appcode);
                if (vDataRow != null)
                {
                    return vDataRow["yhzbt"].ToString();
                }
            }
            return null;
        }


        /// <summary>
        /// Overwrites the five login fields of the system row with that app_code and returns it;
        /// null when the app_code is not cached. The file is not saved.
        /// </summary>
        public DataRow Km_E05_UpdateDataRow(string appcode, string yhzname, string yhmqc, string yhzbt, string users, string loaded)
        {
            if (v_AllSystemTable != null)
            {
                DataRow vCacheDataRow = v_AllSystemTable.Rows.Find(appcode);
                if (vCacheDataRow != null)
                {
                    vCacheDataRow.BeginEdit();
                    vCacheDataRow["YHZNAME"] = yhzname;
                    vCacheDataRow["yhmqc"] = yhmqc;
                    vCacheDataRow["yhzbt"] = yhzbt;
                    vCacheDataRow["users"] = users;
                    vCacheDataRow["loaded"] = loaded;
                    vCacheDataRow.EndEdit();
                    return vCacheDataRow;
                }
            }
            return null;
        }

        /// <summary>
        /// Sets only the loaded flag; IsLoaded later checks it for the exact text "TRUE".
        /// </summary>
        public DataRow Km_E05_UpdateDataRow(string appcode, string loaded)
        {
            if (v_AllSystemTable != null)
            {
                DataRow vCacheDataRow = v_AllSystemTable.Rows.Find(appcode);
                if (vCacheDataRow != null)
                {
                    vCacheDataRow.BeginEdit();
                    vCacheDataRow["loaded"] = loaded;
                    vCacheDataRow.EndEdit();
                    return vCacheDataRow;
                }
            }
            return null;
        }

        /// <summary>
        /// Adds a system row whose key is appcode, storing _appcode in TYRZ_APP_CODE. An existing
        /// appcode makes Rows.Add throw, which is caught, and null is returned. The file is not
        /// saved.
        /// </summary>
        public DataRow Km_E05_AddDataRow(string appcode, string xtid, string serverip, string serverid, string port, string yhzname, string yhmqc, string yhzbt, string users, string xtmc, string apptitle, string loaded, string _appcode)
        {
            if (v_AllSystemTable != null)
            {
                DataRow vNewDataRow = v_AllSystemTable.NewRow();
                try
                {
                    vNewDataRow.BeginEdit();
                    vNewDataRow["app_code"] = appcode;
                    vNewDataRow["xtmc"] = xtmc;
                    vNewDataRow["apptitle"] = apptitle;
                    vNewDataRow["fwqdz"] = serverip;
                    vNewDataRow["fwid"] = serverid;
                    vNewDataRow["xt_id"] = xtid;
                    vNewDataRow["port"] = port;
                    vNewDataRow["YHZNAME"] = yhzname;
                    vNewDataRow["yhmqc"] = yhmqc;
                    vNewDataRow["yhzbt"] = yhzbt;
                    vNewDataRow["users"] = users;
                    vNewDataRow["loaded"] = loaded;
                    vNewDataRow["TYRZ_APP_CODE"] = _appcode;
                    vNewDataRow.EndEdit();
                    // The row joins the table only after all fields are set, so the key check runs
                    // once.
                    v_AllSystemTable.Rows.Add(vNewDataRow);
                    return vNewDataRow;
                }
                catch
                {
                }
            }
            return null;
        }

        /// <summary>
        /// Fetches a system's variables from the server and returns them as name/value pairs. With
        /// a usable reply it resolves the login group, creates or updates the KM_E05 row as loaded,
        /// sets the global group fields and merges the variables into the cache. It then lists each
        /// row of the reply's first table with its resolved value. Without a usable reply it still
        /// creates or updates the KM_E05 row, and the list holds only YHZMC and YHZBT.
        /// </summary>
        public List<SKeyValuePair> GetDataFromServer(string xtid, string serverip, string serverid, string port, string _appcode)
        {
            int xt_id = 0;
            // A non-numeric xtid is sent as 0.
            int.TryParse(xtid, out xt_id);
            string appcode = "";
            string yhzname1 = "";
            string yhmqc = "";
            string yhzbt = "";
            string users = "";
            string systemsetting = DataCommunication.GetInstance().GetSystemSetting(serverip, serverid, port, xt_id, _appcode);
            // A reply is usable only when it is not blank and does not contain "ERROR" in any
            // case.
            if (systemsetting != null && systemsetting.Trim() != "" && systemsetting.ToUpper().IndexOf("ERROR") < 0)
            {
                DataSet vDataSet = new DataSet();
                vDataSet.ReadXml(new StringReader(systemsetting));
                if (vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                {
                    // Runs before the merge below because the app_code it finds or creates becomes
                    // the variables' app_code.
                    InitSystemTableFromServerId(xtid, serverip, serverid, port, ref appcode, ref yhzname1, ref yhmqc, ref yhzbt, ref users, _appcode);
                    //这是冻结暂存控制台的系统，由于有登录的管理员组，重新建立KM_E05的变量值......
                    CreateKm_e05DataSource(ref appcode, xtid, serverip, serverid, port, yhzname1, yhmqc, yhzbt, users, "TRUE", _appcode);
                    SetStaticValue(appcode);
                    // Also changes the reply table in place: server values are replaced by cached
                    // ones and local-only variables are added, so the list below includes them.
                    CreateOrSetting_SystemVariableTable(vDataSet, xtid, appcode);
                    List<SKeyValuePair> sSKeyValuePairList = new List<SKeyValuePair>();
                    // ReturnDefaultKeyPair receives this list after the loop; value resolution
                    // uses the cache for any "$" reference.
                    foreach (DataRow r in vDataSet.Tables[0].Rows)
                    {
                        SKeyValuePair p = new SKeyValuePair();
                        p.Key = r["blmc"].ToString();
                        string value = r["value"].ToString();
                        GetRealValue(r, ref value);
                        p.Value = value;
                        sSKeyValuePairList.Add(p);
                    }

                    sSKeyValuePairList = ReturnDefaultKeyPair(sSKeyValuePairList, yhzname1, yhzbt);
                    return sSKeyValuePairList;
                }

            }
            //这是冻结暂存控制台的系统，由于有登录的管理员组，重新建立KM_E05的变量值......
            if (yhzname1 == null || yhzname1.Trim() == "")
            {
                // Reached when the server gave no usable variables, so the system row is still
                // created or updated from cached or user data.
                InitSystemTableFromServerId(xtid, serverip, serverid, port, ref appcode, ref yhzname1, ref yhmqc, ref yhzbt, ref users, _appcode);
                CreateKm_e05DataSource(ref appcode, xtid, serverip, serverid, port, yhzname1, yhmqc, yhzbt, users, "TRUE", _appcode);
                SetStaticValue(appcode);
            }
            {
                List<SKeyValuePair> sSKeyValuePairList = new List<SKeyValuePair>();
                sSKeyValuePairList = ReturnDefaultKeyPair(sSKeyValuePairList, yhzname1, yhzbt);
                return sSKeyValuePairList;
            }
        }

        /// <summary>
        /// Asks the server for the user's groups and returns the first one. Example: "admin,ops"
        /// gives "admin". If the system is cached, its YHZNAME is set in memory. Otherwise a row is
        /// added with a new key, names from resources, a group title fetched from the server and
        /// loaded "FALSE". Null for a blank, "ERROR" or empty reply; exceptions are not caught
        /// here.
        /// </summary>
        public string GetYhZNAME(string xtid, string serverip, string serverid, string port, string _appcode)
        {
            string user = DataCommunication.GetInstance().GetUser(serverip, serverid, port, StaticAttrible.YHM, _appcode);
            if (user != null && user.Trim() != "" && user.ToUpper().IndexOf("ERROR") < 0)
            {
                DataSet vDataSet = new DataSet();
                vDataSet.ReadXml(new StringReader(user));
                if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                {
                    string groupnames = vDataSet.Tables[0].Rows[0]["groupnames"].ToString();
                    if (groupnames.Trim() != "")
                    {
                        // Only the whole string is checked for blanks, so the first element is
                        // used as it is.
                        string[] yhzmclist = groupnames.Split(new char[]{','});
                        DataRow vDataRow = FindSystemTableRow(xtid, serverip, serverid, port, _appcode);
                        if (vDataRow != null)
                        {
                            vDataRow["YHZNAME"] = yhzmclist[0];
                        }
                        else
                        {
                            // Format "N" gives 32 hex digits with no hyphens, used as the new
                            // system's APP_CODE.
                            string app_code = Guid.NewGuid().ToString("N");
                            string mc = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture, "SystemVariable.SystemVariable", "ErrorMsg");
                            string apptitle = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture, "SystemVariable.SystemVariable", "ErrorMsgTitle");
                            //这是冻结暂存控制台的系统，有用户登录，但是图元并没有加载......
                            string yhzbt = GetYhZBT(xtid, serverip, serverid, port, yhzmclist[0], _appcode);
                            Km_E05_AddDataRow(app_code, xtid, serverip, serverid, port, yhzmclist[0], vDataSet.Tables[0].Rows[0]["yhmqc"].ToString(), yhzbt, "", mc, apptitle, "FALSE", _appcode);
                        }
                        return yhzmclist[0];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Fetches one group by name and returns the yhzbt of the first row; null for a blank,
        /// "ERROR" or empty reply. Exceptions are not caught here.
        /// </summary>
        public string GetYhZBT(string xtid, string serverip, string serverid, string port, string groupname, string _appcode)
        {
            string group = DataCommunication.GetInstance().GetGroup(serverip, serverid, port, groupname, _appcode);
            if (group != null && group.Trim() != "" && group.ToUpper().IndexOf("ERROR") < 0)
            {
                DataSet vDataSet = new DataSet();
                vDataSet.ReadXml(new StringReader(group));
                if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                {
                    string yhzbt = vDataSet.Tables[0].Rows[0]["yhzbt"].ToString();
                    if (yhzbt.Trim() != "")
                    {
                        return yhzbt;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Like GetYhZBT but calls GetGroups, which takes a filter text such as the one Update
        /// builds; returns the first row's yhzbt or null.
        /// </summary>
        public string Get_YhZ_BT(string xtid, string serverip, string serverid, string port, string groupname, string _appcode)
        {
            string groups = DataCommunication.GetInstance().GetGroups(serverip, serverid, port, groupname, _appcode);
            if (groups != null && groups.Trim() != "" && groups.ToUpper().IndexOf("ERROR") < 0)
            {
                DataSet vDataSet = new DataSet();
                vDataSet.ReadXml(new StringReader(groups));
                if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                {
                    string yhzbt = vDataSet.Tables[0].Rows[0]["yhzbt"].ToString();
                    if (yhzbt.Trim() != "")
                    {
                        return yhzbt;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Server version of GetValueByName. It fetches the system's variables, updates the KM_E05
        /// row, the global group fields and the cache the way GetDataFromServer does, then looks
        /// the name up in the reply itself. "value" in any case returns the resolved value; any
        /// other type is read as a column. Null for an unusable reply or an unknown name.
        /// </summary>
        public string getValueByName(string Name, string xtid, string serverip, string serverid, string port, string type, string _appcode)
        {
            int xt_id = 0;
            int.TryParse(xtid, out xt_id);
            string systemsetting = DataCommunication.GetInstance().GetSystemSetting(serverip, serverid, port, xt_id, _appcode);
            if (systemsetting != null && systemsetting.Trim() != "" && systemsetting.ToUpper().IndexOf("ERROR") < 0)
            {
                DataSet vDataSet = new DataSet();
                vDataSet.ReadXml(new StringReader(systemsetting));
                if (vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                {
                    string Appcode = "";
                    string yhzname = "";
                    string yhmqc = "";
                    string yhzbt = "";
                    string users = "";
                    InitSystemTableFromServerId(xtid, serverip, serverid, port, ref Appcode, ref yhzname, ref yhmqc, ref yhzbt, ref users,_appcode);
                    //这是冻结暂存控制台的系统，有登录用户，但是图元并没有加载......
                    CreateKm_e05DataSource(ref Appcode, xtid, serverip, serverid, port, yhzname, yhmqc, yhzbt, users, "TRUE", _appcode);
                    SetStaticValue(Appcode);
                    CreateOrSetting_SystemVariableTable(vDataSet, xtid, Appcode);
                    // Looks in the reply's first table, which the merge has already filled with
                    // cached values and local-only variables.
                    DataRow[] vRows = vDataSet.Tables[0].Select("blmc='" + Name + "'");
                    if (vRows != null && vRows.Length > 0)
                    {
                        // Resolution uses the row from the reply, but any "$" reference is looked
                        // up in the cache.
                        if (type.ToLower() == "value")
                        {
                            string value = vRows[0]["value"].ToString();
                            GetRealValue(vRows[0], ref value);
                            return value;
                        }
                        return vRows[0][type].ToString();
                    }

                }
            }
            return null;
        }


        public DataTable ChangValue(DataTable vDataTable, string app_code, string yhzbt, string yhzmc)
        {
            return vDataTable;
        }

        /// <summary>
        /// Fills the ref arguments with the login data for a system. If the cached row found by the
        /// five-part match has a non-blank yhzname, its app_code, yhmqc, yhzname, yhzbt and users
        /// are used and the server is not asked. Otherwise the user record gives the first group
        /// and yhmqc, and the group record gives yhzbt. appcode and users then keep whatever the
        /// cache or the caller supplied. Exceptions stop it partway, leaving some refs set.
        /// </summary>
        private void InitSystemTableFromServerId(string xtid, string serverip, string serverid, string port, ref string appcode, ref string yhzmc, ref string yhmqc, ref string yhzbt, ref string users, string _appcode)
        {
            try
            {
                bool flag = true;

                // An empty cache skips straight to the server lookup.
                if (v_AllSystemTable != null && v_AllSystemTable.Rows.Count > 0)
                {
                    DataRow vDataRow = null;
                    DataRow[] vDataRowArray = v_AllSystemTable.Select("xt_id='" + xtid + "' and fwqdz='" + serverip + "' and fwid='" + serverid + "' and port='" + port + "' and TYRZ_APP_CODE='" + _appcode + "'");
                    if (vDataRowArray != null && vDataRowArray.Length > 0)
                    {
                        vDataRow = vDataRowArray[0];
                    }
                    if (vDataRow != null)
                    {
                        appcode = vDataRow["app_code"].ToString();
                        yhmqc = vDataRow["yhmqc"].ToString();
                        yhzmc = vDataRow["yhzname"].ToString();
                        yhzbt = vDataRow["yhzbt"].ToString();
                        users = vDataRow["users"].ToString();
                        // Only a non-blank cached group name avoids the server round trip.
                        if (yhzmc != null && yhzmc.Trim() != "")
                        {
                            flag = false;
                        }
                    }
                }

                // Also reached when no cached row matched, in which case appcode keeps the
                // caller's value.
                if (flag)
                {
                    string xmlstring = DataCommunication.GetInstance().GetUser(serverip, serverid, port, StaticAttrible.YHM, _appcode);
                    if (xmlstring != null && xmlstring.Trim() != "" && xmlstring.ToUpper().IndexOf("ERROR") < 0)
                    {
                        DataSet vDataSet = new DataSet();
                        vDataSet.ReadXml(new StringReader(xmlstring));
                        if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                        {
                            // Split keeps only the text before the first comma: "admin,ops" gives
                            // "admin".
                            yhzmc = vDataSet.Tables[0].Rows[0]["groupnames"].ToString().Split(new char[] { ',' })[0];
                            yhmqc = vDataSet.Tables[0].Rows[0]["yhmqc"].ToString();

                            xmlstring = DataCommunication.GetInstance().GetGroup(serverip, serverid, port, yhzmc, _appcode);
                            if (xmlstring != null && xmlstring.Trim() != "" && xmlstring.ToUpper().IndexOf("ERROR") < 0)
                            {
                                vDataSet = new DataSet();
                                vDataSet.ReadXml(new StringReader(xmlstring));
                                if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                                {
                                    yhzbt = vDataSet.Tables[0].Rows[0]["yhzbt"].ToString();
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception vException)
            {
            }
        }

        /// <summary>
        /// Public form that creates or updates a system row and then saves the file. An existing
        /// row keeps its key, takes yhzmc, yhzbt and loaded, and has yhmqc and users cleared to "".
        /// A new row gets a new key and resource names, which the server's system model replaces
        /// when it returns a row (its xtmc and xtbt).
        /// </summary>
        public void CreateKm_e05DataSource(string xtid, string serverip, string serverid, string port, string yhzmc, string yhzbt, string loaded, string appcode)
        {

            if (v_AllSystemTable != null)
            {
                string app_code = "";
                DataRow vDataRow = null;
                DataRow[] vDataRowArray = v_AllSystemTable.Select("xt_id='" + xtid + "' and fwqdz='" + serverip + "' and fwid='" + serverid + "' and port='" + port + "' and TYRZ_APP_CODE='" + appcode + "'");
                if (vDataRowArray != null && vDataRowArray.Length > 0)
                {
                    vDataRow = vDataRowArray[0];
                }
                if (vDataRow != null)
                {
                    app_code = vDataRow["app_code"].ToString();
                    // Passing "" clears the cached yhmqc and users of an existing row.
                    Km_E05_UpdateDataRow(app_code, yhzmc, "", yhzbt, "", loaded);
                }
                else
                {
                    // A new random APP_CODE, so each call that finds no match adds a separate row.
                    app_code = Guid.NewGuid().ToString("N");
                    string mc = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture, "SystemVariable.SystemVariable", "Message1");
                    string apptitle = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture, "SystemVariable.SystemVariable", "Message2");
                    DataRow vKM_A01DataRow = GetKm_a01DataRow(xtid, serverip, serverid, port,appcode);
                    if (vKM_A01DataRow != null)
                    {
                        mc = vKM_A01DataRow["xtmc"].ToString();
                        apptitle = vKM_A01DataRow["xtbt"].ToString();
                    }
                    Km_E05_AddDataRow(app_code, xtid, serverip, serverid, port, yhzmc, "", yhzbt, "", mc, apptitle, loaded, appcode);
                }
                // Saves both caches after every call, so the new or changed row reaches the file
                // at once.
                SavePrivateTable();
            }
        }

        /// <summary>
        /// Creates or updates the KM_E05 row for a system and returns its app_code through the
        /// first argument. If the cache is empty, the list has not been asked for and this is not a
        /// temp control frame, it first fetches the full system list from the server once. Found
        /// rows take all five login fields; otherwise a new row is added. The file is not saved
        /// here, and errors are swallowed.
        /// </summary>
        private void CreateKm_e05DataSource(ref string app_code, string xtid, string serverip, string serverid, string port, string yhzmc, string yhmqc, string yhzbt, string users, string loaded, string _appcode)
        {
            try
            {
                // The server list is fetched only while the cache is empty, so a populated cache
                // is never refreshed from here.
                if (v_AllSystemTable == null || v_AllSystemTable.Rows.Count == 0)
                {
                    if (!vIsGetKM_E05)
                    {
                        if (GlobalProperty.GetInstance().GetPropertyValue("IsTempControlFrame") != null)
                        {
                            // tempflag keeps its last value when the property is missing, so one
                            // true reading lasts across calls.
                            tempflag = (bool)GlobalProperty.GetInstance().GetPropertyValue("IsTempControlFrame");
                        }
                        if (!tempflag)
                        {
                            // Set before the request, so a failed or empty reply is not requested
                            // again.
                            vIsGetKM_E05 = true;
                            string xmlstring = DataCommunication.GetInstance().getIntegrationSystems(0);
                            // Both calls reach the one instance, since GetIntance is the only
                            // caller of the private constructor.
                            vSystemVariable.InitSystemTable(xmlstring);
                            this.InitSystemTable(xmlstring);
                        }
                    }
                }
                //查询的逻辑是xt_id和服务器IP和端口和服务器ID，来确定一个app_code，并相应地修改记录
                if (v_AllSystemTable != null)
                {
                    DataRow vDataRow = null;
                    DataRow[] vDataRowArray = v_AllSystemTable.Select("xt_id='" + xtid + "' and fwqdz='" + serverip + "' and fwid='" + serverid + "' and port='" + port + "' and TYRZ_APP_CODE='" + _appcode + "'");
                    if (vDataRowArray != null && vDataRowArray.Length > 0)
                    {
                        vDataRow = vDataRowArray[0];
                    }
                    if (vDataRow != null)
                    {
                        app_code = vDataRow["app_code"].ToString();
                        Km_E05_UpdateDataRow(app_code, yhzmc, yhmqc, yhzbt, users, loaded);
                    }
                    else
                    {
                        // A new random APP_CODE becomes the key of the added row and is returned
                        // to the caller through app_code.
                        app_code = Guid.NewGuid().ToString("N");
                        string mc = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture, "SystemVariable.SystemVariable", "Message3");
                        string apptitle = GlobalResource.GetResourceValue(GlobalCulture.CurrentCulture, "SystemVariable.SystemVariable", "Message4");
                        DataRow vKM_A01DataRow = GetKm_a01DataRow(xtid, serverip, serverid, port, _appcode);
                        if (vKM_A01DataRow != null)
                        {
                            mc = vKM_A01DataRow["xtmc"].ToString();
                            apptitle = vKM_A01DataRow["xtbt"].ToString();
                        }
                        Km_E05_AddDataRow(app_code, xtid, serverip, serverid, port, yhzmc, yhmqc, yhzbt, users, mc, apptitle, loaded, _appcode);
                    }

                }
            }
            catch (Exception vException)
            {
            }
        }

        /// <summary>
        /// Asks the server for the system model and returns the first row of the reply, which
        /// callers read for xtmc and xtbt. A non-numeric xtid is sent as 0. Null for an unusable
        /// reply or any exception.
        /// </summary>
        private DataRow GetKm_a01DataRow(string xtid, string serverip, string serverid, string port, string appcode)
        {
            try
            {
                int xt_id = 0;
                int.TryParse(xtid, out xt_id);
                string systemmodel = DataCommunication.GetInstance().GetSystemModel(serverip, serverid, port, xt_id, appcode);
                if (systemmodel != null && systemmodel.Trim() != "" && systemmodel.ToUpper().IndexOf("ERROR") < 0)
                {
                    DataSet vDataSet = new DataSet();
                    vDataSet.ReadXml(new StringReader(systemmodel));
                    if (vDataSet != null && vDataSet.Tables.Count > 0 && vDataSet.Tables[0].Rows.Count > 0)
                    {
                        return vDataSet.Tables[0].Rows[0];
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return null;
        }

        /// <summary>
        /// Resolves the value a variable actually stands for. The incoming value is ignored and
        /// overwritten from the row. A blank "value" falls back to the default in "mrz", and either
        /// one is passed through Const_MRZ.GetConstValue. If the result contains "$", the text
        /// after the first "$" is upper-cased and used as the name (blmc) of another variable in
        /// the same xt_id and app_code. That variable's value replaces this one, and it is resolved
        /// again by recursion. For example, "$HOST" takes the value of the variable named HOST. If
        /// the referenced name is not found, the converted text is returned unchanged, "$" and all.
        /// Any exception leaves value as it stood at that moment. A reference back to a variable
        /// already on the chain is left unresolved, as an unknown name is.
        /// </summary>
        private void GetRealValue(DataRow vDataRow, ref string value, List<DataRow> vChain = null)
        {
            try
            {
                if (v_AllSystemVariableTable != null && vDataRow != null)
                {
                    // The chain is created on the outer call and passed down, so each row seen in
                    // one resolution is recorded exactly once.
                    if (vChain == null)
                        vChain = new List<DataRow>();
                    vChain.Add(vDataRow);
                    //对关键字进行一次转换
                    value = vDataRow["value"].ToString().Trim();
                    //判断value是否为 ''，如果为'' 则赋值为mrz
                    if (value.Trim() != "")
                    {
                        value = Const_MRZ.GetConstValue(value);
                    }
                    else//赋值为mrz
                    {
                        value = Const_MRZ.GetConstValue(vDataRow["mrz"].ToString());
                    }
                    // Upper-cased before the search: "db$host" becomes "DB$HOST", so the name
                    // looked up is "HOST". With the table's default CaseSensitive of false, a blmc
                    // stored in lower case still matches.
                    string value1 = value.ToUpper().Trim();
                    int indexid = value1.IndexOf("$");
                    if (indexid > -1)
                    {
                        //获取值
                        value1 = value1.Substring(indexid + 1);
                        // Everything after the first "$" is taken as the name, so text before the
                        // "$" is lost once the reference resolves.
                        DataRow vDataRow1 = FindRow(vDataRow["xt_id"].ToString(), value1, vDataRow["app_code"].ToString());
                        // Example: A holds "$B" and B holds "$A". Resolving A moves to B; B's "$A"
                        // finds A already on the chain, so the result is B's converted text, "$A".
                        if (vDataRow1 != null && !vChain.Contains(vDataRow1))
                        {
                            //对关键字进行一次转换
                            value = vDataRow1["value"].ToString().Trim();
                            //判断value是否为 ''，如果为'' 则赋值为mrz
                            if (value.Trim() != "")
                            {
                                value = Const_MRZ.GetConstValue(value);
                            }
                            else//赋值为mrz
                            {
                                value = Const_MRZ.GetConstValue(vDataRow1["mrz"].ToString());
                            }
                            // The recursive call rereads vDataRow1 from scratch, converts it again
                            // and follows any further "$" reference.
                            GetRealValue(vDataRow1, ref value, vChain);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// True only when the matching system row's loaded column, trimmed, is exactly "TRUE";
        /// "true" or a missing row gives false.
        /// </summary>
        public bool IsLoaded(string serverip, string serverid, string port, int xt_id, string appcode)
        {
            if (v_AllSystemTable != null)
            {
                DataRow vDataRow = FindSystemTableRow(xt_id.ToString(), serverip, serverid, port, appcode);
                // xt_id is turned into text to match the string column.
                if (vDataRow != null && vDataRow["loaded"].ToString().Trim() == "TRUE")
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a one-entry dictionary mapping the cached group name of the system to its YHZBT;
        /// null when no row matches or the name is blank.
        /// </summary>
        public Dictionary<string, string> GetUserGroupDictionary(string serverip, string serverid, string port, string xtid, string appcode)
        {
            if (v_AllSystemTable != null)
            {
                DataRow vDataRow = null;
                DataRow[] vDataRowArray = v_AllSystemTable.Select("xt_id='" + xtid + "' and fwqdz='" + serverip + "' and fwid='" + serverid + "' and port='" + port + "' and TYRZ_APP_CODE='" + appcode + "'");
                if (vDataRowArray != null && vDataRowArray.Length > 0)
                {
                    vDataRow = vDataRowArray[0];
                }
                if (vDataRow != null)
                {
                    string yhzname = vDataRow["YHZNAME"].ToString();
                    if (yhzname.Trim() != "")
                    {
                        Dictionary<string, string> vDictionary = new Dictionary<string, string>();
                        vDictionary.Add(yhzname, vDataRow["YHZBT"].ToString());
                        return vDictionary;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same result as the five-part overload, but the system is found by app_code alone.
        /// </summary>
        public Dictionary<string, string> GetUserGroupDictionary(string appcode)
        {
            if (v_AllSystemTable != null)
            {
                DataRow vDataRow = null;
                DataRow[] vDataRowArray = v_AllSystemTable.Select("app_code='" + appcode + "'");
                if (vDataRowArray != null && vDataRowArray.Length > 0)
                {
                    vDataRow = vDataRowArray[0];
                }
                if (vDataRow != null)
                {
                    string yhzname = vDataRow["YHZNAME"].ToString();
                    if (yhzname.Trim() != "")
                    {
                        Dictionary<string, string> vDictionary = new Dictionary<string, string>();
                        vDictionary.Add(yhzname, vDataRow["YHZBT"].ToString());
                        return vDictionary;
                    }
                }
            }
            return null;
        }
        #endregion
        #endregion
    }
}
