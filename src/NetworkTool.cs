/*
 * Reports connectivity in two ways: the platform's reachability mapped to NetState, and a live
 * ping to a fixed host.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

public class NetworkTool
{
    /// <summary>
    /// 检查网络服务
    /// </summary>
    public static NetState CheckNetState()
    {
        switch (Application.internetReachability)
        {
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                return NetState.WifiOrLine;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                return NetState.Mobile;
            default:
                // NotReachable and any other value map to None.
                return NetState.None;
        }
    }

    /// <summary>
    /// 检查是否连接到internet
    /// </summary>
    /// <returns></returns>
    public static bool CheckIsConnectNet()
    {
        try
        {
            using var ping = new System.Net.NetworkInformation.Ping();
            // Waits up to 3000 ms; a timeout, a failed reply and an exception all give false, and
            // the call blocks its thread until then.
            var pingReply = ping.Send("www.baidu.com", 3000);
            if (pingReply!=null && pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
            {
                return true;
            }

            return false;
        }
        catch (Exception ex)
        {
            Debug.Log("net connect error"+ex.Message);
            return false;
        }
        
    }
}
