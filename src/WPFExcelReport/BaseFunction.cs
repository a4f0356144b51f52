/*
 * Holds data-access state that subclasses share as public fields: an Oracle connection and
 * command, a report-service client, and an ExcelAgent that only the dictionary constructor
 * creates.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.OracleClient;

namespace WPFExcelReport
{
    public class BaseFunction
    {
        public OracleConnection OracleDB;
        public global::ObvezoReptServBLClient proxy;
        public OracleCommand orlReadCommand = new OracleCommand();
        public ExcelAgent exAgent;
        public BaseFunction()
        {
        }
        public BaseFunction(Dictionary<string, object> DicGlobalPara)
        {
            exAgent = new ExcelAgent();
        }
        public DataSet Connect2Proxy(OracleCommand orlCommand)
        {
            // proxy must be assigned before this call; only the command's CommandText is sent to
            // the service.
            return proxy.GetData(orlCommand.CommandText);
        }
    }
}
