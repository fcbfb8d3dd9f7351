#pragma warning disable 1591

namespace CGCLDataService {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("GCLDataSet")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class GCLDataSet : global::System.Data.DataSet {
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars(bool initTable) {
            this.tableFloor = ((FloorDataTable)(base.Tables["Floor"]));
            if ((initTable == true)) {
                if ((this.tableFloor != null)) {
                    this.tableFloor.InitVars();
                }
            }
            this.tablePicInfo = ((PicInfoDataTable)(base.Tables["PicInfo"]));
            if ((initTable == true)) {
                if ((this.tablePicInfo != null)) {
                    this.tablePicInfo.InitVars();
                }
            }
            this.tableSysCode = ((SysCodeDataTable)(base.Tables["SysCode"]));
            if ((initTable == true)) {
                if ((this.tableSysCode != null)) {
                    this.tableSysCode.InitVars();
                }
            }
            this.tableUBaseData = ((UBaseDataDataTable)(base.Tables["UBaseData"]));
            if ((initTable == true)) {
                if ((this.tableUBaseData != null)) {
                    this.tableUBaseData.InitVars();
                }
            }
            this.tableUCompAmount = ((UCompAmountDataTable)(base.Tables["UCompAmount"]));
            if ((initTable == true)) {
                if ((this.tableUCompAmount != null)) {
                    this.tableUCompAmount.InitVars();
                }
            }
            this.tableUCompPrivateProperty = ((UCompPrivatePropertyDataTable)(base.Tables["UCompPrivateProperty"]));
            if ((initTable == true)) {
                if ((this.tableUCompPrivateProperty != null)) {
                    this.tableUCompPrivateProperty.InitVars();
                }
            }
            this.tableUCompProperty = ((UCompPropertyDataTable)(base.Tables["UCompProperty"]));
            if ((initTable == true)) {
                if ((this.tableUCompProperty != null)) {
                    this.tableUCompProperty.InitVars();
                }
            }
            this.tableBillNorm = ((BillNormDataTable)(base.Tables["BillNorm"]));
            if ((initTable == true)) {
                if ((this.tableBillNorm != null)) {
                    this.tableBillNorm.InitVars();
                }
            }
            this.tableRelateInfo = ((RelateInfoDataTable)(base.Tables["RelateInfo"]));
            if ((initTable == true)) {
                if ((this.tableRelateInfo != null)) {
                    this.tableRelateInfo.InitVars();
                }
            }
            this.tableRelateNorm = ((RelateNormDataTable)(base.Tables["RelateNorm"]));
            if ((initTable == true)) {
                if ((this.tableRelateNorm != null)) {
                    this.tableRelateNorm.InitVars();
                }
            }
            this.tableCompTemplate = ((CompTemplateDataTable)(base.Tables["CompTemplate"]));
            if ((initTable == true)) {
                if ((this.tableCompTemplate != null)) {
                    this.tableCompTemplate.InitVars();
                }
            }
            this.tableCompExpression = ((CompExpressionDataTable)(base.Tables["CompExpression"]));
            if ((initTable == true)) {
                if ((this.tableCompExpression != null)) {
                    this.tableCompExpression.InitVars();
                }
            }
            this.tableUCompExpression = ((UCompExpressionDataTable)(base.Tables["UCompExpression"]));
            if ((initTable == true)) {
                if ((this.tableUCompExpression != null)) {
                    this.tableUCompExpression.InitVars();
                }
            }
            this.tableCompProperty = ((CompPropertyDataTable)(base.Tables["CompProperty"]));
            if ((initTable == true)) {
                if ((this.tableCompProperty != null)) {
                    this.tableCompProperty.InitVars();
                }
            }
            this.tableCompExpressionVar = ((CompExpressionVarDataTable)(base.Tables["CompExpressionVar"]));
            if ((initTable == true)) {
                if ((this.tableCompExpressionVar != null)) {
                    this.tableCompExpressionVar.InitVars();
                }
            }
            this.tableCompPropertyDropListContent = ((CompPropertyDropListContentDataTable)(base.Tables["CompPropertyDropListContent"]));
            if ((initTable == true)) {
                if ((this.tableCompPropertyDropListContent != null)) {
                    this.tableCompPropertyDropListContent.InitVars();
                }
            }
            this.tableUCompGroupProperty = ((UCompGroupPropertyDataTable)(base.Tables["UCompGroupProperty"]));
            if ((initTable == true)) {
                if ((this.tableUCompGroupProperty != null)) {
                    this.tableUCompGroupProperty.InitVars();
                }
            }
            this.tableUCompGroup = ((UCompGroupDataTable)(base.Tables["UCompGroup"]));
            if ((initTable == true)) {
                if ((this.tableUCompGroup != null)) {
                    this.tableUCompGroup.InitVars();
                }
            }
            this.tableProjectInfo = ((ProjectInfoDataTable)(base.Tables["ProjectInfo"]));
            if ((initTable == true)) {
                if ((this.tableProjectInfo != null)) {
                    this.tableProjectInfo.InitVars();
                }
            }
            this.tableUSysVars = ((USysVarsDataTable)(base.Tables["USysVars"]));
            if ((initTable == true)) {
                if ((this.tableUSysVars != null)) {
                    this.tableUSysVars.InitVars();
                }
            }
            this.relationCompTemplate_UBaseData = this.Relations["CompTemplate_UBaseData"];
            this.relationUBaseData_UCompPrivateProperty = this.Relations["UBaseData_UCompPrivateProperty"];
            this.relationUCompPrivateProperty_UCompAmount = this.Relations["UCompPrivateProperty_UCompAmount"];
            this.relationSysCode_UCompPrivateProperty = this.Relations["SysCode_UCompPrivateProperty"];
            this.relationPicInfo_UCompPrivateProperty = this.Relations["PicInfo_UCompPrivateProperty"];
            this.relationPicInfo_UCompAmount = this.Relations["PicInfo_UCompAmount"];
            this.relationFloor_PicInfo = this.Relations["Floor_PicInfo"];
            this.relationUCompGroup_UCompGroupProperty = this.Relations["UCompGroup_UCompGroupProperty"];
            this.relationUBaseData_UCompGroupProperty = this.Relations["UBaseData_UCompGroupProperty"];
            this.relationUBaseData_UCompExpression = this.Relations["UBaseData_UCompExpression"];
            this.relationUBaseData_UCompProperty = this.Relations["UBaseData_UCompProperty"];
            this.relationCompTemplate_CompExpression = this.Relations["CompTemplate_CompExpression"];
            this.relationCompExpression_UCompExpression = this.Relations["CompExpression_UCompExpression"];
            this.relationCompTemplate_CompExpressionVar = this.Relations["CompTemplate_CompExpressionVar"];
            this.relationCompTemplate_CompProperty = this.Relations["CompTemplate_CompProperty"];
            this.relationCompProperty_CompPropertyDropListContent = this.Relations["CompProperty_CompPropertyDropListContent"];
            this.relationCompProperty_UCompProperty = this.Relations["CompProperty_UCompProperty"];
            this.relationUCompExpression_UCompAmount = this.Relations["UCompExpression_UCompAmount"];
            this.relationUBaseData_RelateNorm = this.Relations["UBaseData_RelateNorm"];
            this.relationUCompPrivateProperty_RelateInfo = this.Relations["UCompPrivateProperty_RelateInfo"];
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            this.DataSetName = "GCLDataSet";
            this.Prefix = "";
            this.Namespace = "http://tempuri.org/GCLDataSet.xsd";
            this.EnforceConstraints = true;
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            this.tableFloor = new FloorDataTable();
            base.Tables.Add(this.tableFloor);
            this.tablePicInfo = new PicInfoDataTable();
            base.Tables.Add(this.tablePicInfo);
            this.tableSysCode = new SysCodeDataTable();
            base.Tables.Add(this.tableSysCode);
            this.tableUBaseData = new UBaseDataDataTable();
            base.Tables.Add(this.tableUBaseData);
            this.tableUCompAmount = new UCompAmountDataTable();
            base.Tables.Add(this.tableUCompAmount);
            this.tableUCompPrivateProperty = new UCompPrivatePropertyDataTable();
            base.Tables.Add(this.tableUCompPrivateProperty);
            this.tableUCompProperty = new UCompPropertyDataTable();
            base.Tables.Add(this.tableUCompProperty);
            this.tableBillNorm = new BillNormDataTable();
            base.Tables.Add(this.tableBillNorm);
            this.tableRelateInfo = new RelateInfoDataTable();
            base.Tables.Add(this.tableRelateInfo);
            this.tableRelateNorm = new RelateNormDataTable();
            base.Tables.Add(this.tableRelateNorm);
            this.tableCompTemplate = new CompTemplateDataTable();
            base.Tables.Add(this.tableCompTemplate);
            this.tableCompExpression = new CompExpressionDataTable();
            base.Tables.Add(this.tableCompExpression);
            this.tableUCompExpression = new UCompExpressionDataTable();
            base.Tables.Add(this.tableUCompExpression);
            this.tableCompProperty = new CompPropertyDataTable();
            base.Tables.Add(this.tableCompProperty);
            this.tableCompExpressionVar = new CompExpressionVarDataTable();
            base.Tables.Add(this.tableCompExpressionVar);
            this.tableCompPropertyDropListContent = new CompPropertyDropListContentDataTable();
            base.Tables.Add(this.tableCompPropertyDropListContent);
            this.tableUCompGroupProperty = new UCompGroupPropertyDataTable();
            base.Tables.Add(this.tableUCompGroupProperty);
            this.tableUCompGroup = new UCompGroupDataTable();
            base.Tables.Add(this.tableUCompGroup);
            this.tableProjectInfo = new ProjectInfoDataTable();
            base.Tables.Add(this.tableProjectInfo);
            this.tableUSysVars = new USysVarsDataTable();
            base.Tables.Add(this.tableUSysVars);
            this.relationCompTemplate_UBaseData = new global::System.Data.DataRelation("CompTemplate_UBaseData", new global::System.Data.DataColumn[] {
                        this.tableCompTemplate.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUBaseData.RefIDColumn}, false);
            this.Relations.Add(this.relationCompTemplate_UBaseData);
            this.relationUBaseData_UCompPrivateProperty = new global::System.Data.DataRelation("UBaseData_UCompPrivateProperty", new global::System.Data.DataColumn[] {
                        this.tableUBaseData.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompPrivateProperty.CompIDColumn}, false);
            this.Relations.Add(this.relationUBaseData_UCompPrivateProperty);
            this.relationUCompPrivateProperty_UCompAmount = new global::System.Data.DataRelation("UCompPrivateProperty_UCompAmount", new global::System.Data.DataColumn[] {
                        this.tableUCompPrivateProperty.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompAmount.PPIDColumn}, false);
            this.Relations.Add(this.relationUCompPrivateProperty_UCompAmount);
            this.relationSysCode_UCompPrivateProperty = new global::System.Data.DataRelation("SysCode_UCompPrivateProperty", new global::System.Data.DataColumn[] {
                        this.tableSysCode.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompPrivateProperty.SysNoIDColumn}, false);
            this.Relations.Add(this.relationSysCode_UCompPrivateProperty);
            this.relationPicInfo_UCompPrivateProperty = new global::System.Data.DataRelation("PicInfo_UCompPrivateProperty", new global::System.Data.DataColumn[] {
                        this.tablePicInfo.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompPrivateProperty.PicIDColumn}, false);
            this.Relations.Add(this.relationPicInfo_UCompPrivateProperty);
            this.relationPicInfo_UCompAmount = new global::System.Data.DataRelation("PicInfo_UCompAmount", new global::System.Data.DataColumn[] {
                        this.tablePicInfo.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompAmount.PicIDColumn}, false);
            this.Relations.Add(this.relationPicInfo_UCompAmount);
            this.relationFloor_PicInfo = new global::System.Data.DataRelation("Floor_PicInfo", new global::System.Data.DataColumn[] {
                        this.tableFloor.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tablePicInfo.FloorIdColumn}, false);
            this.Relations.Add(this.relationFloor_PicInfo);
            this.relationUCompGroup_UCompGroupProperty = new global::System.Data.DataRelation("UCompGroup_UCompGroupProperty", new global::System.Data.DataColumn[] {
                        this.tableUCompGroup.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompGroupProperty.GroupIDColumn}, false);
            this.Relations.Add(this.relationUCompGroup_UCompGroupProperty);
            this.relationUBaseData_UCompGroupProperty = new global::System.Data.DataRelation("UBaseData_UCompGroupProperty", new global::System.Data.DataColumn[] {
                        this.tableUBaseData.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompGroupProperty.CompIDColumn}, false);
            this.Relations.Add(this.relationUBaseData_UCompGroupProperty);
            this.relationUBaseData_UCompExpression = new global::System.Data.DataRelation("UBaseData_UCompExpression", new global::System.Data.DataColumn[] {
                        this.tableUBaseData.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompExpression.CompIDColumn}, false);
            this.Relations.Add(this.relationUBaseData_UCompExpression);
            this.relationUBaseData_UCompProperty = new global::System.Data.DataRelation("UBaseData_UCompProperty", new global::System.Data.DataColumn[] {
                        this.tableUBaseData.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompProperty.CompIDColumn}, false);
            this.Relations.Add(this.relationUBaseData_UCompProperty);
            this.relationCompTemplate_CompExpression = new global::System.Data.DataRelation("CompTemplate_CompExpression", new global::System.Data.DataColumn[] {
                        this.tableCompTemplate.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCompExpression.CompIDColumn}, false);
            this.Relations.Add(this.relationCompTemplate_CompExpression);
            this.relationCompExpression_UCompExpression = new global::System.Data.DataRelation("CompExpression_UCompExpression", new global::System.Data.DataColumn[] {
                        this.tableCompExpression.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompExpression.ModalIDColumn}, false);
            this.Relations.Add(this.relationCompExpression_UCompExpression);
            this.relationCompTemplate_CompExpressionVar = new global::System.Data.DataRelation("CompTemplate_CompExpressionVar", new global::System.Data.DataColumn[] {
                        this.tableCompTemplate.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCompExpressionVar.CompIDColumn}, false);
            this.Relations.Add(this.relationCompTemplate_CompExpressionVar);
            this.relationCompTemplate_CompProperty = new global::System.Data.DataRelation("CompTemplate_CompProperty", new global::System.Data.DataColumn[] {
                        this.tableCompTemplate.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCompProperty.CompIDColumn}, false);
            this.Relations.Add(this.relationCompTemplate_CompProperty);
            this.relationCompProperty_CompPropertyDropListContent = new global::System.Data.DataRelation("CompProperty_CompPropertyDropListContent", new global::System.Data.DataColumn[] {
                        this.tableCompProperty.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableCompPropertyDropListContent.CompPropertyIDColumn}, false);
            this.Relations.Add(this.relationCompProperty_CompPropertyDropListContent);
            this.relationCompProperty_UCompProperty = new global::System.Data.DataRelation("CompProperty_UCompProperty", new global::System.Data.DataColumn[] {
                        this.tableCompProperty.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompProperty.ModalIDColumn}, false);
            this.Relations.Add(this.relationCompProperty_UCompProperty);
            this.relationUCompExpression_UCompAmount = new global::System.Data.DataRelation("UCompExpression_UCompAmount", new global::System.Data.DataColumn[] {
                        this.tableUCompExpression.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableUCompAmount.ExpressIDColumn}, false);
            this.Relations.Add(this.relationUCompExpression_UCompAmount);
            this.relationUBaseData_RelateNorm = new global::System.Data.DataRelation("UBaseData_RelateNorm", new global::System.Data.DataColumn[] {
                        this.tableUBaseData.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRelateNorm.CompIDColumn}, false);
            this.Relations.Add(this.relationUBaseData_RelateNorm);
            this.relationUCompPrivateProperty_RelateInfo = new global::System.Data.DataRelation("UCompPrivateProperty_RelateInfo", new global::System.Data.DataColumn[] {
                        this.tableUCompPrivateProperty.IDColumn}, new global::System.Data.DataColumn[] {
                        this.tableRelateInfo.PPIDColumn}, false);
            this.Relations.Add(this.relationUCompPrivateProperty_RelateInfo);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeFloor() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializePicInfo() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeSysCode() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUBaseData() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUCompAmount() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUCompPrivateProperty() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUCompProperty() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeBillNorm() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeRelateInfo() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeRelateNorm() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCompTemplate() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCompExpression() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUCompExpression() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCompProperty() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCompExpressionVar() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeCompPropertyDropListContent() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUCompGroupProperty() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUCompGroup() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeProjectInfo() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private bool ShouldSerializeUSysVars() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) {
            if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) {
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedDataSetSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
            GCLDataSet ds = new GCLDataSet();
            global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
            global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
            global::System.Xml.Schema.XmlSchemaAny any = new global::System.Xml.Schema.XmlSchemaAny();
            any.Namespace = ds.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
            if (xs.Contains(dsSchema.TargetNamespace)) {
                global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                try {
                    global::System.Xml.Schema.XmlSchema schema = null;
                    dsSchema.Write(s1);
                    for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                        schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                        s2.SetLength(0);
                        schema.Write(s2);
                        if ((s1.Length == s2.Length)) {
                            s1.Position = 0;
                            s2.Position = 0;
                            for (; ((s1.Position != s1.Length) 
                                        && (s1.ReadByte() == s2.ReadByte())); ) {
                                ;
                            }
                            if ((s1.Position == s1.Length)) {
                                return type;
                            }
                        }
                    }
                }
                finally {
                    if ((s1 != null)) {
                        s1.Close();
                    }
                    if ((s2 != null)) {
                        s2.Close();
                    }
                }
            }
            xs.Add(dsSchema);
            return type;
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class USysVarsDataTable : global::System.Data.DataTable, global::System.Collections.IEnumerable {
            
            private global::System.Data.DataColumn columnID;
            
            private global::System.Data.DataColumn columnShowText;
            
            private global::System.Data.DataColumn columnShowInfo;
            
            private global::System.Data.DataColumn columnShowLen;
            
            private global::System.Data.DataColumn columnTextHeight;
            
            private global::System.Data.DataColumn columnWireDuctWidth;
            
            private global::System.Data.DataColumn columnAxisSize;
            
            private global::System.Data.DataColumn columnCalDecimals;
            
            private global::System.Data.DataColumn columnSaveInterval;
            
            private global::System.Data.DataColumn columnShowSetHeight;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public USysVarsDataTable() {
                this.TableName = "USysVars";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal USysVarsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected USysVarsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IDColumn {
                get {
                    return this.columnID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ShowTextColumn {
                get {
                    return this.columnShowText;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ShowInfoColumn {
                get {
                    return this.columnShowInfo;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ShowLenColumn {
                get {
                    return this.columnShowLen;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn TextHeightColumn {
                get {
                    return this.columnTextHeight;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn WireDuctWidthColumn {
                get {
                    return this.columnWireDuctWidth;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AxisSizeColumn {
                get {
                    return this.columnAxisSize;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CalDecimalsColumn {
                get {
                    return this.columnCalDecimals;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn SaveIntervalColumn {
                get {
                    return this.columnSaveInterval;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ShowSetHeightColumn {
                get {
                    return this.columnShowSetHeight;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public USysVarsRow this[int index] {
                get {
                    return ((USysVarsRow)(this.Rows[index]));
                }
            }
            
            public event USysVarsRowChangeEventHandler USysVarsRowChanging;
            
            public event USysVarsRowChangeEventHandler USysVarsRowChanged;
            
            public event USysVarsRowChangeEventHandler USysVarsRowDeleting;
        }
    }
}

#pragma warning restore 1591
