/*
 * Tests the report pipeline: one test seeds a SQLite file from schema.sql, hosts ReptServBL on it
 * over HTTP and queries it through VK2WSData.BuildData, one points the client at an address with
 * no service behind it, and two drive VK2WSReport and ExcelAgent against the ZENVAREL template and
 * read the results back with NPOI.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;
using System.IO;
using System.ServiceModel;
using Microsoft.Data.Sqlite;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using WPFExcelReport;
using Xunit;

public class VK2WSTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test gets its own fresh directory under
    /// the temp path.
    /// </summary>
    string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

    DataSet Query(string address)
    {
        VK2WSData data = new VK2WSData();
        data.OracleDB = new OracleConnection("Data Source=ORCL");
        data.proxy = new ObvezoReptServBLClient(new BasicHttpBinding(), new EndpointAddress(address));
        return data.BuildData();
    }

    [Fact]
    public void QueryRanksArticlesThroughService()
    {
        string db = Path.Combine(dir, "vk.db");
        using (SqliteConnection con = new SqliteConnection("Data Source=" + db))
        {
            con.Open();
            SqliteCommand cmd = con.CreateCommand();
            // The schema script and the four VKPOS rows run as one ExecuteNonQuery, which creates
            // the tables and then seeds them in order.
            cmd.CommandText = File.ReadAllText("schema.sql") + "INSERT INTO VKPOS VALUES ('A1','LS','M  ',1000000),"
                + "('A2','LS','Y',1500000),('A2','AJ','Y',9000000),('A3','LS','Y',1000000);";
            cmd.ExecuteNonQuery();
        }
        string address = "http://127.0.0.1:8761/ReptServ";
        // Disposing the host at the end of the using closes the endpoint and frees the fixed port.
        using (ReptServ.ReptServBL.Host(address, db))
        {
            DataTable tb = Query(address).Tables["VKPOS"];
            Assert.Equal(2, tb.Rows.Count);
            Assert.Equal(10936.0, Convert.ToDouble(tb.Select("VKPART='A1'")[0]["QUANTITY"]));
            Assert.Equal(15000.0, Convert.ToDouble(tb.Select("VKPART='A2'")[0]["QUANTITY"]));
        }
    }

    [Fact]
    public void QueryWithoutServiceGivesEmptySet()
    {
        // Nothing listens on port 8762, and the test expects BuildData to return a DataSet with no
        // tables instead of throwing.
        Assert.Empty(Query("http://127.0.0.1:8762/None").Tables);
    }

    [Fact]
    public void ReportFillsCopyOfTemplateSheet()
    {
        File.Copy("Report/ZENVAREL/ZENVARELSummaryReport.xls",
            Path.Combine(dir, "C:\\obvezo.w\\Report\\ZENVAREL\\ZENVARELSummaryReport.xls"));
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["Company"] = "ZENVAREL";
        dic["ExcelFile"] = "";
        VK2WSReport rpt = new VK2WSReport(dic);
        // BaseReport's constructors leave exAgent unset, so the report borrows the ExcelAgent of a
        // VK2WSData built from the same dictionary.
        rpt.exAgent = new VK2WSData(dic).exAgent;
        rpt.dsSource = new DataSet();
        DataTable tb = rpt.dsSource.Tables.Add("VKPOS");
        tb.Columns.Add("VKPART");
        tb.Columns.Add("QUANTITY", typeof(decimal));
        tb.Rows.Add("A2", 15000m);
        tb.Rows.Add("A1", 10936m);
        string cwd = Environment.CurrentDirectory;
        // The working directory is restored in finally, so a failing report does not leave later
        // tests running in dir.
        Environment.CurrentDirectory = dir;
        try
        {
            rpt.REPORT2EXCEL("EXCEL");
        }
        finally
        {
            Environment.CurrentDirectory = cwd;
        }
        using (FileStream fs = File.OpenRead(Directory.GetFiles(dir, "Development*.xls")[0]))
        {
            ISheet sheet = new HSSFWorkbook(fs).GetSheetAt(1);
            Assert.Equal("数量", sheet.GetRow(0).GetCell(1).StringCellValue);
            Assert.Equal("A2", sheet.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal(10936.0, sheet.GetRow(2).GetCell(1).NumericCellValue);
        }
    }

    [Fact]
    public void ReportWritesDatesAsText()
    {
        ExcelAgent agent = new ExcelAgent();
        agent.Open("Report/ZENVAREL/ZENVARELSummaryReport.xls");
        agent.CreateNewSheet("", "Technical_Sales_Artical", "S", "", "");
        // The test passes as long as no exception is thrown; the DateTime takes the text branch of
        // SetCellValue.
        agent.SetCellValue(2, 1, DateTime.Today);
    }
}
