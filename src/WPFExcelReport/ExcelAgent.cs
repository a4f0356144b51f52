/*
 * Fills copies of an .xls template with NPOI: Open loads the workbook, and CreateNewSheet clones a
 * named sheet under a new name, makes it the target of SetCellValue and records the output name.
 * Save then writes the whole workbook to path plus that name. Open and CreateNewSheet must run
 * before the other calls.
 */
using System;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace WPFExcelReport
{
    public class ExcelAgent
    {
        public string Company = "";
        public string strExcelFile = "";
        private HSSFWorkbook book;
        private ISheet sheet;
        private string strNewFile = "";
        public void Open(string file)
        {
            using (FileStream fs = File.OpenRead(file))
            {
                book = new HSSFWorkbook(fs);
            }
        }
        public void CreateNewSheet(string newFile, string templateSheet, string sheetName, string p1, string p2)
        {
            strNewFile = newFile;
            sheet = book.CloneSheet(book.GetSheetIndex(templateSheet));
            book.SetSheetName(book.GetSheetIndex(sheet), sheetName);
        }
        //row, col 从1开始, 与Excel相同
        public void SetCellValue(int row, int col, object value)
        {
            IRow r = sheet.GetRow(row - 1) ?? sheet.CreateRow(row - 1);
            ICell cell = r.CreateCell(col - 1);
            if (value is string || value is DBNull || value is DateTime)
                cell.SetCellValue(value.ToString());
            else
                cell.SetCellValue(Convert.ToDouble(value));
        }
        public void Save(string path)
        {
            using (FileStream fs = File.Create(path + strNewFile))
            {
                book.Write(fs);
            }
        }
        public void Close()
        {
            book.Close();
        }
    }
}
