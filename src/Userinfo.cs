/*
 * Holds the signed-in user's details as plain strings: a name, a full name, a unit, and group
 * names, types and classifications along with user types. Each plural field is kept as a single
 * string and is never split or parsed here. Every field stays null until it is set, and the
 * properties only store and return values.
 */
namespace SystemVariable
{
    /// <summary>
    /// 登陆的用户信息.
    /// </summary>
    class Userinfo
    {
        string yhm, yhmqc, szdw;
        string groupNames;// 组名称
        string groupTypes;// 组类型
        string groupClassifications;// 组分类
        string userTypes;// 用户类型
        public string YHM
        {
            get { return yhm; }
            set { yhm = value; }
        }
        public string YHMQC
        {
            get { return yhmqc; }
            set { yhmqc = value; }
        }
        public string SZDW
        {
            get { return szdw; }
            set { szdw = value; }
        }



        public string GROUPNAMES
        {
            get { return groupNames; }
            set { groupNames = value; }
        }

        public string GROUPTYPES
        {
            get { return groupTypes; }
            set { groupTypes = value; }
        }

        public string GROUPCLASSIFICATIONS
        {
            get { return groupClassifications; }
            set { groupClassifications = value; }
        }

        public string USERTYPES
        {
            get { return userTypes; }
            set { userTypes = value; }
        }
        /// <summary>
        /// Gives only the default type name, so user details do not appear when an instance is
        /// printed.
        /// </summary>
        public override string ToString()
        {
            return base.ToString();
        }
    }
}
