using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Windows.Forms;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;

namespace CGCLDataService.GCLDataSetTableAdapters {
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    [DataObject(true)]
    [Designer("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    [HelpKeyword("vs.data.TableAdapter")]
    [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public class UCompAmountTableAdapter : Component {
        
        private OleDbDataAdapter _adapter;
        
        private OleDbConnection _connection;
        
        private OleDbCommand[] _commandCollection;

        private bool _clearBeforeFill;
        
        [DebuggerNonUserCode()]
        public UCompAmountTableAdapter() {
            this.ClearBeforeFill = true;
        }
        
        [DebuggerNonUserCode()]
        private OleDbDataAdapter Adapter {
            get {
                if ((this._adapter == null)) {
                    this.InitAdapter();
                }
                return this._adapter;
            }
        }
        
        [DebuggerNonUserCode()]
        internal OleDbConnection Connection {
            get {
                if ((this._connection == null)) {
                    this.InitConnection();
                }
                return this._connection;
            }
            set {
                this._connection = value;
                if ((this.Adapter.InsertCommand != null)) {
                    this.Adapter.InsertCommand.Connection = value;
                }
                if ((this.Adapter.DeleteCommand != null)) {
                    this.Adapter.DeleteCommand.Connection = value;
                }
                if ((this.Adapter.UpdateCommand != null)) {
                    this.Adapter.UpdateCommand.Connection = value;
                }
                for (int i = 0; (i < this.CommandCollection.Length); i = (i + 1)) {
                    if ((this.CommandCollection[i] != null)) {
                        ((OleDbCommand)(this.CommandCollection[i])).Connection = value;
                    }
                }
            }
        }
        
        [DebuggerNonUserCode()]
        protected OleDbCommand[] CommandCollection {
            get {
                if ((this._commandCollection == null)) {
                    this.InitCommandCollection();
                }
                return this._commandCollection;
            }
        }
        
        [DebuggerNonUserCode()]
        public bool ClearBeforeFill {
            get {
                return this._clearBeforeFill;
            }
            set {
                this._clearBeforeFill = value;
            }
        }
        
        [DebuggerNonUserCode()]
        private void InitAdapter() {
            this._adapter = new OleDbDataAdapter();
            DataTableMapping tableMapping = new DataTableMapping();
            tableMapping.SourceTable = "Table";
            tableMapping.DataSetTable = "UCompAmount";
            tableMapping.ColumnMappings.Add("ID", "ID");
            tableMapping.ColumnMappings.Add("PPID", "PPID");
            tableMapping.ColumnMappings.Add("PicID", "PicID");
            tableMapping.ColumnMappings.Add("Property", "Property");
            tableMapping.ColumnMappings.Add("Name", "Name");
            tableMapping.ColumnMappings.Add("Unit", "Unit");
            tableMapping.ColumnMappings.Add("Numb", "Numb");
            tableMapping.ColumnMappings.Add("Formula", "Formula");
            tableMapping.ColumnMappings.Add("Result", "Result");
            tableMapping.ColumnMappings.Add("ResultExp", "ResultExp");
            tableMapping.ColumnMappings.Add("ExpressID", "ExpressID");
            tableMapping.ColumnMappings.Add("ModalID", "ModalID");
            tableMapping.ColumnMappings.Add("Remark", "Remark");
            tableMapping.ColumnMappings.Add("MatThickness", "MatThickness");
            this._adapter.TableMappings.Add(tableMapping);
            this._adapter.DeleteCommand = new OleDbCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = @"DELETE FROM `UCompAmount` WHERE ((`ID` = ?) AND ((? = 1 AND `PPID` IS NULL) OR (`PPID` = ?)) AND ((? = 1 AND `PicID` IS NULL) OR (`PicID` = ?)) AND ((? = 1 AND `Property` IS NULL) OR (`Property` = ?)) AND ((? = 1 AND `Name` IS NULL) OR (`Name` = ?)) AND ((? = 1 AND `Unit` IS NULL) OR (`Unit` = ?)) AND ((? = 1 AND `Numb` IS NULL) OR (`Numb` = ?)) AND ((? = 1 AND `Result` IS NULL) OR (`Result` = ?)) AND ((? = 1 AND `ExpressID` IS NULL) OR (`ExpressID` = ?)) AND ((? = 1 AND `ModalID` IS NULL) OR (`ModalID` = ?)) AND ((? = 1 AND `MatThickness` IS NULL) OR (`MatThickness` = ?)))";
            this._adapter.DeleteCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_ID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_PPID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PPID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_PPID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PPID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_PicID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PicID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_PicID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PicID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_Property", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Property", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_Property", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Property", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_Name", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_Name", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_Unit", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Unit", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_Unit", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Unit", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_Numb", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Numb", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_Numb", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Numb", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_Result", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Result", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_Result", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Result", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_ExpressID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ExpressID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_ExpressID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ExpressID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_ModalID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ModalID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_ModalID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ModalID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("IsNull_MatThickness", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "MatThickness", System.Data.DataRowVersion.Original, true, null));
            this._adapter.DeleteCommand.Parameters.Add(new OleDbParameter("Original_MatThickness", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "MatThickness", System.Data.DataRowVersion.Original, false, null));
            this._adapter.InsertCommand = new OleDbCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO `UCompAmount` (`ID`, `PPID`, `PicID`, `Property`, `Name`, `Unit`, `Numb" +
                "`, `Formula`, `Result`, `ResultExp`, `ExpressID`, `ModalID`, `Remark`, `MatThick" +
                "ness`) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            this._adapter.InsertCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("ID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("PPID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PPID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("PicID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PicID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("Property", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Property", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("Name", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("Unit", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Unit", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("Numb", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Numb", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("Formula", OleDbType.LongVarWChar, 0, ParameterDirection.Input, 0, 0, "Formula", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("Result", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Result", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("ResultExp", OleDbType.LongVarWChar, 0, ParameterDirection.Input, 0, 0, "ResultExp", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("ExpressID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ExpressID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("ModalID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ModalID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("Remark", OleDbType.LongVarWChar, 0, ParameterDirection.Input, 0, 0, "Remark", System.Data.DataRowVersion.Current, false, null));
            this._adapter.InsertCommand.Parameters.Add(new OleDbParameter("MatThickness", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "MatThickness", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand = new OleDbCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = @"UPDATE `UCompAmount` SET `ID` = ?, `PPID` = ?, `PicID` = ?, `Property` = ?, `Name` = ?, `Unit` = ?, `Numb` = ?, `Formula` = ?, `Result` = ?, `ResultExp` = ?, `ExpressID` = ?, `ModalID` = ?, `Remark` = ?, `MatThickness` = ? WHERE ((`ID` = ?) AND ((? = 1 AND `PPID` IS NULL) OR (`PPID` = ?)) AND ((? = 1 AND `PicID` IS NULL) OR (`PicID` = ?)) AND ((? = 1 AND `Property` IS NULL) OR (`Property` = ?)) AND ((? = 1 AND `Name` IS NULL) OR (`Name` = ?)) AND ((? = 1 AND `Unit` IS NULL) OR (`Unit` = ?)) AND ((? = 1 AND `Numb` IS NULL) OR (`Numb` = ?)) AND ((? = 1 AND `Result` IS NULL) OR (`Result` = ?)) AND ((? = 1 AND `ExpressID` IS NULL) OR (`ExpressID` = ?)) AND ((? = 1 AND `ModalID` IS NULL) OR (`ModalID` = ?)) AND ((? = 1 AND `MatThickness` IS NULL) OR (`MatThickness` = ?)))";
            this._adapter.UpdateCommand.CommandType = System.Data.CommandType.Text;
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("ID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("PPID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PPID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("PicID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PicID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Property", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Property", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Name", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Unit", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Unit", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Numb", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Numb", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Formula", OleDbType.LongVarWChar, 0, ParameterDirection.Input, 0, 0, "Formula", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Result", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Result", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("ResultExp", OleDbType.LongVarWChar, 0, ParameterDirection.Input, 0, 0, "ResultExp", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("ExpressID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ExpressID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("ModalID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ModalID", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Remark", OleDbType.LongVarWChar, 0, ParameterDirection.Input, 0, 0, "Remark", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("MatThickness", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "MatThickness", System.Data.DataRowVersion.Current, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_ID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_PPID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PPID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_PPID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PPID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_PicID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PicID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_PicID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "PicID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_Property", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Property", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_Property", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Property", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_Name", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_Name", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_Unit", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Unit", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_Unit", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "Unit", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_Numb", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Numb", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_Numb", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Numb", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_Result", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "Result", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_Result", OleDbType.Double, 0, ParameterDirection.Input, 0, 0, "Result", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_ExpressID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ExpressID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_ExpressID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ExpressID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_ModalID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ModalID", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_ModalID", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "ModalID", System.Data.DataRowVersion.Original, false, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("IsNull_MatThickness", OleDbType.Integer, 0, ParameterDirection.Input, 0, 0, "MatThickness", System.Data.DataRowVersion.Original, true, null));
            this._adapter.UpdateCommand.Parameters.Add(new OleDbParameter("Original_MatThickness", OleDbType.VarWChar, 0, ParameterDirection.Input, 0, 0, "MatThickness", System.Data.DataRowVersion.Original, false, null));
        }
        
        [DebuggerNonUserCode()]
        private void InitConnection() {
            this._connection = new OleDbConnection();
            this._connection.ConnectionString = global::CGCLDataService.Properties.Settings.Default.XDAZConnectionString;
        }
        
        [DebuggerNonUserCode()]
        private void InitCommandCollection() {
            this._commandCollection = new OleDbCommand[1];
            this._commandCollection[0] = new OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT ID, PPID, PicID, Property, Name, Unit, Numb, Formula, Result, ResultExp, Ex" +
                "pressID, ModalID, Remark, MatThickness FROM UCompAmount";
            this._commandCollection[0].CommandType = System.Data.CommandType.Text;
        }
        
        [DataObjectMethod(DataObjectMethodType.Fill, true)]
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual int Fill(GCLDataSet.UCompAmountDataTable dataTable) {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if ((this.ClearBeforeFill == true)) {
                dataTable.Clear();
            }
            int returnValue = this.Adapter.Fill(dataTable);
            return returnValue;
        }
        
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual GCLDataSet.UCompAmountDataTable GetData() {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            GCLDataSet.UCompAmountDataTable dataTable = new GCLDataSet.UCompAmountDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }
        
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual int Update(GCLDataSet.UCompAmountDataTable dataTable) {
            return this.Adapter.Update(dataTable);
        }
        
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual int Update(GCLDataSet dataSet) {
            return this.Adapter.Update(dataSet, "UCompAmount");
        }
        
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual int Update(DataRow dataRow) {
            return this.Adapter.Update(new DataRow[] {
                        dataRow});
        }
        
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual int Update(DataRow[] dataRows) {
            return this.Adapter.Update(dataRows);
        }
        
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual int Delete(int? Original_ID, int? Original_PPID, int? Original_PicID, string Original_Property, string Original_Name, string Original_Unit, double? Original_Numb, double? Original_Result, int? Original_ExpressID, int? Original_ModalID, string Original_MatThickness) {
            if ((Original_ID.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[0].Value = ((int)(Original_ID.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[0].Value = ((object)(System.DBNull.Value));
            }
            if ((Original_PPID.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[1].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[2].Value = ((int)(Original_PPID.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[1].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[2].Value = global::System.DBNull.Value;
            }
            if ((Original_PicID.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[3].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[4].Value = ((int)(Original_PicID.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[3].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[4].Value = global::System.DBNull.Value;
            }
            if ((Original_Property == null)) {
                this.Adapter.DeleteCommand.Parameters[5].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[6].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[5].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[6].Value = ((string)(Original_Property));
            }
            if ((Original_Name == null)) {
                this.Adapter.DeleteCommand.Parameters[7].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[8].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[7].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[8].Value = ((string)(Original_Name));
            }
            if ((Original_Unit == null)) {
                this.Adapter.DeleteCommand.Parameters[9].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[10].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[9].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[10].Value = ((string)(Original_Unit));
            }
            if ((Original_Numb.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[11].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[12].Value = ((double)(Original_Numb.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[11].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[12].Value = global::System.DBNull.Value;
            }
            if ((Original_Result.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[13].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[14].Value = ((double)(Original_Result.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[13].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[14].Value = global::System.DBNull.Value;
            }
            if ((Original_ExpressID.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[15].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[16].Value = ((int)(Original_ExpressID.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[15].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((Original_ModalID.HasValue == true)) {
                this.Adapter.DeleteCommand.Parameters[17].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[18].Value = ((int)(Original_ModalID.Value));
            }
            else {
                this.Adapter.DeleteCommand.Parameters[17].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((Original_MatThickness == null)) {
                this.Adapter.DeleteCommand.Parameters[19].Value = ((object)(1));
                this.Adapter.DeleteCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.DeleteCommand.Parameters[19].Value = ((object)(0));
                this.Adapter.DeleteCommand.Parameters[20].Value = ((string)(Original_MatThickness));
            }
            ConnectionState previousConnectionState = this.Adapter.DeleteCommand.Connection.State;
            if (((this.Adapter.DeleteCommand.Connection.State & ConnectionState.Open) 
                        != ConnectionState.Open)) {
                this.Adapter.DeleteCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.DeleteCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == ConnectionState.Closed)) {
                    this.Adapter.DeleteCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        public virtual int Insert(int? ID, int? PPID, int? PicID, string Property, string Name, string Unit, double? Numb, string Formula, double? Result, string ResultExp, int? ExpressID, int? ModalID, string Remark, string MatThickness) {
            if ((ID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[0].Value = ((int)(ID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[0].Value = ((object)(System.DBNull.Value));
            }
            if ((PPID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[1].Value = ((int)(PPID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[1].Value = ((object)(System.DBNull.Value));
            }
            if ((PicID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[2].Value = ((int)(PicID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[2].Value = ((object)(System.DBNull.Value));
            }
            if ((Property == null)) {
                this.Adapter.InsertCommand.Parameters[3].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[3].Value = ((string)(Property));
            }
            if ((Name == null)) {
                this.Adapter.InsertCommand.Parameters[4].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[4].Value = ((string)(Name));
            }
            if ((Unit == null)) {
                this.Adapter.InsertCommand.Parameters[5].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[5].Value = ((string)(Unit));
            }
            if ((Numb.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[6].Value = ((double)(Numb.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[6].Value = ((object)(System.DBNull.Value));
            }
            if ((Formula == null)) {
                this.Adapter.InsertCommand.Parameters[7].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[7].Value = ((string)(Formula));
            }
            if ((Result.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[8].Value = ((double)(Result.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[8].Value = ((object)(System.DBNull.Value));
            }
            if ((ResultExp == null)) {
                this.Adapter.InsertCommand.Parameters[9].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[9].Value = ((string)(ResultExp));
            }
            if ((ExpressID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[10].Value = ((int)(ExpressID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[10].Value = ((object)(System.DBNull.Value));
            }
            if ((ModalID.HasValue == true)) {
                this.Adapter.InsertCommand.Parameters[11].Value = ((int)(ModalID.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[11].Value = ((object)(System.DBNull.Value));
            }
            if ((Remark == null)) {
                this.Adapter.InsertCommand.Parameters[12].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[12].Value = ((string)(Remark));
            }
            if ((MatThickness == null)) {
                this.Adapter.InsertCommand.Parameters[13].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.InsertCommand.Parameters[13].Value = ((string)(MatThickness));
            }
            ConnectionState previousConnectionState = this.Adapter.InsertCommand.Connection.State;
            if (((this.Adapter.InsertCommand.Connection.State & ConnectionState.Open) 
                        != ConnectionState.Open)) {
                this.Adapter.InsertCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.InsertCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == ConnectionState.Closed)) {
                    this.Adapter.InsertCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public virtual int Update(int? ID, int? PPID, int? PicID, string Property, string Name, string Unit, double? Numb, string Formula, double? Result, string ResultExp, int? ExpressID, int? ModalID, string Remark, string MatThickness, int? Original_ID, int? Original_PPID, int? Original_PicID, string Original_Property, string Original_Name, string Original_Unit, double? Original_Numb, double? Original_Result, int? Original_ExpressID, int? Original_ModalID, string Original_MatThickness) {
            if ((ID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[0].Value = ((int)(ID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[0].Value = ((object)(System.DBNull.Value));
            }
            if ((PPID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((int)(PPID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[1].Value = ((object)(System.DBNull.Value));
            }
            if ((PicID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((int)(PicID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[2].Value = ((object)(System.DBNull.Value));
            }
            if ((Property == null)) {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[3].Value = ((string)(Property));
            }
            if ((Name == null)) {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[4].Value = ((string)(Name));
            }
            if ((Unit == null)) {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[5].Value = ((string)(Unit));
            }
            if ((Numb.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((double)(Numb.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[6].Value = ((object)(System.DBNull.Value));
            }
            if ((Formula == null)) {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[7].Value = ((string)(Formula));
            }
            if ((Result.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((double)(Result.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[8].Value = ((object)(System.DBNull.Value));
            }
            if ((ResultExp == null)) {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[9].Value = ((string)(ResultExp));
            }
            if ((ExpressID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((int)(ExpressID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[10].Value = ((object)(System.DBNull.Value));
            }
            if ((ModalID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((int)(ModalID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[11].Value = ((object)(System.DBNull.Value));
            }
            if ((Remark == null)) {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[12].Value = ((string)(Remark));
            }
            if ((MatThickness == null)) {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((object)(System.DBNull.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[13].Value = ((string)(MatThickness));
            }
            if ((Original_ID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((int)(Original_ID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[14].Value = ((object)(System.DBNull.Value));
            }
            if ((Original_PPID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[16].Value = ((int)(Original_PPID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[15].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[16].Value = global::System.DBNull.Value;
            }
            if ((Original_PicID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[18].Value = ((int)(Original_PicID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[17].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[18].Value = global::System.DBNull.Value;
            }
            if ((Original_Property == null)) {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[20].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[19].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[20].Value = ((string)(Original_Property));
            }
            if ((Original_Name == null)) {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[22].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[21].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[22].Value = ((string)(Original_Name));
            }
            if ((Original_Unit == null)) {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[24].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[23].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[24].Value = ((string)(Original_Unit));
            }
            if ((Original_Numb.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[26].Value = ((double)(Original_Numb.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[25].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[26].Value = global::System.DBNull.Value;
            }
            if ((Original_Result.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[28].Value = ((double)(Original_Result.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[27].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[28].Value = global::System.DBNull.Value;
            }
            if ((Original_ExpressID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[30].Value = ((int)(Original_ExpressID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[29].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[30].Value = global::System.DBNull.Value;
            }
            if ((Original_ModalID.HasValue == true)) {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[32].Value = ((int)(Original_ModalID.Value));
            }
            else {
                this.Adapter.UpdateCommand.Parameters[31].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[32].Value = global::System.DBNull.Value;
            }
            if ((Original_MatThickness == null)) {
                this.Adapter.UpdateCommand.Parameters[33].Value = ((object)(1));
                this.Adapter.UpdateCommand.Parameters[34].Value = global::System.DBNull.Value;
            }
            else {
                this.Adapter.UpdateCommand.Parameters[33].Value = ((object)(0));
                this.Adapter.UpdateCommand.Parameters[34].Value = ((string)(Original_MatThickness));
            }
            ConnectionState previousConnectionState = this.Adapter.UpdateCommand.Connection.State;
            if (((this.Adapter.UpdateCommand.Connection.State & ConnectionState.Open) 
                        != ConnectionState.Open)) {
                this.Adapter.UpdateCommand.Connection.Open();
            }
            int returnValue;
            try {
                returnValue = this.Adapter.UpdateCommand.ExecuteNonQuery();
            }
            finally {
                if ((previousConnectionState == ConnectionState.Closed)) {
                    this.Adapter.UpdateCommand.Connection.Close();
                }
            }
            return returnValue;
        }
        
        [DebuggerNonUserCode()]
        [HelpKeyword("vs.data.TableAdapter")]
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public virtual int Update(int? PPID, int? PicID, string Property, string Name, string Unit, double? Numb, string Formula, double? Result, string ResultExp, int? ExpressID, int? ModalID, string Remark, string MatThickness, int? Original_ID, int? Original_PPID, int? Original_PicID, string Original_Property, string Original_Name, string Original_Unit, double? Original_Numb, double? Original_Result, int? Original_ExpressID, int? Original_ModalID, string Original_MatThickness) {
            return this.Update(Original_ID, PPID, PicID, Property, Name, Unit, Numb, Formula, Result, ResultExp, ExpressID, ModalID, Remark, MatThickness, Original_ID, Original_PPID, Original_PicID, Original_Property, Original_Name, Original_Unit, Original_Numb, Original_Result, Original_ExpressID, Original_ModalID, Original_MatThickness);
        }
    }
}
