using System.Collections;

namespace BaseCode6
{
    /// <summary>
    /// One type-ahead slot of a table: the field's name and the values offered for it.
    /// </summary>
    internal struct TypeAheadLists
    {
        internal string fieldName;
        internal ArrayList listItems;
    }
}
