/*
 * Reports the local machine's identity: GetMAC reads the MAC address of an IP-enabled network
 * adapter through WMI, and GetIP resolves the host name through DNS and picks one of its
 * addresses. The two methods share no state.
 */
using System;
using System.Management;
using System.Net;
using System.Net.Sockets;

namespace DirectoryDownload
{
    internal class Common
    {
        /// <summary>
        /// 取得网卡MAC
        /// </summary>
        /// <returns></returns>
        public string GetMAC()
        {
            try
            {
                string mac="";
                //用wql语言访问本地计算机
                ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
                ManagementObjectCollection moc = mc.GetInstances();
                // The loop stops at the first adapter with IPEnabled true, so the result follows
                // WMI's enumeration order. If no adapter qualifies, mac stays empty.
                foreach (ManagementObject mo in moc)
                {
                    //判断该对象是否是IP设置对象
                    if ((bool)mo["IPEnabled"] == true)
                    {
                        mac = mo["MacAddress"].ToString();
                        mo.Dispose();
                        break;
                    }
                }
                //释放资源
                moc = null;
                mc = null;
                return mac;
            }
            catch
            {
                // Any WMI failure returns this marker text instead of an exception.
                return "unknow";
            }
        }
 
        /// <summary>
        /// 获取本机IP
        /// </summary>
        /// <returns></returns>
        public string GetIP()
        {
            IPHostEntry IpEntry = Dns.GetHostEntry(Dns.GetHostName());
            // The first IPv4 address is preferred. Otherwise the first address of any family is
            // used, and an empty list makes the index throw.
            string IpAddr = (Array.Find(IpEntry.AddressList, a => a.AddressFamily == AddressFamily.InterNetwork) ?? IpEntry.AddressList[0]).ToString();
            return IpAddr;
        }
    }
}
