/*
 * Holds the settings for a web service call as plain get/set properties: server IP, port, service
 * ID, system and data-source IDs, a message text and app codes. Nothing is validated or derived.
 * Each property only stores and returns its field. pramsg, appCode and tyrz_app_code start as
 * empty strings, while the other fields start as null until they are set.
 */
namespace SystemVariable
{
    /// <summary>
    /// WebService调用的指令.
    /// </summary>
    class MobleServiceValue
    {
        /// <summary>
        /// Callers reading ServerIP, Port, ServiceID, XT_ID, SJYID or BLMC before setting them get
        /// null, but Pramsg, AppCode and TYRZ_APP_CODE give an empty string.
        /// </summary>
        string pramsg="", 
        serverip, 
        serviceid, 
        port, 
        xt_id, 
        sjyid, 
        blmc,
        appCode = "",tyrz_app_code="";
        public string TYRZ_APP_CODE
        {
            get { return tyrz_app_code; }
            set { tyrz_app_code = value; }
        }
        public string ServerIP
        {
            get { return serverip; }
            set { serverip = value; }
        }
        public string ServiceID
        {
            get { return serviceid; }
            set { serviceid = value; }
        }
        public string Port
        {
            get { return port; }
            set { port = value; }
        }
        public string XT_ID
        {
            get { return xt_id; }
            set { xt_id = value; }
        }
        public string SJYID
        {
            get { return sjyid; }
            set { sjyid = value; }
        }
        public string Pramsg
        {
            get { return pramsg; }
            set { pramsg = value; }
        }

        /// <summary>
        /// This gives only the default type name, so logging an instance does not show its
        /// settings.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }

        public string BLMC
        {
            get { return blmc; }
            set { blmc = value; }
        }

        public string AppCode
        {
            get { return appCode; }
            set { appCode = value; }
        }
    }
}
