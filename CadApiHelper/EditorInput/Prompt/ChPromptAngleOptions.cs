/*
 * Wraps a ZwCAD PromptAngleOptions so callers set angle-prompt options through this class. One of
 * the constructors creates the wrapped object once and exposes it as Model. Every property reads
 * and writes straight through to Model, so the wrapper keeps no state of its own, and changes made
 * on Model directly show up here. Message and keyword members go through the PromptOptions base
 * type.
 */
using CadApiHelper.Interfaces;

using ZwSoft.ZwCAD.Geometry;
using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    internal class ChPromptAngleOptions : IChWrapper<PromptAngleOptions>, IKeywordCollection
    {
        public PromptAngleOptions Model { get; }

        /// <summary>
        /// The first string carries the prompt with its keywords and the second the global keyword
        /// names; both are handed unchanged to the ZwCAD constructor.
        /// </summary>
        public ChPromptAngleOptions(string promptAndKwords, string globalKwords)
            => Model = new PromptAngleOptions(promptAndKwords, globalKwords);

        public ChPromptAngleOptions(string prompt) 
            => Model = new PromptAngleOptions(prompt);

        public Point3d BasePoint
        {
            get => Model.BasePoint;
            set => Model.BasePoint = value;
        }

        public bool UseDefaultValue
        {
            get => Model.UseDefaultValue;
            set => Model.UseDefaultValue = value;
        }
        public bool UseDashedLine
        {
            get => Model.UseDashedLine;
            set => Model.UseDashedLine = value;
        }
        public bool UseBasePoint
        {
            get => Model.UseBasePoint;
            set => Model.UseBasePoint = value;
        }
        public bool UseAngleBase
        {
            get => Model.UseAngleBase;
            set => Model.UseAngleBase = value;
        }
        public double DefaultValue
        {
            get => Model.DefaultValue;
            set => Model.DefaultValue = value;
        }
        public bool AllowZero
        {
            get => Model.AllowZero;
            set => Model.AllowZero = value;
        }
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
        /// <summary>
        /// The cast only selects the base-class member; the same object is read and written, so
        /// this always matches Model.Message.
        /// </summary>
        public string Message { get => ((PromptOptions)Model).Message; set => ((PromptOptions)Model).Message = value; }
        public KeywordCollection Keywords => ((PromptOptions)Model).Keywords;
        public bool IsReadOnly => ((PromptOptions)Model).IsReadOnly;
        public bool AppendKeywordsToMessage { get => ((PromptOptions)Model).AppendKeywordsToMessage; set => ((PromptOptions)Model).AppendKeywordsToMessage = value; }

        public void SetMessageAndKeywords(string promptAndKwords, string globalKwords) => ((PromptOptions)Model).SetMessageAndKeywords(promptAndKwords, globalKwords);
    }
}
