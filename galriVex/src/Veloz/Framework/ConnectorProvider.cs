/*
 * Names the database connectors available; None is the default zero value.
 */
namespace galriVex.Veloz.Framework
{
    public enum ConnectorProvider
    {
        None,
        SqlServer,
        MySQL
    }


  
}
