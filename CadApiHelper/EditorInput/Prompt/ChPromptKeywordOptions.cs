/*
 * Wraps a ZwCAD PromptKeywordOptions for prompts that ask the user to pick a keyword. Model is
 * created once in the constructor, and every property forwards to it. Keywords are added through
 * the Keywords collection or through SetMessageAndKeywords, and both act on Model.
 */
using CadApiHelper.Interfaces;

using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptKeywordOptions : IChWrapper<PromptKeywordOptions>, IKeywordCollection
    {
        public PromptKeywordOptions Model { get; }

        /// <summary>
        /// With no argument the prompt message is an empty string, so text can be supplied later
        /// through Message or SetMessageAndKeywords.
        /// </summary>
        public ChPromptKeywordOptions(string msg = "") => Model = new PromptKeywordOptions(msg);
        

        public bool AllowNone
        {
            get => Model.AllowNone;
            set => Model.AllowNone = value;
        }
        public bool AllowArbitraryInput
        {
            get => Model.AllowArbitraryInput;
            set => Model.AllowArbitraryInput = value;
        }
        public string Message { get => ((PromptOptions)Model).Message; set => ((PromptOptions)Model).Message = value; }
        public KeywordCollection Keywords => ((PromptOptions)Model).Keywords;
        public bool IsReadOnly => ((PromptOptions)Model).IsReadOnly;
        public bool AppendKeywordsToMessage { get => ((PromptOptions)Model).AppendKeywordsToMessage; set => ((PromptOptions)Model).AppendKeywordsToMessage = value; }

        public void SetMessageAndKeywords(string promptAndKwords, string globalKwords) => ((PromptOptions)Model).SetMessageAndKeywords(promptAndKwords, globalKwords);
    }
}
