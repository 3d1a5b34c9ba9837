namespace ClassDefine
{
    /// <summary>
    /// 变量名与变量值的键值对.
    /// A struct, so two pairs with the same key and value are equal and List.Contains finds them.
    /// </summary>
    public struct SKeyValuePair
    {
        public string Key;
        public string Value;
    }
}
