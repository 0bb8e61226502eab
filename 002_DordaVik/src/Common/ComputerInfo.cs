/*
 * Reports the local machine's MAC address through WMI and its IP address through DNS.
 */
using System.Net;
using System.Net.NetworkInformation;


namespace DordaVik.Common
{
    class ComputerInfo
    {
        public string GetMAC()
        {
            try
            {
                string macAddress = "";
                System.Management.ManagementClass mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
                System.Management.ManagementObjectCollection moc = mc.GetInstances();
                foreach (System.Management.ManagementObject mo in moc)
                {
                    // Only the first adapter with IP enabled is used. If none qualifies the result
                    // is an empty string, while any WMI error yields "unknow".
                    if ((bool)mo["IPEnabled"])
                    {
                        macAddress = mo["MacAddress"].ToString();
                        mo.Dispose();
                        break;
                    }

                }
                moc = null;
                mc = null;

                return macAddress;
            }
            catch
            {
                return "unknow";
            }
        }

        public string GetIP()
        {

            IPHostEntry IpEntry = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            // Prefers the first IPv4 address of the host entry and falls back to the first address
            // of any family. An empty address list or a DNS failure throws to the caller.
            return (System.Array.Find(IpEntry.AddressList, a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) ?? IpEntry.AddressList[0]).ToString();
        }
    }

}
