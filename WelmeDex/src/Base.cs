/*
 * Declares two enumerations and no behavior: nine kinds of control and five positions for a new
 * row.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar;
namespace WelmeDex
{
    public enum enumXDControlType
    {
        /// <summary>
        /// Members take implicit values from zero upward, so reordering them changes their numbers.
        /// </summary>
        enumST,
        enumCSXM,
        enumFee,
        enumOtherFee,
        enumDLFee,
        enumLXFee,
        enumPrjProp,
        enumRCJ,
        enumReport
    }

    public enum enumNewRowPos
    {
        enumNextRow,
        enumBrotherEndRow,
        enumSonEndRow,
        enumSonFirstRow,
        enumBrotherFirstRow
    }

    
}
