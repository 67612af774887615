/*
 * Carries the outcome of a selection prompt: the SelectionSet reference and the status mapped by
 * ChPromptResult.GetStatus, both taken at construction. KeywordResult is not filled from the ZwCAD
 * result and stays null unless code in this assembly sets it.
 */
using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptSelectionResult
    {
        public SelectionSet Value { get; private set; }
        public ChPromptStatus Status { get; private set; }
        public string KeywordResult { get; internal set; }

        public ChPromptSelectionResult(PromptSelectionResult promptSelectionResult)
        {
            Value = promptSelectionResult.Value;
            Status = ChPromptResult.GetStatus(promptSelectionResult.Status);
        }

        public static ChPromptSelectionResult Create(PromptSelectionResult promptSelectionResult) 
            => new ChPromptSelectionResult(promptSelectionResult);
    }
}
