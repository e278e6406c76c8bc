/*
 * Searches a table for rows whose text fields contain the given text, using the table design's
 * pipe-separated field names and types. It sorts the fields into those to search and those to
 * return, builds one parameterized LIKE query, and runs it through gData.QueryTable.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.VisualBasic;

namespace BaseCode6
{
    internal static class gTextSearch
    {
        /// <summary>
        /// Finds the table's rows whose text fields (VARCHAR and memo, not the system fields) contain
        /// the search text; deleted rows are left out. When searchText is empty the user is asked for
        /// it. filterTxt is set to the text searched for. The result holds the navigator fields
        /// (navFlds), or with returnAllFields every field but images. Null when the user cancels or
        /// the search fails; an empty table when nothing matches.
        /// </summary>
        internal static DataTable RunTextSearchByTable(ref string filterTxt, string connString, string tableName, string fldNames, string fldTypes,
            string fldLengths, string navFlds, bool returnAllFields, string searchText)
        {
            try
            {
                // The prompt runs only when no text is passed in; a cancelled InputBox gives an
                // empty string, which makes the method return null.
                if (string.IsNullOrEmpty(searchText))
                    searchText = Interaction.InputBox("Enter the text to search for in " + tableName + ":", "Text Search", "");
                searchText = (searchText ?? "").Trim();
                if (searchText.Length == 0)
                    return null;
                filterTxt = searchText;

                string[] names = fldNames.Split('|');
                string[] types = fldTypes.Split('|');
                var systemFlds = new List<string>(mData.SystemFields.ToLower().Split('|'));
                var searchFlds = new List<string>();
                var showFlds = new List<string>();
                bool hasDeleteFld = false;
                for (int i = 0; i < names.Length; i++)
                {
                    string name = names[i].Trim();
                    // The type list may be shorter than the name list. A field with no type counts
                    // as "", so it is never searched but is still returned when returnAllFields is
                    // set.
                    string type = i < types.Length ? types[i].Trim() : "";
                    if (name.Length == 0)
                        continue;
                    if (string.Equals(name, mData.FLD_DELETE, StringComparison.OrdinalIgnoreCase))
                        hasDeleteFld = true;
                    // System field names are compared in lower case, so "keyid" is skipped the
                    // same as "KeyID".
                    if (!systemFlds.Contains(name.ToLower()) && (string.Equals(type, mData.FLDTYPE_VARCHAR, StringComparison.OrdinalIgnoreCase) || string.Equals(type, mData.FLDTYPE_MEMO, StringComparison.OrdinalIgnoreCase)))
                        searchFlds.Add(name);
                    if (returnAllFields && !string.Equals(type, mData.FLDTYPE_IMAGE, StringComparison.OrdinalIgnoreCase))
                        showFlds.Add(name);
                }
                if (!returnAllFields)
                {
                    foreach (string name in navFlds.Split('|'))
                    {
                        if (name.Trim().Length > 0)
                            showFlds.Add(name.Trim());
                    }
                }
                var result = new DataTable(tableName);
                // An empty table with no columns means there was nothing to search or show, which
                // callers can tell apart from the null of a cancel or failure.
                if (searchFlds.Count == 0 || showFlds.Count == 0)
                    return result;

                var values = new List<object>();
                var likes = new List<string>();
                for (int i = 0; i < searchFlds.Count; i++)
                {
                    // Each field gets its own numbered parameter with the same value. For example,
                    // fields Name and Notes with text "ab" give "[Name] LIKE @p0 OR [Notes] LIKE
                    // @p1", and both parameters hold "%ab%".
                    likes.Add("[" + searchFlds[i] + "] LIKE @p" + i);
                    values.Add("%" + searchText + "%");
                }
                // The OR group is wrapped in parentheses so the delete filter below applies to the
                // whole group.
                string sql = "SELECT [" + string.Join("], [", showFlds) + "] FROM [" + tableName + "] WHERE (" + string.Join(" OR ", likes) + ")";
                if (hasDeleteFld)
                {
                    // The parameter number comes from values.Count, so it follows the last search
                    // parameter. The IS NULL test keeps rows whose delete field was never set,
                    // because a comparison with NULL never matches.
                    sql += " AND ([" + mData.FLD_DELETE + "] IS NULL OR [" + mData.FLD_DELETE + "] <> @p" + values.Count + ")";
                    values.Add("Yes");
                }
                DataTable found = gData.QueryTable(connString, sql, tableName, values.ToArray());
                if (found == null)
                    return null;
                result = found;
                return result;
            }
            catch (Exception ex)
            {
                gLogs.WriteToLog(ref ex, true, "Text search in " + tableName);
                return null;
            }
        }
    }
}
