/*
 * Tests the library directly. The first test checks that an encoded string decodes to its plain
 * text only with its own session ID. The second checks that the manager hands a client's parsed
 * server map entry to the callback exactly once. It also checks that the manager makes no call for
 * client2, which the test expects to have neither its own appSettings entry nor a "*" fallback.
 */
using System;
using System.Collections.Generic;
using PWConnectionStringManager;
using Xunit;

namespace Tests
{
    public class ManagerTests
    {
        [Fact]
        public void EncodedConnectionStringDecodesOnlyWithItsOwnSession()
        {
            // Two fresh Guids, each mangled, give two different 32-character session IDs and so
            // two different XOR keys.
            string session = ExtendConnectionString.MangleSessionID(Guid.NewGuid().ToString("N"));
            string otherSession = ExtendConnectionString.MangleSessionID(Guid.NewGuid().ToString("N"));
            MSSqlConnectionString item = new MSSqlConnectionString("Users", "server1", "Users", "user1", "password1", false, read: true, sessionID: session, connEncodeType: ConnEncodeType.EncodeConnection);
            string plain = "Data Source=server1;Initial Catalog=Users;Integrated Security=False;User ID=user1;Password=password1;ApplicationIntent=ReadOnly";

            Assert.DoesNotContain("server1", item.ConnectionString);
            Assert.Equal(plain, item.ConnectionStringDecoded);
            // XOR with a different key gives different bytes, so the decoded text no longer
            // matches the plain string.
            Assert.NotEqual(plain, ExtendConnectionString.Decode(item.ConnectionString, otherSession));
        }

        [Fact]
        public void ManagerHandsTheClientsMapEntryToTheCallBackAndNothingForAnUnmappedClient()
        {
            List<ServerMapItem> servers = new List<ServerMapItem>();
            // The callback only records the server and never adds to the manager's list.
            CreateConnectionStringCallBack callBack = (sessionID, server, list) => servers.Add(server);

            new PWConnectionStringMgr("SESSION", callBack, "client1");
            ServerMapItem entry = Assert.Single(servers);
            Assert.Equal(new[] { "server1", "user1", "password1" }, new[] { entry.DbServer, entry.TheU, entry.TheP });

            // Only the callback fills the manager's list, so a manager with no matching entry
            // enumerates nothing.
            Assert.Empty(new PWConnectionStringMgr("SESSION", callBack, "client2"));
            // Still a single entry, which shows that the second manager never called the callback.
            Assert.Single(servers);
        }
    }
}
