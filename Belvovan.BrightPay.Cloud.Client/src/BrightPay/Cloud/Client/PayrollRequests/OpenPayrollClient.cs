/*
 * Asks a local OpenPayrollService on the loopback port which payroll database paths are open. It
 * reads the "|"-separated reply until the service closes the connection. A failure to connect is
 * treated as no open payrolls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net.Sockets;
using System.Net;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client.PayrollRequests
{
  public static class OpenPayrollClient
  {
    public static bool IsPayrollOpen(string sDbFilePath)
    {
      byte[] buffer = new byte[8192];
      // Only the queried path is lowercased, so a match needs the service to send lowercase paths;
      // "C:\Pay\A.bp" is compared as "c:\pay\a.bp".
      string sNormalizedPath = sDbFilePath.ToLower();
      int iBufferOffset = 0;

      using (TcpClient client = new TcpClient())
      {
        try
        {
          client.Connect(new IPEndPoint(IPAddress.Loopback, OpenPayrollService.OpenPayrollPort));
        }
        catch { return false; }
        NetworkStream stream = client.GetStream();
        stream.ReadTimeout = 300000;// 5 minutes
        // Reads until the service closes the connection or the buffer is full.
        int iBytesRead;
        while ((iBytesRead = stream.Read(buffer, iBufferOffset, buffer.Length - iBufferOffset)) > 0)
        {
          iBufferOffset += iBytesRead;
        }
        
      }
      // Only the bytes actually read are decoded; a reply longer than 8192 bytes is cut off at the
      // buffer size.
      string sPayrollList = TextService.GetString(buffer, iBufferOffset);
      List<string> openPayrolls = sPayrollList.Split(OpenPayrollService.PayrollSeperator[0]).ToList();
      return openPayrolls.Contains(sNormalizedPath);
    }

    public static List<string> GetOpenPayrollDbPaths()
    {
      byte[] buffer = new byte[1024 * 8];
      int iBufferOffset = 0;
      using (TcpClient client = new TcpClient())
      {
        try
        {
          client.Connect(new IPEndPoint(IPAddress.Loopback, OpenPayrollService.OpenPayrollPort));
        }
        catch { return new List<string>(); }
        NetworkStream stream = client.GetStream();
        stream.ReadTimeout = 300000;// 5 minutes

        int iBytesRead;
        while ((iBytesRead = stream.Read(buffer, iBufferOffset, buffer.Length - iBufferOffset)) > 0)
        {
          iBufferOffset += iBytesRead;
        }

      }
      string sPayrollList = TextService.GetString(buffer, iBufferOffset);
      // An empty reply splits into a list that holds one empty string.
      return sPayrollList.Split(OpenPayrollService.PayrollSeperator[0]).ToList();
    }
  }
}
