#pragma warning disable 1591

namespace CGCLDataService {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class GCLDataSet : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class CompPropertyRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompTemplateRow CompTemplateRow {
                get {
                    return ((CompTemplateRow)(this.GetParentRow(this.Table.ParentRelations["CompTemplate_CompProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CompTemplate_CompProperty"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableCompProperty.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableCompProperty.CompIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableCompProperty.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableCompProperty.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDisplayNameNull() {
                return this.IsNull(this.tableCompProperty.DisplayNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDisplayNameNull() {
                this[this.tableCompProperty.DisplayNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultValueNull() {
                return this.IsNull(this.tableCompProperty.DefaultValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultValueNull() {
                this[this.tableCompProperty.DefaultValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableCompProperty.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableCompProperty.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueStyleNull() {
                return this.IsNull(this.tableCompProperty.ValueStyleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueStyleNull() {
                this[this.tableCompProperty.ValueStyleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescriptionNull() {
                return this.IsNull(this.tableCompProperty.DescriptionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescriptionNull() {
                this[this.tableCompProperty.DescriptionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompPropertyDropListContentRow[] GetCompPropertyDropListContentRows() {
                if ((this.Table.ChildRelations["CompProperty_CompPropertyDropListContent"] == null)) {
                    return new CompPropertyDropListContentRow[0];
                }
                else {
                    return ((CompPropertyDropListContentRow[])(base.GetChildRows(this.Table.ChildRelations["CompProperty_CompPropertyDropListContent"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompPropertyRow[] GetUCompPropertyRows() {
                if ((this.Table.ChildRelations["CompProperty_UCompProperty"] == null)) {
                    return new UCompPropertyRow[0];
                }
                else {
                    return ((UCompPropertyRow[])(base.GetChildRows(this.Table.ChildRelations["CompProperty_UCompProperty"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CompExpressionVarRow : global::System.Data.DataRow {
            private CompExpressionVarDataTable tableCompExpressionVar;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompExpressionVarRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCompExpressionVar = ((CompExpressionVarDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableCompExpressionVar.IDColumn]));
                }
                set {
                    this[this.tableCompExpressionVar.IDColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableCompExpressionVar.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpressionVar”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpressionVar.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableCompExpressionVar.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpressionVar”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpressionVar.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultValue {
                get {
                    try {
                        return ((string)(this[this.tableCompExpressionVar.DefaultValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpressionVar”中列“DefaultValue”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpressionVar.DefaultValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VarDescription {
                get {
                    try {
                        return ((string)(this[this.tableCompExpressionVar.VarDescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpressionVar”中列“VarDescription”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpressionVar.VarDescriptionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompTemplateRow CompTemplateRow {
                get {
                    return ((CompTemplateRow)(this.GetParentRow(this.Table.ParentRelations["CompTemplate_CompExpressionVar"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CompTemplate_CompExpressionVar"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableCompExpressionVar.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableCompExpressionVar.CompIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableCompExpressionVar.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableCompExpressionVar.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultValueNull() {
                return this.IsNull(this.tableCompExpressionVar.DefaultValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultValueNull() {
                this[this.tableCompExpressionVar.DefaultValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVarDescriptionNull() {
                return this.IsNull(this.tableCompExpressionVar.VarDescriptionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVarDescriptionNull() {
                this[this.tableCompExpressionVar.VarDescriptionColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CompPropertyDropListContentRow : global::System.Data.DataRow {
            private CompPropertyDropListContentDataTable tableCompPropertyDropListContent;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompPropertyDropListContentRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCompPropertyDropListContent = ((CompPropertyDropListContentDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableCompPropertyDropListContent.IDColumn]));
                }
                set {
                    this[this.tableCompPropertyDropListContent.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompPropertyID {
                get {
                    try {
                        return ((int)(this[this.tableCompPropertyDropListContent.CompPropertyIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompPropertyDropListContent”中列“CompPropertyID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompPropertyDropListContent.CompPropertyIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableCompPropertyDropListContent.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompPropertyDropListContent”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompPropertyDropListContent.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompPropertyRow CompPropertyRow {
                get {
                    return ((CompPropertyRow)(this.GetParentRow(this.Table.ParentRelations["CompProperty_CompPropertyDropListContent"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CompProperty_CompPropertyDropListContent"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompPropertyIDNull() {
                return this.IsNull(this.tableCompPropertyDropListContent.CompPropertyIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompPropertyIDNull() {
                this[this.tableCompPropertyDropListContent.CompPropertyIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableCompPropertyDropListContent.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableCompPropertyDropListContent.NameColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class UCompGroupPropertyRow : global::System.Data.DataRow {
            private UCompGroupPropertyDataTable tableUCompGroupProperty;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UCompGroupPropertyRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUCompGroupProperty = ((UCompGroupPropertyDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableUCompGroupProperty.IDColumn]));
                }
                set {
                    this[this.tableUCompGroupProperty.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupID {
                get {
                    try {
                        return ((int)(this[this.tableUCompGroupProperty.GroupIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“GroupID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.GroupIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableUCompGroupProperty.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AMount {
                get {
                    try {
                        return ((string)(this[this.tableUCompGroupProperty.AMountColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“AMount”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.AMountColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Height {
                get {
                    try {
                        return ((string)(this[this.tableUCompGroupProperty.HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“Height”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EndHeight {
                get {
                    try {
                        return ((string)(this[this.tableUCompGroupProperty.EndHeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“EndHeight”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.EndHeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string YLLength {
                get {
                    try {
                        return ((string)(this[this.tableUCompGroupProperty.YLLengthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“YLLength”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.YLLengthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AddStyle {
                get {
                    try {
                        return ((string)(this[this.tableUCompGroupProperty.AddStyleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“AddStyle”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.AddStyleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string RepeatC {
                get {
                    try {
                        return ((string)(this[this.tableUCompGroupProperty.RepeatCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“RepeatC”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.RepeatCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ordID {
                get {
                    try {
                        return ((int)(this[this.tableUCompGroupProperty.ordIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“ordID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.ordIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Selected {
                get {
                    try {
                        return ((bool)(this[this.tableUCompGroupProperty.SelectedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroupProperty”中列“Selected”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroupProperty.SelectedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompGroupRow UCompGroupRow {
                get {
                    return ((UCompGroupRow)(this.GetParentRow(this.Table.ParentRelations["UCompGroup_UCompGroupProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UCompGroup_UCompGroupProperty"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UBaseDataRow UBaseDataRow {
                get {
                    return ((UBaseDataRow)(this.GetParentRow(this.Table.ParentRelations["UBaseData_UCompGroupProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UBaseData_UCompGroupProperty"]);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIDNull() {
                return this.IsNull(this.tableUCompGroupProperty.GroupIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIDNull() {
                this[this.tableUCompGroupProperty.GroupIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableUCompGroupProperty.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableUCompGroupProperty.CompIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAMountNull() {
                return this.IsNull(this.tableUCompGroupProperty.AMountColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAMountNull() {
                this[this.tableUCompGroupProperty.AMountColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHeightNull() {
                return this.IsNull(this.tableUCompGroupProperty.HeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHeightNull() {
                this[this.tableUCompGroupProperty.HeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEndHeightNull() {
                return this.IsNull(this.tableUCompGroupProperty.EndHeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEndHeightNull() {
                this[this.tableUCompGroupProperty.EndHeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYLLengthNull() {
                return this.IsNull(this.tableUCompGroupProperty.YLLengthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYLLengthNull() {
                this[this.tableUCompGroupProperty.YLLengthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAddStyleNull() {
                return this.IsNull(this.tableUCompGroupProperty.AddStyleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAddStyleNull() {
                this[this.tableUCompGroupProperty.AddStyleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRepeatCNull() {
                return this.IsNull(this.tableUCompGroupProperty.RepeatCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRepeatCNull() {
                this[this.tableUCompGroupProperty.RepeatCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsordIDNull() {
                return this.IsNull(this.tableUCompGroupProperty.ordIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetordIDNull() {
                this[this.tableUCompGroupProperty.ordIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSelectedNull() {
                return this.IsNull(this.tableUCompGroupProperty.SelectedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSelectedNull() {
                this[this.tableUCompGroupProperty.SelectedColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class UCompGroupRow : global::System.Data.DataRow {
            private UCompGroupDataTable tableUCompGroup;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UCompGroupRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUCompGroup = ((UCompGroupDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableUCompGroup.IDColumn]));
                }
                set {
                    this[this.tableUCompGroup.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PID {
                get {
                    try {
                        return ((int)(this[this.tableUCompGroup.PIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroup”中列“PID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroup.PIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableUCompGroup.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroup”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroup.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Type {
                get {
                    try {
                        return ((short)(this[this.tableUCompGroup.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroup”中列“Type”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroup.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Major {
                get {
                    try {
                        return ((int)(this[this.tableUCompGroup.MajorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompGroup”中列“Major”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompGroup.MajorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPIDNull() {
                return this.IsNull(this.tableUCompGroup.PIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPIDNull() {
                this[this.tableUCompGroup.PIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableUCompGroup.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableUCompGroup.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableUCompGroup.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableUCompGroup.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMajorNull() {
                return this.IsNull(this.tableUCompGroup.MajorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMajorNull() {
                this[this.tableUCompGroup.MajorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompGroupPropertyRow[] GetUCompGroupPropertyRows() {
                if ((this.Table.ChildRelations["UCompGroup_UCompGroupProperty"] == null)) {
                    return new UCompGroupPropertyRow[0];
                }
                else {
                    return ((UCompGroupPropertyRow[])(base.GetChildRows(this.Table.ChildRelations["UCompGroup_UCompGroupProperty"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ProjectInfoRow : global::System.Data.DataRow {
            
            private ProjectInfoDataTable tableProjectInfo;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ProjectInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableProjectInfo = ((ProjectInfoDataTable)(this.Table));
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public long ID {
                get {
                    try {
                        return ((long)(this[this.tableProjectInfo.IDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“ID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Address {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.AddressColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“Address”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.AddressColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string BuildCorp {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.BuildCorpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“BuildCorp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.BuildCorpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DesignCorp {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.DesignCorpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“DesignCorp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.DesignCorpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ConstructionCorp {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.ConstructionCorpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“ConstructionCorp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.ConstructionCorpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PreparationCorp {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.PreparationCorpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“PreparationCorp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.PreparationCorpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Producers {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.ProducersColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“Producers”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.ProducersColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProducersCode {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.ProducersCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“ProducersCode”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.ProducersCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Reviewers {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.ReviewersColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“Reviewers”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.ReviewersColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ReviewersCode {
                get {
                    try {
                        return ((string)(this[this.tableProjectInfo.ReviewersCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“ProjectInfo”中列“ReviewersCode”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableProjectInfo.ReviewersCodeColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
