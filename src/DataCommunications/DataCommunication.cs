using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace DataCommunications
{
    /// <summary>
    /// 与应用服务器通讯的客户端.
    /// Every call is one HTTP GET to http://{serverip}:{port}/{serviceid}/{MethodName}?name=value&amp;...
    /// and returns the answer's body as UTF-8 text, unchanged. A call never throws: any failure
    /// (no setting, bad address, refused, timed out, HTTP error) returns a text that begins with
    /// "ERROR:" and gives the reason.
    /// </summary>
    public class DataCommunication
    {
        /// <summary>
        /// appSettings key of the integration server's base URL, for example http://127.0.0.1:8090/svc.
        /// </summary>
        private const string IntegrationServerUrlKey = "IntegrationServerUrl";
        /// <summary>
        /// Time allowed for connecting and for reading the answer, in milliseconds.
        /// </summary>
        private const int RequestTimeout = 15000;

        private static DataCommunication vDataCommunication;

        private DataCommunication()
        {
        }

        /// <summary>
        /// 获取唯一实例
        /// </summary>
        public static DataCommunication GetInstance()
        {
            if (vDataCommunication == null)
            {
                vDataCommunication = new DataCommunication();
            }
            return vDataCommunication;
        }

        #region Server calls
        /// <summary>
        /// 获取集成系统列表 (table KM_E05). The server is the one named by appSettings IntegrationServerUrl.
        /// </summary>
        public string getIntegrationSystems(int type)
        {
            string vBaseUrl;
            try
            {
                vBaseUrl = ConfigurationManager.AppSettings[IntegrationServerUrlKey];
            }
            catch (Exception vE)
            {
                return "ERROR: cannot read the config file: " + vE.Message;
            }
            if (vBaseUrl == null || vBaseUrl.Trim() == "")
            {
                return "ERROR: appSettings key '" + IntegrationServerUrlKey + "' is not set in the config file";
            }
            return Request(vBaseUrl.Trim().TrimEnd('/') + "/getIntegrationSystems", "type", type.ToString());
        }

        /// <summary>
        /// 获取系统的变量定义 (table SystemVariable)
        /// </summary>
        public string GetSystemSetting(string serverip, string serverid, string port, int xt_id, string appcode)
        {
            return Request(ServiceUrl(serverip, serverid, port, "GetSystemSetting"), "xt_id", xt_id.ToString(), "appcode", appcode);
        }

        /// <summary>
        /// 获取用户信息
        /// </summary>
        public string GetUser(string serverip, string serverid, string port, string yhm, string appcode)
        {
            return Request(ServiceUrl(serverip, serverid, port, "GetUser"), "yhm", yhm, "appcode", appcode);
        }

        /// <summary>
        /// 获取一个用户组
        /// </summary>
        public string GetGroup(string serverip, string serverid, string port, string groupname, string appcode)
        {
            return Request(ServiceUrl(serverip, serverid, port, "GetGroup"), "groupname", groupname, "appcode", appcode);
        }

        /// <summary>
        /// 按过滤条件获取用户组, for example filter yhzmc in ('admin')
        /// </summary>
        public string GetGroups(string serverip, string serverid, string port, string filter, string appcode)
        {
            return Request(ServiceUrl(serverip, serverid, port, "GetGroups"), "filter", filter, "appcode", appcode);
        }

        /// <summary>
        /// 获取系统模型 (xtmc, xtbt)
        /// </summary>
        public string GetSystemModel(string serverip, string serverid, string port, int xt_id, string appcode)
        {
            return Request(ServiceUrl(serverip, serverid, port, "GetSystemModel"), "xt_id", xt_id.ToString(), "appcode", appcode);
        }

        /// <summary>
        /// 获取数据对象的数据 (data-set/metaFields/rows XML)
        /// </summary>
        public string GetDataObjectCompressData(string serverip, string serviceid, string port, string xt_id, string sjyid, string pramsg, string appcode)
        {
            return Request(ServiceUrl(serverip, serviceid, port, "GetDataObjectCompressData"), "xt_id", xt_id, "sjyid", sjyid, "pramsg", pramsg, "appcode", appcode);
        }
        #endregion

        #region Request helpers
        /// <summary>
        /// 组合服务地址 http://{serverip}:{port}/{serviceid}/{method}
        /// </summary>
        private static string ServiceUrl(string serverip, string serviceid, string port, string method)
        {
            return "http://" + (serverip ?? "").Trim() + ":" + (port ?? "").Trim() + "/" + Uri.EscapeDataString((serviceid ?? "").Trim()) + "/" + method;
        }

        /// <summary>
        /// Sends one GET to url with the given name/value pairs (values URL-encoded, null sent as
        /// empty) and returns the body as UTF-8 text, or "ERROR: reason" on any failure.
        /// </summary>
        private static string Request(string url, params string[] nameValues)
        {
            try
            {
                StringBuilder vQuery = new StringBuilder();
                for (int i = 0; i + 1 < nameValues.Length; i += 2)
                {
                    vQuery.Append(i == 0 ? "?" : "&");
                    vQuery.Append(nameValues[i]).Append("=").Append(Uri.EscapeDataString(nameValues[i + 1] ?? ""));
                }
                HttpWebRequest vRequest = (HttpWebRequest)WebRequest.Create(url + vQuery.ToString());
                vRequest.Method = "GET";
                vRequest.Timeout = RequestTimeout;
                vRequest.ReadWriteTimeout = RequestTimeout;
                using (HttpWebResponse vResponse = (HttpWebResponse)vRequest.GetResponse())
                using (StreamReader vReader = new StreamReader(vResponse.GetResponseStream(), Encoding.UTF8))
                {
                    return vReader.ReadToEnd();
                }
            }
            catch (WebException vE)
            {
                HttpWebResponse vResponse = vE.Response as HttpWebResponse;
                if (vResponse != null)
                {
                    string vStatus = (int)vResponse.StatusCode + " " + vResponse.StatusDescription;
                    vResponse.Close();
                    return "ERROR: HTTP " + vStatus + " from " + url;
                }
                return "ERROR: " + vE.Status + ": " + vE.Message + " (" + url + ")";
            }
            catch (Exception vE)
            {
                return "ERROR: " + vE.GetType().Name + ": " + vE.Message + " (" + url + ")";
            }
        }
        #endregion
    }
}
