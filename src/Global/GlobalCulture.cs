namespace Global
{
    /// <summary>
    /// 当前界面语言,界面按 zh-CN 编写.
    /// </summary>
    public class GlobalCulture
    {
        public static string CurrentCulture = "zh-CN";
    }
}
