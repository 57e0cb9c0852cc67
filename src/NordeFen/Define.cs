namespace IxviVex
{
    // Column indexes of a row of the table definitions; column 0 holds the code (SP, TBL, MP, PIPE)
    public enum Define
    {
        /// <summary>
        /// Names become column names, so renaming one renames its column.
        /// </summary>
        DefTable = 1,
        ColumnWidth = 2,
        DefEndTable = 3
    }
}
