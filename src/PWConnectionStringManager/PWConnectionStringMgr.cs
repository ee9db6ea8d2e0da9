using System.Collections;
using System.Collections.Generic;
using System.Configuration;

namespace PWConnectionStringManager
{
    public delegate void CreateConnectionStringCallBack(string sessionID, ServerMapItem server, List<PWAbstractConnectionString> list);

    /// <summary>
    /// A server map entry: "DbServer;login;password".
    /// </summary>
    public class ServerMapItem
    {
        public ServerMapItem(string mapEntry)
        {
            string[] parts = mapEntry.Split(new[] { ';' }, 3);
            DbServer = parts[0];
            TheU = parts[1];
            TheP = parts[2];
        }

        public string DbServer { get; private set; }
        public string TheU { get; private set; }
        public string TheP { get; private set; }
    }

    /// <summary>
    /// The session's connection strings, built by the callback for the client's server map entry
    /// in appSettings, or for the entry "*" when the client has none.
    /// </summary>
    public class PWConnectionStringMgr : IEnumerable<PWAbstractConnectionString>
    {
        private readonly List<PWAbstractConnectionString> list = new List<PWAbstractConnectionString>();

        public PWConnectionStringMgr(string sessionID, CreateConnectionStringCallBack callBack, string clientAddress)
        {
            string mapEntry = ConfigurationManager.AppSettings[clientAddress] ?? ConfigurationManager.AppSettings["*"];
            if (mapEntry != null)
            {
                callBack(sessionID, new ServerMapItem(mapEntry), list);
            }
        }

        public IEnumerator<PWAbstractConnectionString> GetEnumerator()
        {
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
