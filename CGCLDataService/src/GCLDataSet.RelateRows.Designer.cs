#pragma warning disable 1591

namespace CGCLDataService {
    
    
    public partial class GCLDataSet : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class UCompPropertyRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableUCompProperty.IDColumn]));
                }
                set {
                    this[this.tableUCompProperty.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableUCompProperty.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompProperty”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompProperty.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableUCompProperty.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompProperty”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompProperty.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableUCompProperty.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompProperty”中列“Value”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompProperty.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ModalID {
                get {
                    try {
                        return ((int)(this[this.tableUCompProperty.ModalIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompProperty”中列“ModalID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompProperty.ModalIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UBaseDataRow UBaseDataRow {
                get {
                    return ((UBaseDataRow)(this.GetParentRow(this.Table.ParentRelations["UBaseData_UCompProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UBaseData_UCompProperty"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public CompPropertyRow CompPropertyRow {
                get {
                    return ((CompPropertyRow)(this.GetParentRow(this.Table.ParentRelations["CompProperty_UCompProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["CompProperty_UCompProperty"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableUCompProperty.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableUCompProperty.CompIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableUCompProperty.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableUCompProperty.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableUCompProperty.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableUCompProperty.ValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModalIDNull() {
                return this.IsNull(this.tableUCompProperty.ModalIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModalIDNull() {
                this[this.tableUCompProperty.ModalIDColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class BillNormRow : global::System.Data.DataRow {
            
            private BillNormDataTable tableBillNorm;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal BillNormRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBillNorm = ((BillNormDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableBillNorm.IDColumn]));
                }
                set {
                    this[this.tableBillNorm.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PID {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.PIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“PID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.PIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PPID {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.PPIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“PPID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.PPIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Desc {
                get {
                    try {
                        return ((string)(this[this.tableBillNorm.DescColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Desc”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.DescColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Unit {
                get {
                    try {
                        return ((string)(this[this.tableBillNorm.UnitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Unit”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.UnitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Formula {
                get {
                    try {
                        return ((string)(this[this.tableBillNorm.FormulaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Formula”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.FormulaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Numb {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.NumbColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Numb”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.NumbColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Result {
                get {
                    try {
                        return ((double)(this[this.tableBillNorm.ResultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Result”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.ResultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Remark {
                get {
                    try {
                        return ((string)(this[this.tableBillNorm.RemarkColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Remark”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.RemarkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SortID {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.SortIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“SortID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.SortIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ExpressID {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.ExpressIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“ExpressID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.ExpressIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ModalID {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.ModalIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“ModalID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.ModalIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Type {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Type”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PriceMode {
                get {
                    try {
                        return ((int)(this[this.tableBillNorm.PriceModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“PriceMode”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.PriceModeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Code {
                get {
                    try {
                        return ((string)(this[this.tableBillNorm.CodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“Code”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.CodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string AmountDesc {
                get {
                    try {
                        return ((string)(this[this.tableBillNorm.AmountDescColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“AmountDesc”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.AmountDescColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZYCode {
                get {
                    try {
                        return ((string)(this[this.tableBillNorm.ZYCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“BillNorm”中列“ZYCode”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableBillNorm.ZYCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPIDNull() {
                return this.IsNull(this.tableBillNorm.PIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPIDNull() {
                this[this.tableBillNorm.PIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPPIDNull() {
                return this.IsNull(this.tableBillNorm.PPIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPPIDNull() {
                this[this.tableBillNorm.PPIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescNull() {
                return this.IsNull(this.tableBillNorm.DescColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescNull() {
                this[this.tableBillNorm.DescColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitNull() {
                return this.IsNull(this.tableBillNorm.UnitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitNull() {
                this[this.tableBillNorm.UnitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFormulaNull() {
                return this.IsNull(this.tableBillNorm.FormulaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFormulaNull() {
                this[this.tableBillNorm.FormulaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumbNull() {
                return this.IsNull(this.tableBillNorm.NumbColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumbNull() {
                this[this.tableBillNorm.NumbColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResultNull() {
                return this.IsNull(this.tableBillNorm.ResultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResultNull() {
                this[this.tableBillNorm.ResultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRemarkNull() {
                return this.IsNull(this.tableBillNorm.RemarkColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRemarkNull() {
                this[this.tableBillNorm.RemarkColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSortIDNull() {
                return this.IsNull(this.tableBillNorm.SortIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSortIDNull() {
                this[this.tableBillNorm.SortIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressIDNull() {
                return this.IsNull(this.tableBillNorm.ExpressIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressIDNull() {
                this[this.tableBillNorm.ExpressIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModalIDNull() {
                return this.IsNull(this.tableBillNorm.ModalIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModalIDNull() {
                this[this.tableBillNorm.ModalIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableBillNorm.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableBillNorm.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPriceModeNull() {
                return this.IsNull(this.tableBillNorm.PriceModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPriceModeNull() {
                this[this.tableBillNorm.PriceModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeNull() {
                return this.IsNull(this.tableBillNorm.CodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeNull() {
                this[this.tableBillNorm.CodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAmountDescNull() {
                return this.IsNull(this.tableBillNorm.AmountDescColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAmountDescNull() {
                this[this.tableBillNorm.AmountDescColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZYCodeNull() {
                return this.IsNull(this.tableBillNorm.ZYCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZYCodeNull() {
                this[this.tableBillNorm.ZYCodeColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class RelateInfoRow : global::System.Data.DataRow {
            
            private RelateInfoDataTable tableRelateInfo;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal RelateInfoRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableRelateInfo = ((RelateInfoDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableRelateInfo.IDColumn]));
                }
                set {
                    this[this.tableRelateInfo.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PPID {
                get {
                    try {
                        return ((int)(this[this.tableRelateInfo.PPIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“PPID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.PPIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ModalNo {
                get {
                    try {
                        return ((string)(this[this.tableRelateInfo.ModalNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“ModalNo”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.ModalNoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Type {
                get {
                    try {
                        return ((int)(this[this.tableRelateInfo.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“Type”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZYCode {
                get {
                    try {
                        return ((string)(this[this.tableRelateInfo.ZYCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“ZYCode”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.ZYCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PID {
                get {
                    try {
                        return ((int)(this[this.tableRelateInfo.PIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“PID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.PIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ItemID {
                get {
                    try {
                        return ((int)(this[this.tableRelateInfo.ItemIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“ItemID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.ItemIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Unit {
                get {
                    try {
                        return ((string)(this[this.tableRelateInfo.UnitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“Unit”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.UnitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Formula {
                get {
                    try {
                        return ((string)(this[this.tableRelateInfo.FormulaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“Formula”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.FormulaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Result {
                get {
                    try {
                        return ((double)(this[this.tableRelateInfo.ResultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“Result”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.ResultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RelateNormID {
                get {
                    try {
                        return ((int)(this[this.tableRelateInfo.RelateNormIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“RelateNormID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.RelateNormIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Property {
                get {
                    try {
                        return ((string)(this[this.tableRelateInfo.PropertyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“Property”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.PropertyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Desc {
                get {
                    try {
                        return ((string)(this[this.tableRelateInfo.DescColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateInfo”中列“Desc”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateInfo.DescColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompPrivatePropertyRow UCompPrivatePropertyRow {
                get {
                    return ((UCompPrivatePropertyRow)(this.GetParentRow(this.Table.ParentRelations["UCompPrivateProperty_RelateInfo"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UCompPrivateProperty_RelateInfo"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPPIDNull() {
                return this.IsNull(this.tableRelateInfo.PPIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPPIDNull() {
                this[this.tableRelateInfo.PPIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModalNoNull() {
                return this.IsNull(this.tableRelateInfo.ModalNoColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModalNoNull() {
                this[this.tableRelateInfo.ModalNoColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableRelateInfo.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableRelateInfo.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsZYCodeNull() {
                return this.IsNull(this.tableRelateInfo.ZYCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetZYCodeNull() {
                this[this.tableRelateInfo.ZYCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPIDNull() {
                return this.IsNull(this.tableRelateInfo.PIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPIDNull() {
                this[this.tableRelateInfo.PIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsItemIDNull() {
                return this.IsNull(this.tableRelateInfo.ItemIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetItemIDNull() {
                this[this.tableRelateInfo.ItemIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitNull() {
                return this.IsNull(this.tableRelateInfo.UnitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitNull() {
                this[this.tableRelateInfo.UnitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFormulaNull() {
                return this.IsNull(this.tableRelateInfo.FormulaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFormulaNull() {
                this[this.tableRelateInfo.FormulaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResultNull() {
                return this.IsNull(this.tableRelateInfo.ResultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResultNull() {
                this[this.tableRelateInfo.ResultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRelateNormIDNull() {
                return this.IsNull(this.tableRelateInfo.RelateNormIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRelateNormIDNull() {
                this[this.tableRelateInfo.RelateNormIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPropertyNull() {
                return this.IsNull(this.tableRelateInfo.PropertyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPropertyNull() {
                this[this.tableRelateInfo.PropertyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDescNull() {
                return this.IsNull(this.tableRelateInfo.DescColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDescNull() {
                this[this.tableRelateInfo.DescColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class RelateNormRow : global::System.Data.DataRow {
            
            private RelateNormDataTable tableRelateNorm;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal RelateNormRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableRelateNorm = ((RelateNormDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableRelateNorm.IDColumn]));
                }
                set {
                    this[this.tableRelateNorm.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ExpressID {
                get {
                    try {
                        return ((int)(this[this.tableRelateNorm.ExpressIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“ExpressID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.ExpressIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ItemID {
                get {
                    try {
                        return ((int)(this[this.tableRelateNorm.ItemIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“ItemID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.ItemIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ModalNo {
                get {
                    try {
                        return ((string)(this[this.tableRelateNorm.ModalNoColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“ModalNo”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.ModalNoColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PID {
                get {
                    try {
                        return ((int)(this[this.tableRelateNorm.PIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“PID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.PIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ZYCode {
                get {
                    try {
                        return ((string)(this[this.tableRelateNorm.ZYCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“RelateNorm”中列“ZYCode”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableRelateNorm.ZYCodeColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
