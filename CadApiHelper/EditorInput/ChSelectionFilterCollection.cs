/*
 * Turns a list of type-code/value pairs into a ZwCAD SelectionFilter. Pairs go in through the
 * constructors, the inherited List methods or the Add overload that wraps a code and value in a
 * ChIndexCodeValue. GetSelectionFilter then copies them, in list order, into a TypedValue array.
 * ChIndexCodeValue is a read-only pair set once in its constructor.
 */
using System.Collections.Generic;
using ZwSoft.ZwCAD.DatabaseServices;

using ZwSoft.ZwCAD.EditorInput;

namespace CadApiHelper.EditorInput
{
    public class ChSelectionFilterCollection : List<ChIndexCodeValue>
    {
        public ChSelectionFilterCollection() : base() { }

        public ChSelectionFilterCollection(int indexCode, object value)
        {
            Add(indexCode, value);
        }

        public ChSelectionFilterCollection(ChIndexCodeValue pair)
        {
            Add(pair);
        }

        public ChSelectionFilterCollection(IEnumerable<ChIndexCodeValue> lista)
        {
            AddRange(lista);
        }

        public void Add(int indexCode, object value)
        {
            base.Add(new ChIndexCodeValue(indexCode, value));
        }

        public SelectionFilter GetSelectionFilter()
        {
            // An empty list gives null, not a filter with no entries.
            if (Count == 0) return null;

            var tv = new TypedValue[Count];

            for (int i = 0; i < Count; i++)
            {
                // Order is kept: pair i becomes entry i, so three pairs give a three-entry array
                // in the same sequence.
                tv[i] = new TypedValue(this[i].IndexCode, this[i].Value);
            }

            return new SelectionFilter(tv);
        }


    }

    public class ChIndexCodeValue
    {
        private int indexCode;
        private object value;

        public ChIndexCodeValue(int indexCode, object value)
        {
            this.indexCode = indexCode;
            this.value = value;
        }

        public int IndexCode => indexCode;

        public object Value => value;
    }
}
