/*
 * Keeps display settings (axis size, wire duct width, text height and three show flags) in step
 * between the first row of the dataset's USysVars table and static GGlobal fields. InitSysVars
 * loads that row into GGlobal, or adds a default row when the table is empty. SaveVars writes
 * GGlobal back into the same row. Both work on the dataset given to the constructor.
 */
using CGCLDataService;
using WelmeDex;

namespace PelteDor
{
    public class CSystemVars
    {
        GCLDataSet userData = null;
        public CSystemVars(GCLDataSet data)
        {
            userData = data;
        }

        public void InitSysVars()
        {
            GCLDataSet.USysVarsRow[] rows = (GCLDataSet.USysVarsRow[])userData.USysVars.Select();
            GCLDataSet.USysVarsRow varsRow = null;
            // On an empty table a default row is added, but GGlobal keeps its current values
            // rather than taking those defaults.
            if (rows.Length == 0)
            {
                AddRow();
            }
            else
            {
                varsRow = rows[0];
                if (varsRow != null)
                {
                    GGlobal.AxisSize = varsRow.AxisSize;
                    GGlobal.WireDuctWidth = varsRow.WireDuctWidth;
                    GGlobal.TextHeight = varsRow.TextHeight;
                    GGlobal.IsShowGjInfo = varsRow.ShowInfo;
                    GGlobal.IsShowLen = varsRow.ShowLen;
                    GGlobal.IsShowText = varsRow.ShowText;
                }
                else
                {
                    AddRow();
                }
            }
        }

        private void AddRow()
        {
            GCLDataSet.USysVarsRow row = userData.USysVars.NewUSysVarsRow();
            row.AxisSize = 50;
            row.WireDuctWidth = 60;
            row.TextHeight = 150;
            row.ShowInfo = true;
            row.ShowText = true;
            row.ShowLen = true;
            userData.USysVars.AddUSysVarsRow(row);
        }

        public void SaveVars()
        {
            GCLDataSet.USysVarsRow[] rows = (GCLDataSet.USysVarsRow[])userData.USysVars.Select();
            GCLDataSet.USysVarsRow varsRow = null;
            // With no row there is nothing to update, so InitSysVars must create one before saves
            // take effect.
            if (rows.Length == 0) return;
            varsRow = rows[0];
            if (varsRow != null)
            {
                // BeginEdit and EndEdit group the six assignments into one row edit.
                varsRow.BeginEdit();
                varsRow.AxisSize = GGlobal.AxisSize;
                varsRow.WireDuctWidth = GGlobal.WireDuctWidth;
                varsRow.TextHeight = GGlobal.TextHeight;
                varsRow.ShowInfo = GGlobal.IsShowGjInfo;
                varsRow.ShowLen = GGlobal.IsShowLen;
                varsRow.ShowText = GGlobal.IsShowText;
                varsRow.EndEdit();
            }
        }
    }
}
