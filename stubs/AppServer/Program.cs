// Stands in for the application server that the SystemVariable module talks to through
// DataCommunications.DataCommunication. It is a plain stand-in, not the real server: it loads one
// DataSet XML data file and answers each GET /{serviceid}/{Method}?name=value&... from that data,
// looking rows up by the request's values. Every answer is UTF-8 text with status 200; a failed
// lookup answers a text beginning with "ERROR:" and the reason.
//
//   mono AppServer.exe <port> [dataFile]      (default dataFile: data.xml beside the exe)
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;

namespace AppServer
{
    internal static class Program
    {
        // Tables the server's own methods answer from; every other table is a data object.
        private static readonly string[] ServiceTables = { "KM_E05", "SystemVariable", "User", "Group", "SystemModel" };
        private static DataSet vData;

        private static int Main(string[] args)
        {
            int vPort;
            if (args.Length < 1 || !int.TryParse(args[0], out vPort))
            {
                Console.Error.WriteLine("usage: mono AppServer.exe <port> [dataFile]");
                return 2;
            }
            string vFile = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.xml");
            vData = new DataSet();
            vData.ReadXml(vFile);
            HttpListener vListener = new HttpListener();
            vListener.Prefixes.Add("http://127.0.0.1:" + vPort + "/");
            vListener.Start();
            Console.WriteLine("AppServer stand-in listening on http://127.0.0.1:" + vPort + "/ with data " + vFile);
            while (true)
            {
                HttpListenerContext vContext = vListener.GetContext();
                try
                {
                    byte[] vBytes = new UTF8Encoding(false).GetBytes(Answer(vContext.Request.RawUrl));
                    vContext.Response.StatusCode = 200;
                    vContext.Response.ContentType = "text/xml; charset=utf-8";
                    vContext.Response.ContentLength64 = vBytes.Length;
                    vContext.Response.OutputStream.Write(vBytes, 0, vBytes.Length);
                    vContext.Response.Close();
                }
                catch (Exception vE)
                {
                    Console.Error.WriteLine("AppServer: answer not sent: " + vE.Message);
                }
            }
        }

        /// <summary>Answers one request given as its raw path and query; never throws.</summary>
        private static string Answer(string rawUrl)
        {
            int vMark = rawUrl.IndexOf('?');
            string vPath = (vMark < 0 ? rawUrl : rawUrl.Substring(0, vMark)).TrimEnd('/');
            string vMethod = vPath.Substring(vPath.LastIndexOf('/') + 1);
            Dictionary<string, string> q = new Dictionary<string, string>();
            Func<string, string> Unescape = text => Uri.UnescapeDataString(text.Replace('+', ' '));
            foreach (string vPair in (vMark < 0 ? "" : rawUrl.Substring(vMark + 1)).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] vParts = vPair.Split(new[] { '=' }, 2);
                q[Unescape(vParts[0])] = vParts.Length > 1 ? Unescape(vParts[1]) : "";
            }
            Func<string, string> Get = name => q.ContainsKey(name) ? q[name] : "";
            try
            {
                switch (vMethod)
                {
                    case "getIntegrationSystems":
                        return Rows("KM_E05", Table("KM_E05").Select());
                    case "GetSystemSetting":
                        if (Find("SystemModel", "xt_id", Get("xt_id")).Length == 0)
                            return "ERROR: unknown system xt_id=" + Get("xt_id");
                        return Rows("SystemVariable", Find("SystemVariable", "xt_id", Get("xt_id")));
                    case "GetUser":
                        return First("User", "yhm", Get("yhm"), "user");
                    case "GetGroup":
                        return First("Group", "yhzmc", Get("groupname"), "group");
                    case "GetGroups":
                        // The filter is applied exactly as sent; one that does not evaluate ends in the catch below.
                        return Rows("Group", Table("Group").Select(Get("filter")));
                    case "GetSystemModel":
                        return First("SystemModel", "xt_id", Get("xt_id"), "system");
                    case "GetDataObjectCompressData":
                        return DataObject(Get("sjyid"));
                    default:
                        return "ERROR: unknown method \"" + vMethod + "\"";
                }
            }
            catch (Exception vE)
            {
                return "ERROR: " + vMethod + " failed: " + vE.Message;
            }
        }

        private static DataTable Table(string name)
        {
            if (!vData.Tables.Contains(name) || vData.Tables[name].TableName != name)
                throw new InvalidOperationException("the data file has no table \"" + name + "\"");
            return vData.Tables[name];
        }

        /// <summary>Rows of a table whose column equals the value (compared in code, trimmed, ordinal).</summary>
        private static DataRow[] Find(string table, string column, string value)
        {
            return Table(table).Rows.Cast<DataRow>().Where(r => string.Equals(r[column].ToString().Trim(), value.Trim(), StringComparison.Ordinal)).ToArray();
        }

        private static string First(string table, string column, string value, string what)
        {
            DataRow[] vRows = Find(table, column, value);
            if (vRows.Length == 0)
                return "ERROR: unknown " + what + " \"" + value + "\"";
            return Rows(table, new[] { vRows[0] });
        }

        /// <summary>DataSet XML (no schema) holding the given rows of the named table.</summary>
        private static string Rows(string table, DataRow[] rows)
        {
            DataSet vAnswer = new DataSet("NewDataSet");
            vAnswer.Tables.Add(Table(table).Clone());
            foreach (DataRow vRow in rows)
                vAnswer.Tables[0].ImportRow(vRow);
            StringWriter vWriter = new StringWriter();
            vAnswer.WriteXml(vWriter, XmlWriteMode.IgnoreSchema);
            return vWriter.ToString();
        }

        /// <summary>A data object (any table but the service tables) as data-set/metaFields/rows XML.</summary>
        private static string DataObject(string sjyid)
        {
            if (Array.IndexOf(ServiceTables, sjyid) >= 0 || !vData.Tables.Contains(sjyid) || vData.Tables[sjyid].TableName != sjyid)
                return "ERROR: unknown data object \"" + sjyid + "\"";
            DataTable vTable = vData.Tables[sjyid];
            StringBuilder vText = new StringBuilder();
            using (XmlWriter w = XmlWriter.Create(vText, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                w.WriteStartElement("data-set");
                w.WriteStartElement("metaFields");
                foreach (DataColumn c in vTable.Columns)
                    Field(w, "field", c.ColumnName, null);
                w.WriteEndElement();
                w.WriteStartElement("rows");
                foreach (DataRow r in vTable.Rows)
                {
                    w.WriteStartElement("row");
                    foreach (DataColumn c in vTable.Columns)
                        Field(w, "column", c.ColumnName, r[c].ToString());
                    w.WriteEndElement();
                }
                w.WriteEndDocument();
            }
            return vText.ToString();
        }

        private static void Field(XmlWriter w, string element, string name, string value)
        {
            w.WriteStartElement(element);
            w.WriteAttributeString("name", name);
            if (value != null)
                w.WriteAttributeString("value", value);
            w.WriteEndElement();
        }
    }
}
