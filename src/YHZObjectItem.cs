/*
 * Holds a user group's name, title and member list as strings, and shows the group name when it is
 * turned into text.
 */
namespace SystemVariable
{
    /// <summary>
    /// 用户组的属性对象.
    /// </summary>
    class YHZObjectItem
    {
        string yhzmc;
        string yhzbt;
        string users;
        public string YHZMC
        {
            get { return yhzmc; }
            set { yhzmc = value; }
        }
        public string YHZBT
        {
            get { return yhzbt; }
            set { yhzbt = value; }
        }
        public string USERS
        {
            get { return users; }
            set { users = value; }
        }

        public override string ToString()
        {
            // When a name is set, ToString returns it, even if it is an empty string; only a null
            // name falls back to the default type name.
            if (yhzmc != null) {
                return yhzmc;
            }
            return base.ToString();
        }
    }
}
