#pragma warning disable 1591

namespace CGCLDataService {
    
    
    /// <summary>
    ///表示与数据库的强类型会话。
    ///</summary>
    public partial class GCLDataSet : global::System.Data.DataSet {
        
        public partial class UBaseDataRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableUBaseData.TypeColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefIDNull() {
                return this.IsNull(this.tableUBaseData.RefIDColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefIDNull() {
                this[this.tableUBaseData.RefIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableUBaseData.NameColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableUBaseData.NameColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCodeNull() {
                return this.IsNull(this.tableUBaseData.CodeColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCodeNull() {
                this[this.tableUBaseData.CodeColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompPrivatePropertyRow[] GetUCompPrivatePropertyRows() {
                if ((this.Table.ChildRelations["UBaseData_UCompPrivateProperty"] == null)) {
                    return new UCompPrivatePropertyRow[0];
                }
                else {
                    return ((UCompPrivatePropertyRow[])(base.GetChildRows(this.Table.ChildRelations["UBaseData_UCompPrivateProperty"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompGroupPropertyRow[] GetUCompGroupPropertyRows() {
                if ((this.Table.ChildRelations["UBaseData_UCompGroupProperty"] == null)) {
                    return new UCompGroupPropertyRow[0];
                }
                else {
                    return ((UCompGroupPropertyRow[])(base.GetChildRows(this.Table.ChildRelations["UBaseData_UCompGroupProperty"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompExpressionRow[] GetUCompExpressionRows() {
                if ((this.Table.ChildRelations["UBaseData_UCompExpression"] == null)) {
                    return new UCompExpressionRow[0];
                }
                else {
                    return ((UCompExpressionRow[])(base.GetChildRows(this.Table.ChildRelations["UBaseData_UCompExpression"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompPropertyRow[] GetUCompPropertyRows() {
                if ((this.Table.ChildRelations["UBaseData_UCompProperty"] == null)) {
                    return new UCompPropertyRow[0];
                }
                else {
                    return ((UCompPropertyRow[])(base.GetChildRows(this.Table.ChildRelations["UBaseData_UCompProperty"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public RelateNormRow[] GetRelateNormRows() {
                if ((this.Table.ChildRelations["UBaseData_RelateNorm"] == null)) {
                    return new RelateNormRow[0];
                }
                else {
                    return ((RelateNormRow[])(base.GetChildRows(this.Table.ChildRelations["UBaseData_RelateNorm"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class UCompAmountRow : global::System.Data.DataRow {
            
            private UCompAmountDataTable tableUCompAmount;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UCompAmountRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUCompAmount = ((UCompAmountDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableUCompAmount.IDColumn]));
                }
                set {
                    this[this.tableUCompAmount.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PPID {
                get {
                    try {
                        return ((int)(this[this.tableUCompAmount.PPIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“PPID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.PPIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PicID {
                get {
                    try {
                        return ((int)(this[this.tableUCompAmount.PicIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“PicID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.PicIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Property {
                get {
                    try {
                        return ((string)(this[this.tableUCompAmount.PropertyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“Property”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.PropertyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableUCompAmount.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“Name”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Unit {
                get {
                    try {
                        return ((string)(this[this.tableUCompAmount.UnitColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“Unit”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.UnitColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Numb {
                get {
                    try {
                        return ((double)(this[this.tableUCompAmount.NumbColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“Numb”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.NumbColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Formula {
                get {
                    try {
                        return ((string)(this[this.tableUCompAmount.FormulaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“Formula”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.FormulaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Result {
                get {
                    try {
                        return ((double)(this[this.tableUCompAmount.ResultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“Result”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.ResultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ResultExp {
                get {
                    try {
                        return ((string)(this[this.tableUCompAmount.ResultExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“ResultExp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.ResultExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ExpressID {
                get {
                    try {
                        return ((int)(this[this.tableUCompAmount.ExpressIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“ExpressID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.ExpressIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ModalID {
                get {
                    try {
                        return ((int)(this[this.tableUCompAmount.ModalIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“ModalID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.ModalIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Remark {
                get {
                    try {
                        return ((string)(this[this.tableUCompAmount.RemarkColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“Remark”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.RemarkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string MatThickness {
                get {
                    try {
                        return ((string)(this[this.tableUCompAmount.MatThicknessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompAmount”中列“MatThickness”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompAmount.MatThicknessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompPrivatePropertyRow UCompPrivatePropertyRow {
                get {
                    return ((UCompPrivatePropertyRow)(this.GetParentRow(this.Table.ParentRelations["UCompPrivateProperty_UCompAmount"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UCompPrivateProperty_UCompAmount"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PicInfoRow PicInfoRow {
                get {
                    return ((PicInfoRow)(this.GetParentRow(this.Table.ParentRelations["PicInfo_UCompAmount"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["PicInfo_UCompAmount"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompExpressionRow UCompExpressionRow {
                get {
                    return ((UCompExpressionRow)(this.GetParentRow(this.Table.ParentRelations["UCompExpression_UCompAmount"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UCompExpression_UCompAmount"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPPIDNull() {
                return this.IsNull(this.tableUCompAmount.PPIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPPIDNull() {
                this[this.tableUCompAmount.PPIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPicIDNull() {
                return this.IsNull(this.tableUCompAmount.PicIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPicIDNull() {
                this[this.tableUCompAmount.PicIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPropertyNull() {
                return this.IsNull(this.tableUCompAmount.PropertyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPropertyNull() {
                this[this.tableUCompAmount.PropertyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableUCompAmount.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableUCompAmount.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUnitNull() {
                return this.IsNull(this.tableUCompAmount.UnitColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUnitNull() {
                this[this.tableUCompAmount.UnitColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumbNull() {
                return this.IsNull(this.tableUCompAmount.NumbColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumbNull() {
                this[this.tableUCompAmount.NumbColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFormulaNull() {
                return this.IsNull(this.tableUCompAmount.FormulaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFormulaNull() {
                this[this.tableUCompAmount.FormulaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResultNull() {
                return this.IsNull(this.tableUCompAmount.ResultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResultNull() {
                this[this.tableUCompAmount.ResultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResultExpNull() {
                return this.IsNull(this.tableUCompAmount.ResultExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResultExpNull() {
                this[this.tableUCompAmount.ResultExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsExpressIDNull() {
                return this.IsNull(this.tableUCompAmount.ExpressIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetExpressIDNull() {
                this[this.tableUCompAmount.ExpressIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsModalIDNull() {
                return this.IsNull(this.tableUCompAmount.ModalIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetModalIDNull() {
                this[this.tableUCompAmount.ModalIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRemarkNull() {
                return this.IsNull(this.tableUCompAmount.RemarkColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRemarkNull() {
                this[this.tableUCompAmount.RemarkColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMatThicknessNull() {
                return this.IsNull(this.tableUCompAmount.MatThicknessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMatThicknessNull() {
                this[this.tableUCompAmount.MatThicknessColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class UCompPrivatePropertyRow : global::System.Data.DataRow {
            
            private UCompPrivatePropertyDataTable tableUCompPrivateProperty;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UCompPrivatePropertyRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUCompPrivateProperty = ((UCompPrivatePropertyDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ID {
                get {
                    return ((int)(this[this.tableUCompPrivateProperty.IDColumn]));
                }
                set {
                    this[this.tableUCompPrivateProperty.IDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CompID {
                get {
                    try {
                        return ((int)(this[this.tableUCompPrivateProperty.CompIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“CompID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.CompIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int PicID {
                get {
                    try {
                        return ((int)(this[this.tableUCompPrivateProperty.PicIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“PicID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.PicIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SysNoID {
                get {
                    try {
                        return ((int)(this[this.tableUCompPrivateProperty.SysNoIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“SysNoID”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.SysNoIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Height {
                get {
                    try {
                        return ((double)(this[this.tableUCompPrivateProperty.HeightColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“Height”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.HeightColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string HeightExp {
                get {
                    try {
                        return ((string)(this[this.tableUCompPrivateProperty.HeightExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“HeightExp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.HeightExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Length {
                get {
                    try {
                        return ((double)(this[this.tableUCompPrivateProperty.LengthColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“Length”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.LengthColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string LengthExp {
                get {
                    try {
                        return ((string)(this[this.tableUCompPrivateProperty.LengthExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“LengthExp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.LengthExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double Numb {
                get {
                    try {
                        return ((double)(this[this.tableUCompPrivateProperty.NumbColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“Numb”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.NumbColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string NumbExp {
                get {
                    try {
                        return ((string)(this[this.tableUCompPrivateProperty.NumbExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“NumbExp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.NumbExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double YLValue {
                get {
                    try {
                        return ((double)(this[this.tableUCompPrivateProperty.YLValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“YLValue”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.YLValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string YLExp {
                get {
                    try {
                        return ((string)(this[this.tableUCompPrivateProperty.YLExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“YLExp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.YLExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public double EditValue {
                get {
                    try {
                        return ((double)(this[this.tableUCompPrivateProperty.EditValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“EditValue”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.EditValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string EditExp {
                get {
                    try {
                        return ((string)(this[this.tableUCompPrivateProperty.EditExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“EditExp”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.EditExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public short Type {
                get {
                    try {
                        return ((short)(this[this.tableUCompPrivateProperty.TypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("表“UCompPrivateProperty”中列“Type”的值为 DBNull。", e);
                    }
                }
                set {
                    this[this.tableUCompPrivateProperty.TypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UBaseDataRow UBaseDataRow {
                get {
                    return ((UBaseDataRow)(this.GetParentRow(this.Table.ParentRelations["UBaseData_UCompPrivateProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["UBaseData_UCompPrivateProperty"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SysCodeRow SysCodeRow {
                get {
                    return ((SysCodeRow)(this.GetParentRow(this.Table.ParentRelations["SysCode_UCompPrivateProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["SysCode_UCompPrivateProperty"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public PicInfoRow PicInfoRow {
                get {
                    return ((PicInfoRow)(this.GetParentRow(this.Table.ParentRelations["PicInfo_UCompPrivateProperty"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["PicInfo_UCompPrivateProperty"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCompIDNull() {
                return this.IsNull(this.tableUCompPrivateProperty.CompIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCompIDNull() {
                this[this.tableUCompPrivateProperty.CompIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPicIDNull() {
                return this.IsNull(this.tableUCompPrivateProperty.PicIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPicIDNull() {
                this[this.tableUCompPrivateProperty.PicIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysNoIDNull() {
                return this.IsNull(this.tableUCompPrivateProperty.SysNoIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysNoIDNull() {
                this[this.tableUCompPrivateProperty.SysNoIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHeightNull() {
                return this.IsNull(this.tableUCompPrivateProperty.HeightColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHeightNull() {
                this[this.tableUCompPrivateProperty.HeightColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHeightExpNull() {
                return this.IsNull(this.tableUCompPrivateProperty.HeightExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHeightExpNull() {
                this[this.tableUCompPrivateProperty.HeightExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLengthNull() {
                return this.IsNull(this.tableUCompPrivateProperty.LengthColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLengthNull() {
                this[this.tableUCompPrivateProperty.LengthColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLengthExpNull() {
                return this.IsNull(this.tableUCompPrivateProperty.LengthExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLengthExpNull() {
                this[this.tableUCompPrivateProperty.LengthExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumbNull() {
                return this.IsNull(this.tableUCompPrivateProperty.NumbColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumbNull() {
                this[this.tableUCompPrivateProperty.NumbColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumbExpNull() {
                return this.IsNull(this.tableUCompPrivateProperty.NumbExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumbExpNull() {
                this[this.tableUCompPrivateProperty.NumbExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYLValueNull() {
                return this.IsNull(this.tableUCompPrivateProperty.YLValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYLValueNull() {
                this[this.tableUCompPrivateProperty.YLValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsYLExpNull() {
                return this.IsNull(this.tableUCompPrivateProperty.YLExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetYLExpNull() {
                this[this.tableUCompPrivateProperty.YLExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEditValueNull() {
                return this.IsNull(this.tableUCompPrivateProperty.EditValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEditValueNull() {
                this[this.tableUCompPrivateProperty.EditValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEditExpNull() {
                return this.IsNull(this.tableUCompPrivateProperty.EditExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEditExpNull() {
                this[this.tableUCompPrivateProperty.EditExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsTypeNull() {
                return this.IsNull(this.tableUCompPrivateProperty.TypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetTypeNull() {
                this[this.tableUCompPrivateProperty.TypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompAmountRow[] GetUCompAmountRows() {
                if ((this.Table.ChildRelations["UCompPrivateProperty_UCompAmount"] == null)) {
                    return new UCompAmountRow[0];
                }
                else {
                    return ((UCompAmountRow[])(base.GetChildRows(this.Table.ChildRelations["UCompPrivateProperty_UCompAmount"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public RelateInfoRow[] GetRelateInfoRows() {
                if ((this.Table.ChildRelations["UCompPrivateProperty_RelateInfo"] == null)) {
                    return new RelateInfoRow[0];
                }
                else {
                    return ((RelateInfoRow[])(base.GetChildRows(this.Table.ChildRelations["UCompPrivateProperty_RelateInfo"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class UCompPropertyRow : global::System.Data.DataRow {
            
            private UCompPropertyDataTable tableUCompProperty;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal UCompPropertyRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableUCompProperty = ((UCompPropertyDataTable)(this.Table));
            }
        }
    }
}

#pragma warning restore 1591
