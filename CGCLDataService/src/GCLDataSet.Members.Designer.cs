#pragma warning disable 1591

namespace CGCLDataService {
    
    
    public partial class GCLDataSet : global::System.Data.DataSet {
        
        private FloorDataTable tableFloor;
        
        private PicInfoDataTable tablePicInfo;
        
        private SysCodeDataTable tableSysCode;
        
        private UBaseDataDataTable tableUBaseData;
        
        private UCompAmountDataTable tableUCompAmount;
        
        private UCompPrivatePropertyDataTable tableUCompPrivateProperty;
        
        private UCompPropertyDataTable tableUCompProperty;
        
        private BillNormDataTable tableBillNorm;
        
        private RelateInfoDataTable tableRelateInfo;
        
        private RelateNormDataTable tableRelateNorm;
        
        private CompTemplateDataTable tableCompTemplate;
        
        private CompExpressionDataTable tableCompExpression;
        
        private UCompExpressionDataTable tableUCompExpression;
        
        private CompPropertyDataTable tableCompProperty;
        
        private CompExpressionVarDataTable tableCompExpressionVar;
        
        private CompPropertyDropListContentDataTable tableCompPropertyDropListContent;
        
        private UCompGroupPropertyDataTable tableUCompGroupProperty;
        
        private UCompGroupDataTable tableUCompGroup;
        
        private ProjectInfoDataTable tableProjectInfo;
        
        private USysVarsDataTable tableUSysVars;
        
        private global::System.Data.DataRelation relationCompTemplate_UBaseData;
        
        private global::System.Data.DataRelation relationUBaseData_UCompPrivateProperty;
        
        private global::System.Data.DataRelation relationUCompPrivateProperty_UCompAmount;
        
        private global::System.Data.DataRelation relationSysCode_UCompPrivateProperty;
        
        private global::System.Data.DataRelation relationPicInfo_UCompPrivateProperty;
        
        private global::System.Data.DataRelation relationPicInfo_UCompAmount;
        
        private global::System.Data.DataRelation relationFloor_PicInfo;
        
        private global::System.Data.DataRelation relationUCompGroup_UCompGroupProperty;
        
        private global::System.Data.DataRelation relationUBaseData_UCompGroupProperty;
        
        private global::System.Data.DataRelation relationUBaseData_UCompExpression;
        
        private global::System.Data.DataRelation relationUBaseData_UCompProperty;
        
        private global::System.Data.DataRelation relationCompTemplate_CompExpression;
        
        private global::System.Data.DataRelation relationCompExpression_UCompExpression;
        
        private global::System.Data.DataRelation relationCompTemplate_CompExpressionVar;
        
        private global::System.Data.DataRelation relationCompTemplate_CompProperty;
        
        private global::System.Data.DataRelation relationCompProperty_CompPropertyDropListContent;
        
        private global::System.Data.DataRelation relationCompProperty_UCompProperty;
        
        private global::System.Data.DataRelation relationUCompExpression_UCompAmount;
        
        private global::System.Data.DataRelation relationUBaseData_RelateNorm;
        
        private global::System.Data.DataRelation relationUCompPrivateProperty_RelateInfo;
        
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public GCLDataSet() {
            this.BeginInit();
            this.InitClass();
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected GCLDataSet(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                base(info, context, false) {
            if ((this.IsBinarySerialized(info, context) == true)) {
                this.InitVars(false);
                global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
                this.Tables.CollectionChanged += schemaChangedHandler1;
                this.Relations.CollectionChanged += schemaChangedHandler1;
                return;
            }
            string strSchema = ((string)(info.GetValue("XmlSchema", typeof(string))));
            if ((this.DetermineSchemaSerializationMode(info, context) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
                if ((ds.Tables["Floor"] != null)) {
                    base.Tables.Add(new FloorDataTable(ds.Tables["Floor"]));
                }
                if ((ds.Tables["PicInfo"] != null)) {
                    base.Tables.Add(new PicInfoDataTable(ds.Tables["PicInfo"]));
                }
                if ((ds.Tables["SysCode"] != null)) {
                    base.Tables.Add(new SysCodeDataTable(ds.Tables["SysCode"]));
                }
                if ((ds.Tables["UBaseData"] != null)) {
                    base.Tables.Add(new UBaseDataDataTable(ds.Tables["UBaseData"]));
                }
                if ((ds.Tables["UCompAmount"] != null)) {
                    base.Tables.Add(new UCompAmountDataTable(ds.Tables["UCompAmount"]));
                }
                if ((ds.Tables["UCompPrivateProperty"] != null)) {
                    base.Tables.Add(new UCompPrivatePropertyDataTable(ds.Tables["UCompPrivateProperty"]));
                }
                if ((ds.Tables["UCompProperty"] != null)) {
                    base.Tables.Add(new UCompPropertyDataTable(ds.Tables["UCompProperty"]));
                }
                if ((ds.Tables["BillNorm"] != null)) {
                    base.Tables.Add(new BillNormDataTable(ds.Tables["BillNorm"]));
                }
                if ((ds.Tables["RelateInfo"] != null)) {
                    base.Tables.Add(new RelateInfoDataTable(ds.Tables["RelateInfo"]));
                }
                if ((ds.Tables["RelateNorm"] != null)) {
                    base.Tables.Add(new RelateNormDataTable(ds.Tables["RelateNorm"]));
                }
                if ((ds.Tables["CompTemplate"] != null)) {
                    base.Tables.Add(new CompTemplateDataTable(ds.Tables["CompTemplate"]));
                }
                if ((ds.Tables["CompExpression"] != null)) {
                    base.Tables.Add(new CompExpressionDataTable(ds.Tables["CompExpression"]));
                }
                if ((ds.Tables["UCompExpression"] != null)) {
                    base.Tables.Add(new UCompExpressionDataTable(ds.Tables["UCompExpression"]));
                }
                if ((ds.Tables["CompProperty"] != null)) {
                    base.Tables.Add(new CompPropertyDataTable(ds.Tables["CompProperty"]));
                }
                if ((ds.Tables["CompExpressionVar"] != null)) {
                    base.Tables.Add(new CompExpressionVarDataTable(ds.Tables["CompExpressionVar"]));
                }
                if ((ds.Tables["CompPropertyDropListContent"] != null)) {
                    base.Tables.Add(new CompPropertyDropListContentDataTable(ds.Tables["CompPropertyDropListContent"]));
                }
                if ((ds.Tables["UCompGroupProperty"] != null)) {
                    base.Tables.Add(new UCompGroupPropertyDataTable(ds.Tables["UCompGroupProperty"]));
                }
                if ((ds.Tables["UCompGroup"] != null)) {
                    base.Tables.Add(new UCompGroupDataTable(ds.Tables["UCompGroup"]));
                }
                if ((ds.Tables["ProjectInfo"] != null)) {
                    base.Tables.Add(new ProjectInfoDataTable(ds.Tables["ProjectInfo"]));
                }
                if ((ds.Tables["USysVars"] != null)) {
                    base.Tables.Add(new USysVarsDataTable(ds.Tables["USysVars"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXmlSchema(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader(strSchema)));
            }
            this.GetSerializationData(info, context);
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            this.Relations.CollectionChanged += schemaChangedHandler;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public FloorDataTable Floor {
            get {
                return this.tableFloor;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public PicInfoDataTable PicInfo {
            get {
                return this.tablePicInfo;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public SysCodeDataTable SysCode {
            get {
                return this.tableSysCode;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UBaseDataDataTable UBaseData {
            get {
                return this.tableUBaseData;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UCompAmountDataTable UCompAmount {
            get {
                return this.tableUCompAmount;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UCompPrivatePropertyDataTable UCompPrivateProperty {
            get {
                return this.tableUCompPrivateProperty;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UCompPropertyDataTable UCompProperty {
            get {
                return this.tableUCompProperty;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public BillNormDataTable BillNorm {
            get {
                return this.tableBillNorm;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RelateInfoDataTable RelateInfo {
            get {
                return this.tableRelateInfo;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public RelateNormDataTable RelateNorm {
            get {
                return this.tableRelateNorm;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CompTemplateDataTable CompTemplate {
            get {
                return this.tableCompTemplate;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CompExpressionDataTable CompExpression {
            get {
                return this.tableCompExpression;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UCompExpressionDataTable UCompExpression {
            get {
                return this.tableUCompExpression;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CompPropertyDataTable CompProperty {
            get {
                return this.tableCompProperty;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CompExpressionVarDataTable CompExpressionVar {
            get {
                return this.tableCompExpressionVar;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public CompPropertyDropListContentDataTable CompPropertyDropListContent {
            get {
                return this.tableCompPropertyDropListContent;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UCompGroupPropertyDataTable UCompGroupProperty {
            get {
                return this.tableUCompGroupProperty;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public UCompGroupDataTable UCompGroup {
            get {
                return this.tableUCompGroup;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public ProjectInfoDataTable ProjectInfo {
            get {
                return this.tableProjectInfo;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        [global::System.ComponentModel.DesignerSerializationVisibility(global::System.ComponentModel.DesignerSerializationVisibility.Content)]
        public USysVarsDataTable USysVars {
            get {
                return this.tableUSysVars;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(true)]
        [global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Visible)]
        public override global::System.Data.SchemaSerializationMode SchemaSerializationMode {
            get {
                return this._schemaSerializationMode;
            }
            set {
                this._schemaSerializationMode = value;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void InitializeDerivedDataSet() {
            this.BeginInit();
            this.InitClass();
            this.EndInit();
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override global::System.Data.DataSet Clone() {
            GCLDataSet cln = ((GCLDataSet)(base.Clone()));
            cln.InitVars();
            cln.SchemaSerializationMode = this.SchemaSerializationMode;
            return cln;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeTables() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override bool ShouldSerializeRelations() {
            return false;
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void ReadXmlSerializable(global::System.Xml.XmlReader reader) {
            if ((this.DetermineSchemaSerializationMode(reader) == global::System.Data.SchemaSerializationMode.IncludeSchema)) {
                this.Reset();
                global::System.Data.DataSet ds = new global::System.Data.DataSet();
                ds.ReadXml(reader);
                if ((ds.Tables["Floor"] != null)) {
                    base.Tables.Add(new FloorDataTable(ds.Tables["Floor"]));
                }
                if ((ds.Tables["PicInfo"] != null)) {
                    base.Tables.Add(new PicInfoDataTable(ds.Tables["PicInfo"]));
                }
                if ((ds.Tables["SysCode"] != null)) {
                    base.Tables.Add(new SysCodeDataTable(ds.Tables["SysCode"]));
                }
                if ((ds.Tables["UBaseData"] != null)) {
                    base.Tables.Add(new UBaseDataDataTable(ds.Tables["UBaseData"]));
                }
                if ((ds.Tables["UCompAmount"] != null)) {
                    base.Tables.Add(new UCompAmountDataTable(ds.Tables["UCompAmount"]));
                }
                if ((ds.Tables["UCompPrivateProperty"] != null)) {
                    base.Tables.Add(new UCompPrivatePropertyDataTable(ds.Tables["UCompPrivateProperty"]));
                }
                if ((ds.Tables["UCompProperty"] != null)) {
                    base.Tables.Add(new UCompPropertyDataTable(ds.Tables["UCompProperty"]));
                }
                if ((ds.Tables["BillNorm"] != null)) {
                    base.Tables.Add(new BillNormDataTable(ds.Tables["BillNorm"]));
                }
                if ((ds.Tables["RelateInfo"] != null)) {
                    base.Tables.Add(new RelateInfoDataTable(ds.Tables["RelateInfo"]));
                }
                if ((ds.Tables["RelateNorm"] != null)) {
                    base.Tables.Add(new RelateNormDataTable(ds.Tables["RelateNorm"]));
                }
                if ((ds.Tables["CompTemplate"] != null)) {
                    base.Tables.Add(new CompTemplateDataTable(ds.Tables["CompTemplate"]));
                }
                if ((ds.Tables["CompExpression"] != null)) {
                    base.Tables.Add(new CompExpressionDataTable(ds.Tables["CompExpression"]));
                }
                if ((ds.Tables["UCompExpression"] != null)) {
                    base.Tables.Add(new UCompExpressionDataTable(ds.Tables["UCompExpression"]));
                }
                if ((ds.Tables["CompProperty"] != null)) {
                    base.Tables.Add(new CompPropertyDataTable(ds.Tables["CompProperty"]));
                }
                if ((ds.Tables["CompExpressionVar"] != null)) {
                    base.Tables.Add(new CompExpressionVarDataTable(ds.Tables["CompExpressionVar"]));
                }
                if ((ds.Tables["CompPropertyDropListContent"] != null)) {
                    base.Tables.Add(new CompPropertyDropListContentDataTable(ds.Tables["CompPropertyDropListContent"]));
                }
                if ((ds.Tables["UCompGroupProperty"] != null)) {
                    base.Tables.Add(new UCompGroupPropertyDataTable(ds.Tables["UCompGroupProperty"]));
                }
                if ((ds.Tables["UCompGroup"] != null)) {
                    base.Tables.Add(new UCompGroupDataTable(ds.Tables["UCompGroup"]));
                }
                if ((ds.Tables["ProjectInfo"] != null)) {
                    base.Tables.Add(new ProjectInfoDataTable(ds.Tables["ProjectInfo"]));
                }
                if ((ds.Tables["USysVars"] != null)) {
                    base.Tables.Add(new USysVarsDataTable(ds.Tables["USysVars"]));
                }
                this.DataSetName = ds.DataSetName;
                this.Prefix = ds.Prefix;
                this.Namespace = ds.Namespace;
                this.Locale = ds.Locale;
                this.CaseSensitive = ds.CaseSensitive;
                this.EnforceConstraints = ds.EnforceConstraints;
                this.Merge(ds, false, global::System.Data.MissingSchemaAction.Add);
                this.InitVars();
            }
            else {
                this.ReadXml(reader);
                this.InitVars();
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override global::System.Xml.Schema.XmlSchema GetSchemaSerializable() {
            global::System.IO.MemoryStream stream = new global::System.IO.MemoryStream();
            this.WriteXmlSchema(new global::System.Xml.XmlTextWriter(stream, null));
            stream.Position = 0;
            return global::System.Xml.Schema.XmlSchema.Read(new global::System.Xml.XmlTextReader(stream), null);
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        internal void InitVars() {
            this.InitVars(true);
        }
    }
}

#pragma warning restore 1591
