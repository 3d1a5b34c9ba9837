/*
 * Declares static string slots shared across the process, three delegate signatures, and an
 * interface for getting, setting and creating named values. Each lookup is scoped by an XTID and
 * an appcode, and some overloads add a server address, id and port. No behaviour is implemented
 * here, and the interface also inherits ISystemVariable.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using ClassDefine;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace SystemVariable
{
#region StaticComm
    /// <summary>
    /// The fields have no initializers, so each stays null until some code assigns it, and every
    /// assignment is seen by all callers.
    /// </summary>
    class StaticAttrible
    {
        public static string YHM;
        public static string YHMQC;
        public static string YHMM;
        public static string XTSJ;
        public static string YHZBT;
        public static string YHZMC;
    }
#endregion

#region Delegate
    /// <summary>
    /// Being internal, this delegate can be used only inside this assembly.
    /// </summary>
    internal delegate void FillTreeEventHandler(DataTable vDataTable);
    public delegate void GetDataSourceData(string aFilterStr);
    public delegate string GetSystemValue();
#endregion

    /// <summary>
    /// 系统参数管理接口
    /// </summary>
    public interface ISystemVarControl : ISystemVariable
    {
        /// <summary>
        /// Each getter and setter comes as a pair, where the second overload adds serverip,
        /// serverid and port.
        /// </summary>
        string getValueByName(string Name, string XTID, string appcode);
        string getValueByName(string Name, string xtid, string serverip, string serverid, string port, string appcode);
        string getValueDataType(string Name, string XTID, string appcode);
        string getValueDataType(string Name, string xtid, string serverip, string serverid, string port, string appcode);
        void setValueByName(string Name, string Value, string XTID, string appcode);
        void setValueByName(string Name, string Value, string xtid, string serverip, string serverid, string port, string appcode);
        bool createValue(string XTID, string Name, string DataType, string Value, string Expression, bool isPublicValue, string appcode);
        void Initialize(string initXML);
        string getPrivateValues();
        void setPrivateValues(string XMLStr);
        string getFormTitle();
        string getYHZBT(string xtid, string serverip, string serverid, string port, string groupname, string appcode);
        void Save();
        /// <summary>
        /// Hashtable does not override Equals, so these keys compare by reference and an
        /// equal-looking table will not match an existing key.
        /// </summary>
        Dictionary<Hashtable, bool> DataSetGetInfo();
    }
}
