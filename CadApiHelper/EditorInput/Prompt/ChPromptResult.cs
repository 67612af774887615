/*
 * Holds the parts of a ZwCAD prompt result that the typed results share: the entered string and a
 * status translated into ChPromptStatus. The double, integer and point result classes derive from
 * it, and the selection result reuses GetStatus for its own mapping.
 */
using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptResult
    {
        public string StringResult { get; private set; }
        public ChPromptStatus Status { get; private set; }
     
        public ChPromptResult(PromptResult promptResult)
        {
            StringResult = promptResult.StringResult;
            Status = GetStatus(promptResult.Status);
        }                

        public static ChPromptResult Create(PromptResult promptResult) => new ChPromptResult(promptResult);

        /// <summary>
        /// Each listed ZwCAD status maps to the member of the same name; any other value falls back
        /// to None rather than throwing.
        /// </summary>
        public static ChPromptStatus GetStatus(PromptStatus status)
        {
            switch (status)
            {
                case PromptStatus.Cancel:
                    return ChPromptStatus.Cancel;
                case PromptStatus.Error:
                    return ChPromptStatus.Error;
                case PromptStatus.Keyword:
                    return ChPromptStatus.Keyword;
                case PromptStatus.Modeless:
                    return ChPromptStatus.Modeless;
                case PromptStatus.None:
                    return ChPromptStatus.None;
                case PromptStatus.OK:
                    return ChPromptStatus.OK;
                case PromptStatus.Other:
                    return ChPromptStatus.Other;
                default:
                    return ChPromptStatus.None;
            }
        }
    }
}
