/*
 * Wraps a ZwCAD PromptSelectionOptions used when the user selects entities. The constructor
 * creates Model with the parameterless constructor and sets only the adding message. Every other
 * setting keeps its ZwCAD default until it is changed through the pass-through properties. Unlike
 * the other prompt wrappers, Keywords is read directly on Model without a base-type cast.
 */
using CadApiHelper.Interfaces;

using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput.Prompt
{
    public class ChPromptSelectionOptions : IChWrapper<PromptSelectionOptions>, IKeywordCollection
    {
        public PromptSelectionOptions Model { get; }

        /// <summary>
        /// The argument fills MessageForAdding only; MessageForRemoval stays at its default until
        /// set through its property.
        /// </summary>
        public ChPromptSelectionOptions(string msgAdd)
        {
            Model = new PromptSelectionOptions();
            Model.MessageForAdding = msgAdd;
        }

        public bool ForceSubSelections
        {
            get => Model.ForceSubSelections;
            set => Model.ForceSubSelections = value;
        }
        public bool AllowSubSelections
        {
            get => Model.AllowSubSelections;
            set => Model.AllowSubSelections = value;
        }
        public bool SinglePickInSpace
        {
            get => Model.SinglePickInSpace;
            set => Model.SinglePickInSpace = value;
        }
        public bool SingleOnly
        {
            get => Model.SingleOnly;
            set => Model.SingleOnly = value;
        }
        public bool SelectEverythingInAperture
        {
            get => Model.SelectEverythingInAperture;
            set => Model.SelectEverythingInAperture = value;
        }
        public bool RejectObjectsOnLockedLayers
        {
            get => Model.RejectObjectsOnLockedLayers;
            set => Model.RejectObjectsOnLockedLayers = value;
        }
        public bool RejectObjectsFromNonCurrentSpace
        {
            get => Model.RejectObjectsFromNonCurrentSpace;
            set => Model.RejectObjectsFromNonCurrentSpace = value;
        }
        public bool PrepareOptionalDetails
        {
            get => Model.PrepareOptionalDetails;
            set => Model.PrepareOptionalDetails = value;
        }
        public string MessageForRemoval
        {
            get => Model.MessageForRemoval;
            set => Model.MessageForRemoval = value;
        }
        public string MessageForAdding
        {
            get => Model.MessageForAdding;
            set => Model.MessageForAdding = value;
        }
        /// <summary>
        /// Whatever object Model.Keywords returns is passed on unchanged; no wrapper or copy is
        /// made here.
        /// </summary>
        public KeywordCollection Keywords => Model.Keywords;

        public bool AllowDuplicates
        {
            get => Model.AllowDuplicates;
            set => Model.AllowDuplicates = value;
        }
    }
}
