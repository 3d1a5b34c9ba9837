namespace ClassDefine
{
    /// <summary>
    /// 系统变量组件的基接口,ISystemVarControl 由它派生.
    /// </summary>
    public interface ISystemVariable
    {
    }
}
