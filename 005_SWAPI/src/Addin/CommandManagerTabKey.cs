namespace SW_API.Addin
{
    using SolidWorks.Interop.sldworks;

    /// <summary>
    /// Neither Equals nor GetHashCode is overridden, so two keys with equal values are different
    /// dictionary keys.
    /// </summary>
    public class CommandManagerTabKey
    {
        /// <summary>
        /// 取得、設定 CommandTab タイトル
        /// </summary>
        public string Title { get; set; } = default;

        /// <summary>
        /// 取得、設定 ModelType
        /// </summary>
        public DocumentTypes ModelType { get; set; } = default;
    }
}
