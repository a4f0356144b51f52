// Stand-in for the report service behind ObvezoReptServBLClient: in production a WCF service
// runs each SQL text on Oracle. This one hosts IObvezoReptServBL over BasicHttpBinding and runs
// the SQL, unchanged, on a SQLite file (schema.sql), with Oracle's DECODE and TRUNC added.
// Usage: ReptServ <address> <database file>
using System;
using System.Data;
using System.ServiceModel;
using Microsoft.Data.Sqlite;

namespace ReptServ
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class ReptServBL : IObvezoReptServBL
    {
        private string strDBFile;
        public ReptServBL(string strDBFile)
        {
            this.strDBFile = strDBFile;
        }
        public DataSet GetData(string strSQL)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection con = new SqliteConnection("Data Source=" + strDBFile))
            {
                con.Open();
                // Only four-argument DECODE is defined here; Oracle's DECODE takes any number of
                // search and result pairs.
                con.CreateFunction("DECODE", (object x, object y, object a, object b) => Equals(x, y) ? a : b);
                con.CreateFunction("TRUNC", (double x) => Math.Truncate(x));
                SqliteCommand cmd = con.CreateCommand();
                cmd.CommandText = strSQL;
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    ds.Load(reader, LoadOption.OverwriteChanges, "Table");
                }
            }
            return ds;
        }
        public static ServiceHost Host(string address, string strDBFile)
        {
            ServiceHost host = new ServiceHost(new ReptServBL(strDBFile));
            host.AddServiceEndpoint(typeof(IObvezoReptServBL), new BasicHttpBinding(), address);
            host.Open();
            return host;
        }
        static void Main(string[] args)
        {
            using (Host(args[0], args[1]))
            {
                Console.WriteLine("ReptServ: " + args[0] + " (Enter to stop)");
                Console.ReadLine();
            }
        }
    }
}
