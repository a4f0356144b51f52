/*
 * Ranks articles by their summed open order quantity from the VKPOS table and exports the ranking
 * to an Excel workbook. SetUp must run first: it takes the Oracle connection, the service proxy
 * and the parameter set from the host's dictionary and builds the data and report helpers. The
 * query button calls VK2WSData.BuildData, which runs the grouped SQL through the proxy. It merges
 * the result into setUI, which is bound to MasterData. The report button then hands setUI to
 * VK2WSReport, so a query has to run before the report for the VKPOS table to exist.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using ReflectionStudio.Core.Helpers;
using System.ServiceModel;
using System.Data.OracleClient;
using ReflectionStudio.Core.Events;
using Labs.Filtering;
using System.Data.Linq.SqlClient;

namespace WPFExcelReport
{
    public partial class VK2WS : ReflectionStudio.Components.UserControls.DocumentBase
    {
        public OracleConnection OracleDB;
        public global::ObvezoReptServBLClient proxy;
        public OracleCommand orlReadCommand = new OracleCommand();
        private Dictionary<string, object> dicParamater = new Dictionary<string, object>();
        public DataSet dsResult = new DataSet();
        public DataSet dsParamaters;
        public VK2WS()
        {
            InitializeComponent();
            this.Name = "品种订单排名";
        }
        public override void SetUp(Dictionary<string, object> dicParamater)
        {
            this.dicParamater=dicParamater;
            base.SetUp(dicParamater);
            InitializeComponent();
            // These three dictionary entries must be present, or the cast or lookup throws before
            // the helpers are created.
            OracleDB = (OracleConnection)dicParamater["OracleDB"];
            dsParamaters = (DataSet)dicParamater["dsParamaters"];
            proxy = (ObvezoReptServBLClient)dicParamater["proxy"];//从主文档传递服务器连接参数
            orlReadCommand = OracleDB.CreateCommand();
            orlReadCommand.Parameters.Add("OrdNum", OracleType.NVarChar).Value = "";
            //报表数据抽取对象
            m_Data = new VK2WSData();
             // The data helper reuses the same connection and proxy, so BuildData queries through
             // the host's service link.
             m_Data.OracleDB=OracleDB;
              m_Data.proxy=proxy;
            m_rpt = new VK2WSReport(dicParamater);
        }
        #region 声明全局变量
        public DataSet setUI = new DataSet();
        VK2WSData m_Data;
        VK2WSData m_DataX;
        VK2WSReport m_rpt;
        #endregion

        #region application event

        private void ItemsControls_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }
        #endregion 
        private void InitDataBinding()
        {
            try
            {
                // The resource "setUI" is used when it exists, otherwise a fresh DataSet; its
                // tables are dropped so each query merges into an empty set.
                setUI = (DataSet)this.TryFindResource("setUI");
                if (setUI == null)
                {
                    setUI = new DataSet();
                }
                setUI.Tables.Clear();
                setUI.AcceptChanges();
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }

        private void btnQuery_Click(object sender, RoutedEventArgs e)
        {
            InitDataBinding();
            try
            {
                using (new LongOperation(this, "读取符合条件的记录"))
                {
                    DataSet temp;
                    temp = m_Data.BuildData();
                    setUI.Clear();
                    // Merge copies the VKPOS table into setUI, so bindings on MasterData see the
                    // new rows once DataContext is reassigned.
                    setUI.Merge(temp);
                    MasterData.DataContext = setUI;
                }
            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
        }
        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            // This helper is built with the global dictionary, and only its exAgent is passed on
            // to the report.
            m_DataX = new VK2WSData(dicParamater);
            m_DataX.OracleDB = OracleDB;
            m_DataX.proxy = proxy;

            m_rpt.exAgent = m_DataX.exAgent;
            // The report reads the VKPOS table from setUI, so without a prior query that lookup
            // finds no table.
            m_rpt.dsSource = setUI;
            m_rpt.REPORT2EXCEL("EXCEL");
        }
    }
    public class VK2WSData : BaseFunction
    {
        public VK2WSData()
        {

        }
        public VK2WSData(Dictionary<string, object> DicGlobalPara):base(DicGlobalPara)
        {

        }
        public DataSet BuildData()
        {

            DataSet dsResult = new DataSet();
            DataSet dsSource = new DataSet();
            try
            {
                orlReadCommand = OracleDB.CreateCommand(); 
                // Rows whose trimmed unit is M are divided by 0.9144 before the /100 scaling and
                // summing, so 91440 in M gives 100000, then 1000. HAVING filters on the
                // untruncated sum above 10000, while TRUNC applies only to the displayed value.
                orlReadCommand.CommandText = @"SELECT VKPART,  TRUNC(SUM(DECODE(TRIM(VKPMEEH),'M',VKPOFFEN/0.9144,VKPOFFEN)/100)) AS QUANTITY "+
                                            " FROM VKPOS WHERE VKPSA <> 'AJ' "+ 
              
                                            " GROUP BY VKPART HAVING SUM(DECODE(TRIM(VKPMEEH),'M',VKPOFFEN/0.9144,VKPOFFEN)/100) >10000 ";
                dsSource = Connect2Proxy(orlReadCommand);
                // The first table is renamed VKPOS because the report looks up its data by that
                // name.
                if (dsSource.Tables.Count > 0) dsSource.Tables[0].TableName = "VKPOS";
                dsResult.Merge(dsSource);

            }
            catch (Exception ex)
            {
                Tracer.Error(ex.StackTrace, ex);
            }
            // On failure the error is logged and an empty DataSet is returned, so the grid simply
            // shows nothing.
            return dsResult;
        }
    }

    public class VK2WSReport : BaseReport
    {
        string strCompany = "ZENVAREL";
        string strExcelFile = "";
        public VK2WSReport()
        {
            AssignColumns();
        }
        public VK2WSReport(Dictionary<string, object> dicParamater)
            : base(dicParamater)
        {
            strCompany = dicParamater["Company"].ToString().Trim();
            strExcelFile = dicParamater["ExcelFile"].ToString().Trim();
            AssignColumns(); 
        }
        private void AssignColumns()
        {
            // The column order here sets the order in which FillInData writes VKPART and QUANTITY
            // into the sheet.
            columns.Add("VKPART"); columns.Add("QUANTITY"); 

        }
        public void REPORT2EXCEL(string fileType)
        {
            Queue Sheets = new Queue();
            string sFileName = "";
            string sSheetName = "";
            string sTemplateSheet = "Technical_Sales_Artical";
            // This template path replaces any ExcelFile value read in the constructor.
            strExcelFile="ZENVAREL\\ZENVARELSummaryReport.xls";
            string filex = "C:\\obvezo.w\\Report\\" + strExcelFile;
            exAgent.Open(filex);
            exAgent.Company = "";
            exAgent.strExcelFile = strExcelFile;
            // Year, month and day are joined without zero padding, so month 3 and day 5 add "35"
            // after the year.
            string sDate = System.DateTime.Now.Year.ToString()+System.DateTime.Now.Month.ToString()+System.DateTime.Now.Day.ToString();
            sFileName = "Development\\品种订单排名" + sDate + ".xls";
            // The short time with colons removed names the sheet, for example 14:05 becomes 1405.
            sSheetName = System.DateTime.Now.ToShortTimeString().Replace(":", "");
            exAgent.CreateNewSheet(sFileName, sTemplateSheet, sSheetName, "", "");
            FillInData(columns, dsSource.Tables["VKPOS"], 2, 1);
            // The workbook is saved and then closed so the output file is written and the Excel
            // agent released.
            if (exAgent != null) { exAgent.Save(""); exAgent.Close(); }

        }

    }
}
