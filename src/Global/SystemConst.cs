using System;
using System.IO;

namespace Global
{
    /// <summary>
    /// 系统常量.
    /// </summary>
    public class SystemConst
    {
        /// <summary>
        /// 用户资源目录,位于程序旁边. Callers append the user name straight to it, so it ends with
        /// a separator.
        /// </summary>
        public static readonly string vUserResourceDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UserResource") + Path.DirectorySeparatorChar;
    }
}
