/*
 * Wraps a single settable string Value for returning a result through an object.
 */
namespace DordaVik.Forms
{
    /// <summary>
    /// 用于输出参数的包装类
    /// </summary>
    public class OutParamWrapper
    {
        public string Value { get; set; }
    }
}
