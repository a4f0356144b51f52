/*
 * Starts the program: puts an Oracle connection built from the OracleDB connection string, a
 * service client, an empty DataSet and the Company and ExcelFile settings into one dictionary,
 * passes it to a new VK2WS through SetUp, and runs a WPF window that shows it.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Windows;

namespace WPFExcelReport
{
    public static class App
    {
        [STAThread]
        public static void Main()
        {
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic["OracleDB"] = new OracleConnection(ConfigurationManager.ConnectionStrings["OracleDB"].ConnectionString);
            dic["proxy"] = new ObvezoReptServBLClient();
            dic["dsParamaters"] = new DataSet();
            dic["Company"] = ConfigurationManager.AppSettings["Company"];
            dic["ExcelFile"] = ConfigurationManager.AppSettings["ExcelFile"];
            VK2WS doc = new VK2WS();
            doc.SetUp(dic);
            new Application().Run(new Window { Title = doc.Name, Content = doc });
        }
    }
}
