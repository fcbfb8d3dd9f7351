/*
 * Builds by hand a typed DataSet of two tables, group and groupItems, linked one-to-many through
 * an integer group_Id column. The relation is nested and both id columns are hidden. So when the
 * set reads or writes XML, each group element holds its items as child elements and the id is not
 * written. Typed row classes give string access to Name, ZY and Code and let a group row fetch its
 * items.
 */
using System;
using System.Data;

namespace PelteDor.CompGroup
{
    /// <summary>
    /// 构件组模板（template\GroupList.xml）：每个group（Name，专业ZY："0"给排水、"1"强弱电、"2"暖通空调）
    /// 含若干groupItems（构件类型Name，构件编码Code）
    /// </summary>
    public class GroupList : DataSet
    {
        private groupDataTable tableGroup;
        private groupItemsDataTable tableGroupItems;

        public GroupList()
        {
            DataSetName = "GroupList";
            tableGroup = new groupDataTable();
            tableGroupItems = new groupItemsDataTable();
            Tables.Add(tableGroup);
            Tables.Add(tableGroupItems);
            // Adding the relation also creates a foreign key on groupItems.group_Id by default.
            // While constraints are enforced, an item whose non-null group_Id matches no group is
            // rejected.
            DataRelation relation = new DataRelation("group_groupItems", tableGroup.Columns["group_Id"], tableGroupItems.Columns["group_Id"]);
            // Nested makes XML reading and writing treat groupItems elements as children of their
            // group element rather than as top-level siblings.
            relation.Nested = true;
            Relations.Add(relation);
        }

        public groupDataTable group
        {
            get { return tableGroup; }
        }
        public groupItemsDataTable groupItems
        {
            get { return tableGroupItems; }
        }

        public class groupDataTable : DataTable
        {
            public groupDataTable()
            {
                TableName = "group";
                Columns.Add("Name", typeof(string));
                Columns.Add("ZY", typeof(string));
                // 隐藏的键列：XML中嵌套的groupItems由它连到所在的group
                DataColumn id = Columns.Add("group_Id", typeof(int));
                // Seed and step keep their defaults of 0 and 1, so new groups are numbered 0, 1, 2
                // … in the order they are added.
                id.AutoIncrement = true;
                id.ColumnMapping = MappingType.Hidden;
                // As primary key the id must be unique and non-null, which the parent side of the
                // relation depends on.
                PrimaryKey = new DataColumn[] { id };
            }
            /// <summary>
            /// Together with the two overrides below, this makes NewRow, reading XML and Clone/Copy
            /// produce the typed rows and tables, so casts to groupRow are valid.
            /// </summary>
            protected override Type GetRowType() { return typeof(groupRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new groupRow(builder); }
            protected override DataTable CreateInstance() { return new groupDataTable(); }
        }

        public class groupItemsDataTable : DataTable
        {
            public groupItemsDataTable()
            {
                TableName = "groupItems";
                Columns.Add("Name", typeof(string));
                Columns.Add("Code", typeof(string));
                // No key and no auto-increment here. The value is filled from the enclosing group
                // when nested XML is read; otherwise it stays null unless set.
                Columns.Add("group_Id", typeof(int)).ColumnMapping = MappingType.Hidden;
            }
            protected override Type GetRowType() { return typeof(groupItemsRow); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new groupItemsRow(builder); }
            protected override DataTable CreateInstance() { return new groupItemsDataTable(); }
        }

        public class groupRow : DataRow
        {
            internal groupRow(DataRowBuilder builder) : base(builder) { }
            public string Name
            {
                // "as string" turns DBNull into null, so an unset column reads as null instead of
                // throwing.
                get { return this["Name"] as string; }
                set { this["Name"] = value; }
            }
            public string ZY
            {
                get { return this["ZY"] as string; }
                set { this["ZY"] = value; }
            }
            public groupItemsRow[] GetgroupItemsRows()
            {
                // The array cast holds because groupItemsDataTable.GetRowType makes GetChildRows
                // build a groupItemsRow array.
                return (groupItemsRow[])GetChildRows("group_groupItems");
            }
        }

        public class groupItemsRow : DataRow
        {
            internal groupItemsRow(DataRowBuilder builder) : base(builder) { }
            public string Name
            {
                get { return this["Name"] as string; }
                set { this["Name"] = value; }
            }
            public string Code
            {
                get { return this["Code"] as string; }
                set { this["Code"] = value; }
            }
        }
    }
}
