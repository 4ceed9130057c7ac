/*
 * Reads identifying details of the local Windows machine: a network adapter's MAC address through
 * WMI, and an IPv4 address that prefers adapters that are up and have a default gateway. The two
 * methods share no state, so they can be called in any order. GetMAC turns every failure into a
 * fixed fallback string. GetIP lets DNS and network exceptions reach the caller.
 */
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace DordaVik.Common
{
    internal class ComputerInfo
    {
        /// <summary>
        /// 获取MAC物理信息
        /// </summary>
        /// <returns>物理信息</returns>
        public string GetMAC()
        {
            try
            {
                string macAddress = "";
                //创建System.Management命名空间下的ManagementClass类的实例,该类代表了Windows管理规范（WMI）的管理操作。
                ManagementClass managementClass = new ManagementClass("Win32_NetworkAdapterConfiguration");
                //返回一个ManagementObjectCollection类的集合指,包含表示WMI集合的托管对象的System.Management.ManagementObject实例
                ManagementObjectCollection managementObjectCollection = managementClass.GetInstances();

                foreach (ManagementObject managementObject in managementObjectCollection)//foreach循环来逐条查询数据
                {
                    // Only the first adapter whose IPEnabled value is true is used. If none
                    // qualifies, the empty string set above is returned. The cast assumes the
                    // value is a non-null bool, and a failed cast lands in the catch.
                    if ((bool)managementObject["IPEnabled"])//读取bool值，由于开启了IP,则开启网卡数为真（暂不清楚具体含义）
                    {
                        macAddress = managementObject["MacAddress"].ToString();//读取结果
                        managementObject.Dispose();//清空内存
                        break;
                    }
                }
                managementObjectCollection = null;//清空
                managementClass = null;
                return macAddress;

            }
            catch
            {
                // Any WMI or cast failure returns this fixed text instead of throwing, so callers
                // can only tell it from a real address by its value.
                return "unknow";
            }
        }

        /// <summary>
        /// 获取本机的默认出口IP地址
        /// 同一台主机可以配置多个IP地址，通过GetHostAddresses根据主机名（本机）一次性读出来
        /// Vmwarm网卡是虚拟化出来的网卡，TCP/IP协议下的地址与本机网卡的地址一样
        /// </summary>
        /// <returns>IP地址，取有默认网关的网卡上的IPv4地址（都没有网关时取地址列表中的第一个IPv4地址）</returns>
        public string GetIP()
        {
            //创建会话端点实例
            //会话端点代表用于 TCP 连接的主机的网络标识， 可以使用 IP 地址或主机名标识主机。
            IPHostEntry localhost = Dns.GetHostEntry(Dns.GetHostName());//读取对应域名的会话端点
            //取有默认网关的网卡（默认出口）上的IPv4地址作为本地Ip地址，都没有网关时取地址列表中的第一个IPv4地址（没有IPv4地址时取第一项）
            IPAddress ip = NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up && n.GetIPProperties().GatewayAddresses.Count > 0)
                .SelectMany(n => n.GetIPProperties().UnicastAddresses.Select(u => u.Address)).Concat(localhost.AddressList)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            string localIp = (ip ?? localhost.AddressList[0]).ToString();
            return localIp;
        }
    }
}
