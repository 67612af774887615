/*
 * Wraps a ZwCAD PromptIntegerOptions and forwards every option to it. Model is built once by one
 * of three constructors, chosen by how much the caller supplies: a plain message, a prompt with
 * keywords plus global keywords, or those plus lower and upper bounds. The wrapper stores nothing
 * itself. Numeric flags go through the PromptNumericalOptions base type, and message and keyword
 * members go through PromptOptions.
 */
using CadApiHelper.Interfaces;

using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptIntegerOptions : IChWrapper<PromptIntegerOptions>, IKeywordCollection
    {
        public PromptIntegerOptions Model { get; }

        /// <summary>
        /// The limits are forwarded as they are; nothing here checks that LowerLimit stays at or
        /// below UpperLimit.
        /// </summary>
        public int UpperLimit { get => Model.UpperLimit; set => Model.UpperLimit = value; }

        public int LowerLimit { get => Model.LowerLimit; set => Model.LowerLimit = value; }

        public int DefaultValue { get => Model.DefaultValue; set => Model.DefaultValue = value; }
        public bool UseDefaultValue { get => ((PromptNumericalOptions)Model).UseDefaultValue; set => ((PromptNumericalOptions)Model).UseDefaultValue = value; }
        public bool AllowZero { get => ((PromptNumericalOptions)Model).AllowZero; set => ((PromptNumericalOptions)Model).AllowZero = value; }
        public bool AllowNone { get => ((PromptNumericalOptions)Model).AllowNone; set => ((PromptNumericalOptions)Model).AllowNone = value; }
        public bool AllowNegative { get => ((PromptNumericalOptions)Model).AllowNegative; set => ((PromptNumericalOptions)Model).AllowNegative = value; }
        public bool AllowArbitraryInput { get => ((PromptNumericalOptions)Model).AllowArbitraryInput; set => ((PromptNumericalOptions)Model).AllowArbitraryInput = value; }
        public string Message { get => ((PromptOptions)Model).Message; set => ((PromptOptions)Model).Message = value; }
        public KeywordCollection Keywords => ((PromptOptions)Model).Keywords;
        public bool IsReadOnly => ((PromptOptions)Model).IsReadOnly;
        public bool AppendKeywordsToMessage { get => ((PromptOptions)Model).AppendKeywordsToMessage; set => ((PromptOptions)Model).AppendKeywordsToMessage = value; }

        public void SetMessageAndKeywords(string promptAndKwords, string globalKwords) => ((PromptOptions)Model).SetMessageAndKeywords(promptAndKwords, globalKwords);


        /// <summary>
        /// The bounds reach the ZwCAD constructor in lower, upper order, matching its parameter
        /// order, so swapping the arguments here swaps them there.
        /// </summary>
        public ChPromptIntegerOptions(string promptAndKwords, string glKwords, int lowerBound, int upperBound)
            => Model = new PromptIntegerOptions(promptAndKwords, glKwords, lowerBound, upperBound);

        public ChPromptIntegerOptions(string promptAndKwords, string glKwords)
            => Model = new PromptIntegerOptions(promptAndKwords, glKwords);

        public ChPromptIntegerOptions(string msg) => Model = new PromptIntegerOptions(msg);


    }
}
