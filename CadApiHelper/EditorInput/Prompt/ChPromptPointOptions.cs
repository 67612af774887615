/*
 * Wraps a ZwCAD PromptPointOptions for point prompts. Model is fixed in the constructor, and every
 * property reads or writes it directly, so the wrapper holds no state. Members shared with corner
 * prompts, including BasePoint and UseDashedLine, go through the PromptCornerOptions base type.
 * Message and keyword members go through PromptOptions, and UseBasePoint is read on Model itself.
 */
using CadApiHelper.Interfaces;

using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptPointOptions : IChWrapper<PromptPointOptions>, IKeywordCollection
    {
        public PromptPointOptions Model { get; }

        public bool UseBasePoint
        {
            get => Model.UseBasePoint;
            set => Model.UseBasePoint = value;
        }

        public ChPromptPointOptions(string prompt) => Model = new PromptPointOptions(prompt);

        /// <summary>
        /// The cast only picks the base-class property; the value lands on Model like every other
        /// setting here.
        /// </summary>
        public bool UseDashedLine { get => ((PromptCornerOptions)Model).UseDashedLine; set => ((PromptCornerOptions)Model).UseDashedLine = value; }
        public bool LimitsChecked { get => ((PromptCornerOptions)Model).LimitsChecked; set => ((PromptCornerOptions)Model).LimitsChecked = value; }
        public Point3d BasePoint { get => ((PromptCornerOptions)Model).BasePoint; set => ((PromptCornerOptions)Model).BasePoint = value; }
        public bool AllowNone { get => ((PromptCornerOptions)Model).AllowNone; set => ((PromptCornerOptions)Model).AllowNone = value; }
        public bool AllowArbitraryInput { get => ((PromptCornerOptions)Model).AllowArbitraryInput; set => ((PromptCornerOptions)Model).AllowArbitraryInput = value; }
        public string Message { get => ((PromptOptions)Model).Message; set => ((PromptOptions)Model).Message = value; }
        public KeywordCollection Keywords => ((PromptOptions)Model).Keywords;
        public bool IsReadOnly => ((PromptOptions)Model).IsReadOnly;
        public bool AppendKeywordsToMessage { get => ((PromptOptions)Model).AppendKeywordsToMessage; set => ((PromptOptions)Model).AppendKeywordsToMessage = value; }

        public void SetMessageAndKeywords(string promptAndKwords, string globalKwords) => ((PromptOptions)Model).SetMessageAndKeywords(promptAndKwords, globalKwords);
    }
}
