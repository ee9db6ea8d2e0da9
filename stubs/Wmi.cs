// A plain stand-in for WMI (System.Management), a Windows host service that Mono does not
// implement. It holds only the members Program calls, and answers Win32_ComputerSystem's
// WorkGroup with the domain name that the framework reports for this machine.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectSearcher
    {
        public ManagementObjectSearcher(string scope, string queryString)
        {
        }

        public IEnumerable<ManagementObject> Get()
        {
            yield return new ManagementObject();
        }
    }

    public class ManagementObject
    {
        public object this[string propertyName]
        {
            get
            {
                return propertyName == "WorkGroup" ? Environment.UserDomainName : null;
            }
        }
    }
}
