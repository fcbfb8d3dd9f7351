using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Diagnostics;

namespace CGCLDataService.GCLDataSetTableAdapters
{
    /// <summary>
    /// 关联定额表（RelateNorm）的TableAdapter
    /// </summary>
    [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
    [System.CodeDom.Compiler.GeneratedCode("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    [DesignerCategory("code")]
    [ToolboxItem(true)]
    [DataObject(true)]
    [Designer("Microsoft.VSDesigner.DataSource.Design.TableAdapterDesigner, Microsoft.VSDesigner, Version=8.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
    public partial class RelateNormTableAdapter : Component
    {
        private OleDbDataAdapter _adapter;
        private OleDbConnection _connection;
        private OleDbCommand[] _commandCollection;
        private bool _clearBeforeFill;

        [DebuggerNonUserCode]
        public RelateNormTableAdapter()
        {
            this.ClearBeforeFill = true;
        }

        [DebuggerNonUserCode]
        private OleDbDataAdapter Adapter
        {
            get
            {
                if (this._adapter == null)
                    this.InitAdapter();
                return this._adapter;
            }
        }

        [DebuggerNonUserCode]
        internal OleDbConnection Connection
        {
            get
            {
                if (this._connection == null)
                    this.InitConnection();
                return this._connection;
            }
            set
            {
                this._connection = value;
                if (this.Adapter.InsertCommand != null)
                    this.Adapter.InsertCommand.Connection = value;
                if (this.Adapter.DeleteCommand != null)
                    this.Adapter.DeleteCommand.Connection = value;
                if (this.Adapter.UpdateCommand != null)
                    this.Adapter.UpdateCommand.Connection = value;
                for (int i = 0; i < this.CommandCollection.Length; i++)
                {
                    if (this.CommandCollection[i] != null)
                        this.CommandCollection[i].Connection = value;
                }
            }
        }

        [DebuggerNonUserCode]
        protected OleDbCommand[] CommandCollection
        {
            get
            {
                if (this._commandCollection == null)
                    this.InitCommandCollection();
                return this._commandCollection;
            }
        }

        [DebuggerNonUserCode]
        public bool ClearBeforeFill
        {
            get { return this._clearBeforeFill; }
            set { this._clearBeforeFill = value; }
        }

        /// <summary>
        /// 初始化DataAdapter及其增删改命令
        /// </summary>
        [DebuggerNonUserCode]
        private void InitAdapter()
        {
            this._adapter = new OleDbDataAdapter();

            DataTableMapping mapping = new DataTableMapping();
            mapping.SourceTable = "Table";
            mapping.DataSetTable = "RelateNorm";
            mapping.ColumnMappings.Add("ID", "ID");
            mapping.ColumnMappings.Add("ExpressID", "ExpressID");
            mapping.ColumnMappings.Add("ItemID", "ItemID");
            mapping.ColumnMappings.Add("ModalNo", "ModalNo");
            mapping.ColumnMappings.Add("PID", "PID");
            mapping.ColumnMappings.Add("ZYCode", "ZYCode");
            mapping.ColumnMappings.Add("Type", "Type");
            mapping.ColumnMappings.Add("Desc", "Desc");
            mapping.ColumnMappings.Add("Unit", "Unit");
            mapping.ColumnMappings.Add("Formula", "Formula");
            mapping.ColumnMappings.Add("CompID", "CompID");
            this._adapter.TableMappings.Add(mapping);

            this._adapter.DeleteCommand = new OleDbCommand();
            this._adapter.DeleteCommand.Connection = this.Connection;
            this._adapter.DeleteCommand.CommandText = "DELETE FROM `RelateNorm` WHERE ((`ID` = ?) AND ((? = 1 AND `ExpressID` IS NULL) OR (`ExpressID` = ?)) AND ((? = 1 AND `ItemID` IS NULL) OR (`ItemID` = ?)) AND ((? = 1 AND `ModalNo` IS NULL) OR (`ModalNo` = ?)) AND ((? = 1 AND `PID` IS NULL) OR (`PID` = ?)) AND ((? = 1 AND `ZYCode` IS NULL) OR (`ZYCode` = ?)) AND ((? = 1 AND `Type` IS NULL) OR (`Type` = ?)) AND ((? = 1 AND `Desc` IS NULL) OR (`Desc` = ?)) AND ((? = 1 AND `Unit` IS NULL) OR (`Unit` = ?)) AND ((? = 1 AND `CompID` IS NULL) OR (`CompID` = ?)))";
            this._adapter.DeleteCommand.CommandType = CommandType.Text;
            AddOriginalParameters(this._adapter.DeleteCommand.Parameters);

            this._adapter.InsertCommand = new OleDbCommand();
            this._adapter.InsertCommand.Connection = this.Connection;
            this._adapter.InsertCommand.CommandText = "INSERT INTO `RelateNorm` (`ID`, `ExpressID`, `ItemID`, `ModalNo`, `PID`, `ZYCode`, `Type`, `Desc`, `Unit`, `Formula`, `CompID`) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)";
            this._adapter.InsertCommand.CommandType = CommandType.Text;
            AddCurrentParameters(this._adapter.InsertCommand.Parameters);

            this._adapter.UpdateCommand = new OleDbCommand();
            this._adapter.UpdateCommand.Connection = this.Connection;
            this._adapter.UpdateCommand.CommandText = "UPDATE `RelateNorm` SET `ID` = ?, `ExpressID` = ?, `ItemID` = ?, `ModalNo` = ?, `PID` = ?, `ZYCode` = ?, `Type` = ?, `Desc` = ?, `Unit` = ?, `Formula` = ?, `CompID` = ? WHERE ((`ID` = ?) AND ((? = 1 AND `ExpressID` IS NULL) OR (`ExpressID` = ?)) AND ((? = 1 AND `ItemID` IS NULL) OR (`ItemID` = ?)) AND ((? = 1 AND `ModalNo` IS NULL) OR (`ModalNo` = ?)) AND ((? = 1 AND `PID` IS NULL) OR (`PID` = ?)) AND ((? = 1 AND `ZYCode` IS NULL) OR (`ZYCode` = ?)) AND ((? = 1 AND `Type` IS NULL) OR (`Type` = ?)) AND ((? = 1 AND `Desc` IS NULL) OR (`Desc` = ?)) AND ((? = 1 AND `Unit` IS NULL) OR (`Unit` = ?)) AND ((? = 1 AND `CompID` IS NULL) OR (`CompID` = ?)))";
            this._adapter.UpdateCommand.CommandType = CommandType.Text;
            AddCurrentParameters(this._adapter.UpdateCommand.Parameters);
            AddOriginalParameters(this._adapter.UpdateCommand.Parameters);
        }

        /// <summary>
        /// 添加当前值参数（插入和更新用）
        /// </summary>
        private static void AddCurrentParameters(OleDbParameterCollection parameters)
        {
            parameters.Add(NewParameter("ID", OleDbType.Integer, "ID", DataRowVersion.Current, false));
            parameters.Add(NewParameter("ExpressID", OleDbType.Integer, "ExpressID", DataRowVersion.Current, false));
            parameters.Add(NewParameter("ItemID", OleDbType.Integer, "ItemID", DataRowVersion.Current, false));
            parameters.Add(NewParameter("ModalNo", OleDbType.VarWChar, "ModalNo", DataRowVersion.Current, false));
            parameters.Add(NewParameter("PID", OleDbType.Integer, "PID", DataRowVersion.Current, false));
            parameters.Add(NewParameter("ZYCode", OleDbType.VarWChar, "ZYCode", DataRowVersion.Current, false));
            parameters.Add(NewParameter("Type", OleDbType.Integer, "Type", DataRowVersion.Current, false));
            parameters.Add(NewParameter("Desc", OleDbType.VarWChar, "Desc", DataRowVersion.Current, false));
            parameters.Add(NewParameter("Unit", OleDbType.VarWChar, "Unit", DataRowVersion.Current, false));
            parameters.Add(NewParameter("Formula", OleDbType.LongVarWChar, "Formula", DataRowVersion.Current, false));
            parameters.Add(NewParameter("CompID", OleDbType.Integer, "CompID", DataRowVersion.Current, false));
        }

        /// <summary>
        /// 添加原始值参数（删除和更新的条件用）
        /// </summary>
        private static void AddOriginalParameters(OleDbParameterCollection parameters)
        {
            parameters.Add(NewParameter("Original_ID", OleDbType.Integer, "ID", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_ExpressID", OleDbType.Integer, "ExpressID", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_ExpressID", OleDbType.Integer, "ExpressID", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_ItemID", OleDbType.Integer, "ItemID", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_ItemID", OleDbType.Integer, "ItemID", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_ModalNo", OleDbType.Integer, "ModalNo", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_ModalNo", OleDbType.VarWChar, "ModalNo", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_PID", OleDbType.Integer, "PID", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_PID", OleDbType.Integer, "PID", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_ZYCode", OleDbType.Integer, "ZYCode", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_ZYCode", OleDbType.VarWChar, "ZYCode", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_Type", OleDbType.Integer, "Type", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_Type", OleDbType.Integer, "Type", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_Desc", OleDbType.Integer, "Desc", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_Desc", OleDbType.VarWChar, "Desc", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_Unit", OleDbType.Integer, "Unit", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_Unit", OleDbType.VarWChar, "Unit", DataRowVersion.Original, false));
            parameters.Add(NewParameter("IsNull_CompID", OleDbType.Integer, "CompID", DataRowVersion.Original, true));
            parameters.Add(NewParameter("Original_CompID", OleDbType.Integer, "CompID", DataRowVersion.Original, false));
        }

        private static OleDbParameter NewParameter(string name, OleDbType type, string sourceColumn, DataRowVersion version, bool nullMapping)
        {
            return new OleDbParameter(name, type, 0, ParameterDirection.Input, (byte)0, (byte)0, sourceColumn, version, nullMapping, null);
        }

        [DebuggerNonUserCode]
        private void InitConnection()
        {
            this._connection = new OleDbConnection();
            this._connection.ConnectionString = CGCLDataService.Properties.Settings.Default.XDAZConnectionString;
        }

        [DebuggerNonUserCode]
        private void InitCommandCollection()
        {
            this._commandCollection = new OleDbCommand[1];
            this._commandCollection[0] = new OleDbCommand();
            this._commandCollection[0].Connection = this.Connection;
            this._commandCollection[0].CommandText = "SELECT ID, ExpressID, ItemID, ModalNo, PID, ZYCode, Type, [Desc], Unit, Formula, CompID FROM RelateNorm";
            this._commandCollection[0].CommandType = CommandType.Text;
        }

        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DataObjectMethod(DataObjectMethodType.Fill, true)]
        [DebuggerNonUserCode]
        public virtual int Fill(GCLDataSet.RelateNormDataTable dataTable)
        {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            if (this.ClearBeforeFill)
                dataTable.Clear();
            return this.Adapter.Fill(dataTable);
        }

        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DataObjectMethod(DataObjectMethodType.Select, true)]
        [DebuggerNonUserCode]
        public virtual GCLDataSet.RelateNormDataTable GetData()
        {
            this.Adapter.SelectCommand = this.CommandCollection[0];
            GCLDataSet.RelateNormDataTable dataTable = new GCLDataSet.RelateNormDataTable();
            this.Adapter.Fill(dataTable);
            return dataTable;
        }

        [DebuggerNonUserCode]
        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        public virtual int Update(GCLDataSet.RelateNormDataTable dataTable)
        {
            return this.Adapter.Update(dataTable);
        }

        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DebuggerNonUserCode]
        public virtual int Update(GCLDataSet dataSet)
        {
            return this.Adapter.Update(dataSet, "RelateNorm");
        }

        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DebuggerNonUserCode]
        public virtual int Update(DataRow dataRow)
        {
            return this.Adapter.Update(new DataRow[] { dataRow });
        }

        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DebuggerNonUserCode]
        public virtual int Update(DataRow[] dataRows)
        {
            return this.Adapter.Update(dataRows);
        }

        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DebuggerNonUserCode]
        [DataObjectMethod(DataObjectMethodType.Delete, true)]
        public virtual int Delete(int? Original_ID, int? Original_ExpressID, int? Original_ItemID, string Original_ModalNo, int? Original_PID, string Original_ZYCode, int? Original_Type, string Original_Desc, string Original_Unit, int? Original_CompID)
        {
            OleDbParameterCollection p = this.Adapter.DeleteCommand.Parameters;
            SetValue(p, 0, Original_ID);
            SetOriginal(p, 1, Original_ExpressID);
            SetOriginal(p, 3, Original_ItemID);
            SetOriginal(p, 5, Original_ModalNo);
            SetOriginal(p, 7, Original_PID);
            SetOriginal(p, 9, Original_ZYCode);
            SetOriginal(p, 11, Original_Type);
            SetOriginal(p, 13, Original_Desc);
            SetOriginal(p, 15, Original_Unit);
            SetOriginal(p, 17, Original_CompID);
            return Execute(this.Adapter.DeleteCommand);
        }

        [DataObjectMethod(DataObjectMethodType.Insert, true)]
        [DebuggerNonUserCode]
        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        public virtual int Insert(int? ID, int? ExpressID, int? ItemID, string ModalNo, int? PID, string ZYCode, int? Type, string Desc, string Unit, string Formula, int? CompID)
        {
            OleDbParameterCollection p = this.Adapter.InsertCommand.Parameters;
            SetValue(p, 0, ID);
            SetValue(p, 1, ExpressID);
            SetValue(p, 2, ItemID);
            SetValue(p, 3, ModalNo);
            SetValue(p, 4, PID);
            SetValue(p, 5, ZYCode);
            SetValue(p, 6, Type);
            SetValue(p, 7, Desc);
            SetValue(p, 8, Unit);
            SetValue(p, 9, Formula);
            SetValue(p, 10, CompID);
            return Execute(this.Adapter.InsertCommand);
        }

        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DebuggerNonUserCode]
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public virtual int Update(int? ID, int? ExpressID, int? ItemID, string ModalNo, int? PID, string ZYCode, int? Type, string Desc, string Unit, string Formula, int? CompID, int? Original_ID, int? Original_ExpressID, int? Original_ItemID, string Original_ModalNo, int? Original_PID, string Original_ZYCode, int? Original_Type, string Original_Desc, string Original_Unit, int? Original_CompID)
        {
            OleDbParameterCollection p = this.Adapter.UpdateCommand.Parameters;
            SetValue(p, 0, ID);
            SetValue(p, 1, ExpressID);
            SetValue(p, 2, ItemID);
            SetValue(p, 3, ModalNo);
            SetValue(p, 4, PID);
            SetValue(p, 5, ZYCode);
            SetValue(p, 6, Type);
            SetValue(p, 7, Desc);
            SetValue(p, 8, Unit);
            SetValue(p, 9, Formula);
            SetValue(p, 10, CompID);
            SetValue(p, 11, Original_ID);
            SetOriginal(p, 12, Original_ExpressID);
            SetOriginal(p, 14, Original_ItemID);
            SetOriginal(p, 16, Original_ModalNo);
            SetOriginal(p, 18, Original_PID);
            SetOriginal(p, 20, Original_ZYCode);
            SetOriginal(p, 22, Original_Type);
            SetOriginal(p, 24, Original_Desc);
            SetOriginal(p, 26, Original_Unit);
            SetOriginal(p, 28, Original_CompID);
            return Execute(this.Adapter.UpdateCommand);
        }

        [DebuggerNonUserCode]
        [System.ComponentModel.Design.HelpKeyword("vs.data.TableAdapter")]
        [DataObjectMethod(DataObjectMethodType.Update, true)]
        public virtual int Update(int? ExpressID, int? ItemID, string ModalNo, int? PID, string ZYCode, int? Type, string Desc, string Unit, string Formula, int? CompID, int? Original_ID, int? Original_ExpressID, int? Original_ItemID, string Original_ModalNo, int? Original_PID, string Original_ZYCode, int? Original_Type, string Original_Desc, string Original_Unit, int? Original_CompID)
        {
            return this.Update(Original_ID, ExpressID, ItemID, ModalNo, PID, ZYCode, Type, Desc, Unit, Formula, CompID, Original_ID, Original_ExpressID, Original_ItemID, Original_ModalNo, Original_PID, Original_ZYCode, Original_Type, Original_Desc, Original_Unit, Original_CompID);
        }

        /// <summary>
        /// 设置参数值，null写为DBNull
        /// </summary>
        private static void SetValue(OleDbParameterCollection parameters, int index, object value)
        {
            parameters[index].Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// 设置IsNull标志及其后的原始值参数
        /// </summary>
        private static void SetOriginal(OleDbParameterCollection parameters, int isNullIndex, object value)
        {
            parameters[isNullIndex].Value = value == null ? 1 : 0;
            parameters[isNullIndex + 1].Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// 执行命令，必要时打开连接，执行后恢复原来的连接状态
        /// </summary>
        private static int Execute(OleDbCommand command)
        {
            ConnectionState previousState = command.Connection.State;
            if ((command.Connection.State & ConnectionState.Open) != ConnectionState.Open)
                command.Connection.Open();
            try
            {
                return command.ExecuteNonQuery();
            }
            finally
            {
                if (previousState == ConnectionState.Closed)
                    command.Connection.Close();
            }
        }
    }
}
