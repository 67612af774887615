/*
 * Adds the entered number to the shared prompt result. The base constructor maps the status and
 * string, then Value is copied from the ZwCAD result. Create wraps the constructor for use as a
 * delegate.
 */
using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptDoubleResult : ChPromptResult
    {
        public double Value { get; private set; }
                
        public ChPromptDoubleResult(PromptDoubleResult promptDoubleResult)
            : base(promptDoubleResult)
        {
            Value = promptDoubleResult.Value;
        }

        public static ChPromptDoubleResult Create(PromptDoubleResult promptDoubleResult) => new ChPromptDoubleResult(promptDoubleResult);

    }
}
