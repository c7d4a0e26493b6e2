/*
 * Serves the list of open payroll paths to local clients over TCP on the loopback port. Start
 * binds the listener and runs ConnectionWorker on its own thread. Each accepted connection
 * receives the list joined by "|" and is then closed, which is what ends the client's read loop.
 * Stop halts the listener, which makes the blocked accept throw so the worker exits, and then
 * joins the thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Belvovan.BrightPay.Cloud.Common;
using Belvovan.BrightPay.Cloud.Common.Services;

namespace Belvovan.BrightPay.Cloud.Client.PayrollRequests
{
  public class OpenPayrollService
  {
    public const int OpenPayrollPort = 1511;
    public const string PayrollSeperator = "|";

    public delegate List<string> GetOpenPayrollsDelegate();
    /// <summary>
    /// Invoked on the listener thread for every connection; when it is null, an empty string is
    /// sent.
    /// </summary>
    public GetOpenPayrollsDelegate OpenPayrollsCallback;

    TcpListener listener = null;
    Thread listenerThread = null;


    public void Start()
    {
      listener = new TcpListener(new IPEndPoint(IPAddress.Loopback, OpenPayrollPort));
      listener.Start();
      listenerThread = new Thread(ConnectionWorker);
      listenerThread.Start();
    }

    public void Stop()
    {
      if (listener != null)
      {
        try { listener.Stop(); }
        catch { }       
      }
      if (listenerThread != null)
      {
        try { listenerThread.Join(); }
        catch { }        
      }
    }

    private void ConnectionWorker()
    {
      try
      {
        while (true)
        {
          // A failure from AcceptTcpClient, including the one caused by Stop, ends the loop and
          // the thread.
          try
          {
            TcpClient client = listener.AcceptTcpClient();
            try
            {
              // Errors while serving one client are ignored, and the loop goes on to the next
              // connection.
              try
              {
                Console.WriteLine("Connection accepted");
                NetworkStream stream = client.GetStream();
                string sPayrollList = GetOpenPayrolls();
                byte[] buffer = TextService.GetBytes(sPayrollList);
                stream.Write(buffer, 0, buffer.Length);
                stream.Flush();
                client.Close();
                Console.WriteLine("Connection closed");
              }
              catch (Exception) { }
            }
            finally { try { client.Close(); } catch { } }
          }
          catch (Exception) { break; }
        }
      }
      catch (Exception) { }
    }

    private string GetOpenPayrolls()
    {
      List<string> openPayrolls = null;
      if (OpenPayrollsCallback != null)
      {
        openPayrolls = OpenPayrollsCallback();
      }
      else openPayrolls = new List<string>();
      return string.Join(PayrollSeperator, openPayrolls);
    }
  }
}
