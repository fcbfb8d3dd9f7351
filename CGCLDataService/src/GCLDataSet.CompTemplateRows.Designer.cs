#pragma warning disable 1591

namespace CGCLDataService {
    
    
    public partial class GCLDataSet {
        
        /// <summary>
        ///表示 RelateNorm 表中的强类型 DataRow。
        ///</summary>
        public partial class RelateNormRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Type {
                get {
                    try {
                        return ((int)(this[this.tableRelateNorm.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“Type”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Desc {
                get {
                    try {
                        return ((string)(this[this.tableRelateNorm.DescColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“Desc”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.DescColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Unit {
                get {
                    try {
                        return ((string)(this[this.tableRelateNorm.UnitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“Unit”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.UnitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Formula {
                get {
                    try {
                        return ((string)(this[this.tableRelateNorm.FormulaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“Formula”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.FormulaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableRelateNorm.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UBaseDataRow UBaseDataRow {
                get {
                    return ((UBaseDataRow)(this.GetParentRow(this.Table.ParentRelations["UBaseData_RelateNorm"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UBaseData_RelateNorm"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressIDNull() {
                return this.IsNull(this.tableRelateNorm.ExpressIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressIDNull() {
                this[this.tableRelateNorm.ExpressIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsItemIDNull() {
                return this.IsNull(this.tableRelateNorm.ItemIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetItemIDNull() {
                this[this.tableRelateNorm.ItemIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModalNoNull() {
                return this.IsNull(this.tableRelateNorm.ModalNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModalNoNull() {
                this[this.tableRelateNorm.ModalNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPIDNull() {
                return this.IsNull(this.tableRelateNorm.PIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPIDNull() {
                this[this.tableRelateNorm.PIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZYCodeNull() {
                return this.IsNull(this.tableRelateNorm.ZYCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZYCodeNull() {
                this[this.tableRelateNorm.ZYCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableRelateNorm.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableRelateNorm.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescNull() {
                return this.IsNull(this.tableRelateNorm.DescColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescNull() {
                this[this.tableRelateNorm.DescColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitNull() {
                return this.IsNull(this.tableRelateNorm.UnitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitNull() {
                this[this.tableRelateNorm.UnitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFormulaNull() {
                return this.IsNull(this.tableRelateNorm.FormulaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFormulaNull() {
                this[this.tableRelateNorm.FormulaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableRelateNorm.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableRelateNorm.CompIDColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///表示 CompTemplate 表中的强类型 DataRow。
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CompTemplateRow : global::System.Data.DataRow {
            
            private CompTemplateDataTable tableCompTemplate;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompTemplateRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCompTemplate = ((CompTemplateDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableCompTemplate.IDColumn]));
                }
                set {
                    this[this.tableCompTemplate.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PID {
                get {
                    try {
                        return ((int)(this[this.tableCompTemplate.PIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompTemplate”中列“PID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompTemplate.PIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableCompTemplate.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompTemplate”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompTemplate.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Type {
                get {
                    try {
                        return ((short)(this[this.tableCompTemplate.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompTemplate”中列“Type”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompTemplate.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Code {
                get {
                    try {
                        return ((string)(this[this.tableCompTemplate.CodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompTemplate”中列“Code”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompTemplate.CodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string BlockName {
                get {
                    try {
                        return ((string)(this[this.tableCompTemplate.BlockNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompTemplate”中列“BlockName”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompTemplate.BlockNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SortID {
                get {
                    try {
                        return ((int)(this[this.tableCompTemplate.SortIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompTemplate”中列“SortID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompTemplate.SortIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int shapeType {
                get {
                    try {
                        return ((int)(this[this.tableCompTemplate.shapeTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompTemplate”中列“shapeType”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompTemplate.shapeTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPIDNull() {
                return this.IsNull(this.tableCompTemplate.PIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPIDNull() {
                this[this.tableCompTemplate.PIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableCompTemplate.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableCompTemplate.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableCompTemplate.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableCompTemplate.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeNull() {
                return this.IsNull(this.tableCompTemplate.CodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeNull() {
                this[this.tableCompTemplate.CodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsBlockNameNull() {
                return this.IsNull(this.tableCompTemplate.BlockNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetBlockNameNull() {
                this[this.tableCompTemplate.BlockNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSortIDNull() {
                return this.IsNull(this.tableCompTemplate.SortIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSortIDNull() {
                this[this.tableCompTemplate.SortIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsshapeTypeNull() {
                return this.IsNull(this.tableCompTemplate.shapeTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetshapeTypeNull() {
                this[this.tableCompTemplate.shapeTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UBaseDataRow[] GetUBaseDataRows() {
                if ((this.Table.ChildRelations["CompTemplate_UBaseData"] == null)) {
                    return new UBaseDataRow[0];
                }
                else {
                    return ((UBaseDataRow[])(base.GetChildRows(this.Table.ChildRelations["CompTemplate_UBaseData"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompExpressionRow[] GetCompExpressionRows() {
                if ((this.Table.ChildRelations["CompTemplate_CompExpression"] == null)) {
                    return new CompExpressionRow[0];
                }
                else {
                    return ((CompExpressionRow[])(base.GetChildRows(this.Table.ChildRelations["CompTemplate_CompExpression"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompExpressionVarRow[] GetCompExpressionVarRows() {
                if ((this.Table.ChildRelations["CompTemplate_CompExpressionVar"] == null)) {
                    return new CompExpressionVarRow[0];
                }
                else {
                    return ((CompExpressionVarRow[])(base.GetChildRows(this.Table.ChildRelations["CompTemplate_CompExpressionVar"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompPropertyRow[] GetCompPropertyRows() {
                if ((this.Table.ChildRelations["CompTemplate_CompProperty"] == null)) {
                    return new CompPropertyRow[0];
                }
                else {
                    return ((CompPropertyRow[])(base.GetChildRows(this.Table.ChildRelations["CompTemplate_CompProperty"])));
                }
            }
        }
        
        /// <summary>
        ///表示 CompExpression 表中的强类型 DataRow。
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class CompExpressionRow : global::System.Data.DataRow {
            
            private CompExpressionDataTable tableCompExpression;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompExpressionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCompExpression = ((CompExpressionDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableCompExpression.IDColumn]));
                }
                set {
                    this[this.tableCompExpression.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableCompExpression.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpression”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpression.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableCompExpression.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpression”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpression.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Expression {
                get {
                    try {
                        return ((string)(this[this.tableCompExpression.ExpressionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpression”中列“Expression”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpression.ExpressionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Unit {
                get {
                    try {
                        return ((string)(this[this.tableCompExpression.UnitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpression”中列“Unit”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpression.UnitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ExpressionVar {
                get {
                    try {
                        return ((string)(this[this.tableCompExpression.ExpressionVarColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompExpression”中列“ExpressionVar”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompExpression.ExpressionVarColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompTemplateRow CompTemplateRow {
                get {
                    return ((CompTemplateRow)(this.GetParentRow(this.Table.ParentRelations["CompTemplate_CompExpression"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CompTemplate_CompExpression"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableCompExpression.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableCompExpression.CompIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableCompExpression.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableCompExpression.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressionNull() {
                return this.IsNull(this.tableCompExpression.ExpressionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressionNull() {
                this[this.tableCompExpression.ExpressionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitNull() {
                return this.IsNull(this.tableCompExpression.UnitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitNull() {
                this[this.tableCompExpression.UnitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressionVarNull() {
                return this.IsNull(this.tableCompExpression.ExpressionVarColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressionVarNull() {
                this[this.tableCompExpression.ExpressionVarColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompExpressionRow[] GetUCompExpressionRows() {
                if ((this.Table.ChildRelations["CompExpression_UCompExpression"] == null)) {
                    return new UCompExpressionRow[0];
                }
                else {
                    return ((UCompExpressionRow[])(base.GetChildRows(this.Table.ChildRelations["CompExpression_UCompExpression"])));
                }
            }
        }
        
        /// <summary>
        ///表示 UCompExpression 表中的强类型 DataRow。
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class UCompExpressionRow : global::System.Data.DataRow {
            
            private UCompExpressionDataTable tableUCompExpression;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UCompExpressionRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUCompExpression = ((UCompExpressionDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableUCompExpression.IDColumn]));
                }
                set {
                    this[this.tableUCompExpression.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableUCompExpression.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompExpression”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompExpression.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableUCompExpression.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompExpression”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompExpression.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Expression {
                get {
                    try {
                        return ((string)(this[this.tableUCompExpression.ExpressionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompExpression”中列“Expression”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompExpression.ExpressionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Unit {
                get {
                    try {
                        return ((string)(this[this.tableUCompExpression.UnitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompExpression”中列“Unit”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompExpression.UnitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ExpressionVar {
                get {
                    try {
                        return ((string)(this[this.tableUCompExpression.ExpressionVarColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompExpression”中列“ExpressionVar”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompExpression.ExpressionVarColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ModalID {
                get {
                    try {
                        return ((int)(this[this.tableUCompExpression.ModalIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompExpression”中列“ModalID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompExpression.ModalIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Selected {
                get {
                    try {
                        return ((bool)(this[this.tableUCompExpression.SelectedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompExpression”中列“Selected”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompExpression.SelectedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UBaseDataRow UBaseDataRow {
                get {
                    return ((UBaseDataRow)(this.GetParentRow(this.Table.ParentRelations["UBaseData_UCompExpression"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UBaseData_UCompExpression"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompExpressionRow CompExpressionRow {
                get {
                    return ((CompExpressionRow)(this.GetParentRow(this.Table.ParentRelations["CompExpression_UCompExpression"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CompExpression_UCompExpression"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableUCompExpression.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableUCompExpression.CompIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableUCompExpression.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableUCompExpression.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressionNull() {
                return this.IsNull(this.tableUCompExpression.ExpressionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressionNull() {
                this[this.tableUCompExpression.ExpressionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitNull() {
                return this.IsNull(this.tableUCompExpression.UnitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitNull() {
                this[this.tableUCompExpression.UnitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressionVarNull() {
                return this.IsNull(this.tableUCompExpression.ExpressionVarColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressionVarNull() {
                this[this.tableUCompExpression.ExpressionVarColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModalIDNull() {
                return this.IsNull(this.tableUCompExpression.ModalIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModalIDNull() {
                this[this.tableUCompExpression.ModalIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSelectedNull() {
                return this.IsNull(this.tableUCompExpression.SelectedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSelectedNull() {
                this[this.tableUCompExpression.SelectedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompAmountRow[] GetUCompAmountRows() {
                if ((this.Table.ChildRelations["UCompExpression_UCompAmount"] == null)) {
                    return new UCompAmountRow[0];
                }
                else {
                    return ((UCompAmountRow[])(base.GetChildRows(this.Table.ChildRelations["UCompExpression_UCompAmount"])));
                }
            }
        }
        
        /// <summary>
        ///表示 CompProperty 表中的强类型 DataRow。
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class CompPropertyRow : global::System.Data.DataRow {
            
            private CompPropertyDataTable tableCompProperty;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal CompPropertyRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCompProperty = ((CompPropertyDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableCompProperty.IDColumn]));
                }
                set {
                    this[this.tableCompProperty.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableCompProperty.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompProperty”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompProperty.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableCompProperty.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompProperty”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompProperty.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DisplayName {
                get {
                    try {
                        return ((string)(this[this.tableCompProperty.DisplayNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompProperty”中列“DisplayName”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompProperty.DisplayNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultValue {
                get {
                    try {
                        return ((string)(this[this.tableCompProperty.DefaultValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompProperty”中列“DefaultValue”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompProperty.DefaultValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Type {
                get {
                    try {
                        return ((short)(this[this.tableCompProperty.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompProperty”中列“Type”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompProperty.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ValueStyle {
                get {
                    try {
                        return ((int)(this[this.tableCompProperty.ValueStyleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompProperty”中列“ValueStyle”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompProperty.ValueStyleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Description {
                get {
                    try {
                        return ((string)(this[this.tableCompProperty.DescriptionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“CompProperty”中列“Description”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableCompProperty.DescriptionColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
