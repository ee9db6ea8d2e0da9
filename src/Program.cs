/*
 * Gathers host and network names, creates a hyphen-free session ID, and hands both to a connection
 * string manager together with a callback that adds SQL Server connection strings. It then prints
 * each string the manager yields, in encoded and decoded form. The callback's signature must match
 * the CreateConnectionStringCallBack delegate it is wrapped in.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices.ActiveDirectory;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Windows.Forms;
using PWConnectionStringManager;
/****************************
   The .dll having this class has the ID int as 251
    ****************************/


namespace ConsoleApp1
{
    class Program
    {
        static void Main(string[] args)
        {
            string clientIPAddress = string.Empty;
            // Each assignment replaces the one before, so the value handed to the manager is the
            // machine name set last. These lookups run outside the try block, so an exception from
            // a DNS or WMI query is not caught by the handler below.
            clientIPAddress = HttpContext.Current == null ? "Invalid" : HttpContext.Current.Request.Url.Host;
            // With no HTTP context, a placeholder URI with host "Invalid" is used so that reading
            // Host cannot hit a null.
            Uri uri = HttpContext.Current == null ? new Uri("http://Invalid") : HttpContext.Current.Request.Url;
            clientIPAddress = uri.Host;
            clientIPAddress = Environment.MachineName;
            clientIPAddress = Dns.GetHostName();
            clientIPAddress = SystemInformation.ComputerName;
            clientIPAddress = Environment.GetEnvironmentVariable("COMPUTERNAME");
            clientIPAddress = Dns.GetHostEntry("").HostName;
            clientIPAddress = Environment.GetEnvironmentVariable("USERDNSDOMAIN");
            clientIPAddress = Environment.GetEnvironmentVariable("USERDOMAIN");
            clientIPAddress = GetIPAddress(AddressFamily.InterNetwork);
            clientIPAddress = GetNetworkName();
            clientIPAddress = Environment.MachineName;

            Guid mysessionid = Guid.NewGuid();
            // A GUID string is 36 characters with four hyphens; removing them leaves 32 hex
            // digits.
            string mysession = mysessionid.ToString().Replace("-", "");
            mysession = ExtendConnectionString.MangleSessionID(mysession);

            try
            {

                PWConnectionStringMgr myConnectionStringMgr;

                myConnectionStringMgr = new PWConnectionStringMgr(mysession,
                   new CreateConnectionStringCallBack(BuildMyConnectionStrings),
                   clientIPAddress);




                StringBuilder sb1 = new StringBuilder();
                StringBuilder sb2 = new StringBuilder();
                // Each item yields both forms of one connection string, and they are collected one
                // per line in matching order.
                foreach (var item in myConnectionStringMgr)
                {
                    sb1.AppendLine(item.ConnectionString);
                    sb2.AppendLine(item.ConnectionStringDecoded);
                }
                Console.WriteLine("Encoded text:");
                Console.WriteLine(sb1);
                Console.WriteLine();
                Console.WriteLine("Decoded text");
                Console.WriteLine(sb2);
                Console.WriteLine();
                Console.WriteLine("Press a key...");
                // Waiting for a key keeps the console window open so the output can be read.
                Console.ReadKey();
            }
            catch (Exception ex)
            {

                if (ex != null)
                {
                    Console.Error.WriteLine(ex.Message);
                    // A nonzero exit code lets a calling script detect the failure, and the
                    // message goes to standard error rather than standard output.
                    Environment.ExitCode = 1;
                }
            }
        }

        private static string GetNetworkName()
        {
            string network = string.Empty;
            try
            {
                // Any failure here, such as a machine outside a domain, falls through to the WMI
                // workgroup lookup below.
                network = Domain.GetComputerDomain().Name;
            }
            catch
            {
                network = "UNKNOWN";
            }
            if (network == string.Empty || network == "UNKNOWN")
            {
                ManagementObjectSearcher s = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_ComputerSystem");
                foreach (ManagementObject o in s.Get())
                {
                    // A null WorkGroup keeps the current value, and the loop stops at the first
                    // result that is not "UNKNOWN".
                    network = (o["WorkGroup"] ?? network).ToString();
                    if (network != "UNKNOWN")
                    {

                        break;
                    }
                }
            }
            return network;
        }
        private static string GetIPAddress(AddressFamily ipVersion)
        {
            IPAddress[] adrList = Dns.GetHostAddresses(Dns.GetHostName());
            // Returns the first address of the requested family in the order DNS lists them, or
            // null when none match.
            IPAddress ipAdrr = adrList.FirstOrDefault(x => x.AddressFamily == ipVersion);
            return ipAdrr?.ToString();
        }

        /// <summary>
        /// This method builds our new style of connection strings
        /// </summary>
        public static void BuildMyConnectionStrings(string sessionID, ServerMapItem server, List<PWAbstractConnectionString> list)
        {
            // All four entries share this server and these credentials and differ only in name and
            // database. The first entry is named after the application ID.
            string servername = server.DbServer;
            string thislogin = server.TheU;
            string thispw = server.TheP;

            // Entries are appended to the caller's list, which is not cleared first.
            list.Add(new MSSqlConnectionString(AppID.MyAppId.ToString(), servername, "MyDatabase", thislogin, thispw, false, read: true, sessionID: sessionID, connEncodeType: ConnEncodeType.EncodeConnection));
            list.Add(new MSSqlConnectionString("Users", servername, "Users", thislogin, thispw, false, read: true, sessionID: sessionID, connEncodeType: ConnEncodeType.EncodeConnection));
            list.Add(new MSSqlConnectionString("Common", servername, "Common", thislogin, thispw, false, read: true, sessionID: sessionID, connEncodeType: ConnEncodeType.EncodeConnection));
            list.Add(new MSSqlConnectionString("Invoices", servername, "Invoices", thislogin, thispw, false, read: true, sessionID: sessionID, connEncodeType: ConnEncodeType.EncodeConnection));
        }
    }
}
