using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    /// <summary>
    /// Interface que traz uma coleção de kewords
    /// </summary>
    public interface IKeywordCollection
    {
        /// <summary>
        /// Coleção de kewords
        /// </summary>
        KeywordCollection Keywords { get; }
    }
}
