namespace BaseCode6
{
    /// <summary>Names for queries over an Excel workbook read through OleDb.</summary>
    internal static class gMSExcel
    {
        /// <summary>A worksheet as an OleDb table name: "Sheet1" becomes "[Sheet1$]".</summary>
        internal static string ValidateTableName(string tableName)
        {
            string name = (tableName ?? "").Trim().TrimStart('[').TrimEnd(']');
            if (name.StartsWith("'") && name.EndsWith("'") && name.Length > 1)
                name = name.Substring(1, name.Length - 2);
            if (!name.EndsWith("$"))
                name += "$";
            return "[" + name + "]";
        }

        /// <summary>A column name in brackets: "Unit Price" becomes "[Unit Price]".</summary>
        internal static string ValidateFieldName(string fieldName)
        {
            string name = (fieldName ?? "").Trim().TrimStart('[').TrimEnd(']');
            return "[" + name + "]";
        }
    }
}
