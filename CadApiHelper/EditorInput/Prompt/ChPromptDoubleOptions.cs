/*
 * Wraps a ZwCAD PromptDoubleOptions built from a single message string and exposes its settings as
 * pass-through properties. Model is fixed in the constructor and holds all state, so reads and
 * writes on this class and on Model affect the same object. Flags shared by numeric prompts go
 * through the PromptNumericalOptions base type, and message and keyword members go through
 * PromptOptions.
 */
using CadApiHelper.Interfaces;

using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptDoubleOptions : IChWrapper<PromptDoubleOptions>, IKeywordCollection
    {
        public PromptDoubleOptions Model { get; }

        public double DefaultValue { get => Model.DefaultValue; set => Model.DefaultValue = value; }

        /// <summary>
        /// Each forwarding property holds no copy, so setting DefaultValue before or after
        /// UseDefaultValue leaves Model in the same state.
        /// </summary>
        public bool UseDefaultValue { get => ((PromptNumericalOptions)Model).UseDefaultValue; set => ((PromptNumericalOptions)Model).UseDefaultValue = value; }

        public bool AllowZero { get => ((PromptNumericalOptions)Model).AllowZero; set => ((PromptNumericalOptions)Model).AllowZero = value; }

        public bool AllowNone { get => ((PromptNumericalOptions)Model).AllowNone; set => ((PromptNumericalOptions)Model).AllowNone = value; }

        public bool AllowNegative { get => ((PromptNumericalOptions)Model).AllowNegative; set => ((PromptNumericalOptions)Model).AllowNegative = value; }

        public bool AllowArbitraryInput { get => ((PromptNumericalOptions)Model).AllowArbitraryInput; set => ((PromptNumericalOptions)Model).AllowArbitraryInput = value; }

        public string Message { get => ((PromptOptions)Model).Message; set => ((PromptOptions)Model).Message = value; }
        public KeywordCollection Keywords => ((PromptOptions)Model).Keywords;
        public bool IsReadOnly => ((PromptOptions)Model).IsReadOnly;
        public bool AppendKeywordsToMessage { get => ((PromptOptions)Model).AppendKeywordsToMessage; set => ((PromptOptions)Model).AppendKeywordsToMessage = value; }

        public ChPromptDoubleOptions(string msg) => Model = new PromptDoubleOptions(msg);

        public void SetMessageAndKeywords(string promptAndKwords, string globalKwords) => ((PromptOptions)Model).SetMessageAndKeywords(promptAndKwords, globalKwords);
    }
}
