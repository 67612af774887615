/*
 * Adds the picked point to the shared prompt result. The base constructor maps the status and
 * string, then the Point3d is copied from the ZwCAD result. Create wraps the constructor for use
 * as a delegate.
 */
using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;
namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptPointResult : ChPromptResult
    {
        public Point3d Value { get; private set; }

        public ChPromptPointResult(PromptPointResult promptPointResult) 
            : base(promptPointResult)
        {
            Value = promptPointResult.Value;
        }

        public static ChPromptPointResult Create(PromptPointResult promptPointResult) => new ChPromptPointResult(promptPointResult);

    }
}
