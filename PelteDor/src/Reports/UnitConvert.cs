/*
 * A typed DataSet with a single table, UnitConvert, whose rows pair a BaseUnit string with a
 * ConvertVars string. The constructor builds the table and registers it. The table's overrides
 * make every row it creates a UnitConvertRow, and each row reads and writes its two columns by
 * name.
 */
using System;
using System.Data;

namespace PelteDor.Reports
{
    /// <summary>
    /// 单位换算（程序目录下UnitConvert.xml）：基本单位BaseUnit的工程量除以ConvertVars后出报表
    /// </summary>
    public class UnitConvert : DataSet
    {
        private UnitConvertDataTable tableUnitConvert;

        public UnitConvert()
        {
            DataSetName = "UnitConvert";
            tableUnitConvert = new UnitConvertDataTable();
            Tables.Add(tableUnitConvert);
        }

        public class UnitConvertDataTable : DataTable
        {
            public UnitConvertDataTable()
            {
                TableName = "UnitConvert";
                Columns.Add("BaseUnit", typeof(string));
                Columns.Add("ConvertVars", typeof(string));
            }
            /// <summary>
            /// These overrides make NewRow, and rows loaded into the table, come back as
            /// UnitConvertRow. CreateInstance lets Clone or Copy produce another
            /// UnitConvertDataTable rather than a plain DataTable.
            /// </summary>
            protected override Type GetRowType() { return typeof(UnitConvertRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new UnitConvertRow(builder); }
            protected override DataTable CreateInstance() { return new UnitConvertDataTable(); }
        }

        public class UnitConvertRow : DataRow
        {
            internal UnitConvertRow(DataRowBuilder builder) : base(builder) { }
            public string BaseUnit
            {
                // A DBNull cell reads as null through the as-cast instead of throwing; ConvertVars
                // below behaves the same way.
                get { return this["BaseUnit"] as string; }
                set { this["BaseUnit"] = value; }
            }
            public string ConvertVars
            {
                get { return this["ConvertVars"] as string; }
                set { this["ConvertVars"] = value; }
            }
        }
    }
}
