/*
 * Declares, inside the typed DataSet GCLDataSet, one row-change delegate per table and
 * event-argument classes that pair a changed row with the DataRowAction describing what happened
 * to it. Every delegate has the same shape, a sender plus a table-specific argument object, so
 * subscribers get a strongly typed row instead of a plain DataRow. Each argument object receives
 * its row and action once, in its constructor, and hands them out only through get-only Row and
 * Action properties.
 */
namespace CGCLDataService
{
    using System;
    using System.Data;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using System.Diagnostics;

    public partial class GCLDataSet : DataSet
    {
        /// <summary>
        /// Handler signature for BillNorm row changes; every delegate down to
        /// USysVarsRowChangeEventHandler follows this pattern and differs only in the argument
        /// class it takes.
        /// </summary>
        public delegate void BillNormRowChangeEventHandler(object sender, BillNormRowChangeEvent e);

        public delegate void CompExpressionRowChangeEventHandler(object sender, CompExpressionRowChangeEvent e);

        public delegate void CompExpressionVarRowChangeEventHandler(object sender, CompExpressionVarRowChangeEvent e);

        public delegate void CompPropertyDropListContentRowChangeEventHandler(object sender, CompPropertyDropListContentRowChangeEvent e);

        public delegate void CompPropertyRowChangeEventHandler(object sender, CompPropertyRowChangeEvent e);

        public delegate void CompTemplateRowChangeEventHandler(object sender, CompTemplateRowChangeEvent e);

        public delegate void FloorRowChangeEventHandler(object sender, FloorRowChangeEvent e);

        public delegate void PicInfoRowChangeEventHandler(object sender, PicInfoRowChangeEvent e);

        public delegate void ProjectInfoRowChangeEventHandler(object sender, ProjectInfoRowChangeEvent e);

        public delegate void RelateInfoRowChangeEventHandler(object sender, RelateInfoRowChangeEvent e);

        public delegate void RelateNormRowChangeEventHandler(object sender, RelateNormRowChangeEvent e);

        public delegate void SysCodeRowChangeEventHandler(object sender, SysCodeRowChangeEvent e);

        public delegate void UBaseDataRowChangeEventHandler(object sender, UBaseDataRowChangeEvent e);

        public delegate void UCompAmountRowChangeEventHandler(object sender, UCompAmountRowChangeEvent e);

        public delegate void UCompExpressionRowChangeEventHandler(object sender, UCompExpressionRowChangeEvent e);

        public delegate void UCompGroupPropertyRowChangeEventHandler(object sender, UCompGroupPropertyRowChangeEvent e);

        public delegate void UCompGroupRowChangeEventHandler(object sender, UCompGroupRowChangeEvent e);

        public delegate void UCompPrivatePropertyRowChangeEventHandler(object sender, UCompPrivatePropertyRowChangeEvent e);

        public delegate void UCompPropertyRowChangeEventHandler(object sender, UCompPropertyRowChangeEvent e);

        public delegate void USysVarsRowChangeEventHandler(object sender, USysVarsRowChangeEvent e);

        /// <summary>
        /// Argument object for USysVarsRowChangeEventHandler; it only holds state and raises
        /// nothing itself.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class USysVarsRowChangeEvent : EventArgs
        {
            
            /// <summary>
            /// Assigned only in the constructor and never changed later, so every handler receiving
            /// this object sees the same row.
            /// </summary>
            private USysVarsRow eventRow;

            /// <summary>
            /// DataRowAction value such as Add, Change or Delete, telling the handler what was done
            /// to the row.
            /// </summary>
            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public USysVarsRowChangeEvent(USysVarsRow row, DataRowAction action)
            {
                // Neither argument is checked: a null row is stored as given and later returned by
                // Row unchanged.
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public USysVarsRow Row
            {
                get
                {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action
            {
                get
                {
                    // The action is fixed at construction and has no setter, so one handler cannot
                    // alter what later handlers read.
                    return this.eventAction;
                }
            }
        }

        public partial class UCompGroupRowChangeEvent : EventArgs
        {
            /// <summary>
            /// Stores the row and action the same way as the USysVarsRow arguments, for the
            /// get-only Row and Action properties below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompGroupRowChangeEvent(UCompGroupRow row, DataRowAction action)
            {
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public UCompGroupRow Row
            {
                get
                {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action
            {
                get
                {
                    return this.eventAction;
                }
            }
        }

        /// <summary>
        /// Argument object for ProjectInfoRowChangeEventHandler, with the same fixed row-and-action
        /// pair as the other argument classes.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public class ProjectInfoRowChangeEvent : EventArgs
        {
            
            private ProjectInfoRow eventRow;

            private DataRowAction eventAction;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectInfoRowChangeEvent(ProjectInfoRow row, DataRowAction action)
            {
                // Both values are kept exactly as passed, without null checks.
                this.eventRow = row;
                this.eventAction = action;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectInfoRow Row
            {
                get
                {
                    return this.eventRow;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DataRowAction Action
            {
                get
                {
                    return this.eventAction;
                }
            }
        }
    }
}
#pragma warning restore 1591
