/*
 * Adds the entered integer to the shared prompt result. The base constructor maps the status and
 * string, then Value is copied from the ZwCAD result. Create wraps the constructor for use as a
 * delegate.
 */
using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptIntegerResult : ChPromptResult
    {
        public int Value { get; private set; }
                
        public ChPromptIntegerResult(PromptIntegerResult promptIntegerResult)
            :base(promptIntegerResult)
        {
            Value = promptIntegerResult.Value;
        }

        public static ChPromptIntegerResult Create(PromptIntegerResult promptIntegerResult) => new ChPromptIntegerResult(promptIntegerResult);

    }
}
