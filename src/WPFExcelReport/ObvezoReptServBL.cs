/*
 * Defines the WCF contract that returns a DataSet for a SQL text, and a ClientBase proxy for it;
 * the parameterless constructor takes its endpoint from configuration.
 */
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Channels;

[ServiceContract]
public interface IObvezoReptServBL
{
    [OperationContract]
    DataSet GetData(string strSQL);
}

public class ObvezoReptServBLClient : ClientBase<IObvezoReptServBL>, IObvezoReptServBL
{
    public ObvezoReptServBLClient()
    {
    }
    public ObvezoReptServBLClient(Binding binding, EndpointAddress remoteAddress)
        : base(binding, remoteAddress)
    {
    }
    public DataSet GetData(string strSQL)
    {
        return Channel.GetData(strSQL);
    }
}
