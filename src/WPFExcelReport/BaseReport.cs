/*
 * Base for reports that copy tables into a worksheet; exAgent must be set before FillInData runs.
 */
using System.Collections.Generic;
using System.Data;

namespace WPFExcelReport
{
    public class BaseReport
    {
        public List<string> columns = new List<string>();
        public ExcelAgent exAgent;
        public DataSet dsSource;
        public BaseReport()
        {
        }
        public BaseReport(Dictionary<string, object> dicParamater)
        {
        }
        /// <summary>
        /// Each data row fills one sheet row in the order of columns; with row 2, col 1 and two
        /// names, the cells are (2,1),(2,2) and then (3,1),(3,2).
        /// </summary>
        public void FillInData(List<string> columns, DataTable tbData, int row, int col)
        {
            foreach (DataRow dr in tbData.Rows)
            {
                for (int i = 0; i < columns.Count; i++)
                {
                    exAgent.SetCellValue(row, col + i, dr[columns[i]]);
                }
                row++;
            }
        }
    }
}
