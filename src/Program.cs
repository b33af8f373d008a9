/*
 * Reads name=value arguments into the transmitter's integer fields and opens the serial port with
 * its line settings. A timer runs every 100 ms and, under a lock, feeds received characters in,
 * advances supervision, sends any requested heartbeat and prints link changes. Each console line
 * of five integers is sent as an event.
 */
using System;
using System.IO.Ports;
using System.Threading;
namespace TausendIp_000000 {
  class Program {
    static void Main(string[] args) {
      var t=new TransmisorSurGard();
      foreach (var a in args)
        t.GetType().GetField(a.Split('=')[0]).SetValue(t,int.Parse(a.Split('=')[1]));
      var sp=new SerialPort(t.getPortName(),t.getBaudRate(),t.getParity(),t.getDataBits(),t.getStopBits());
      sp.Open();
      var rx=new char[256];
      // Starts at once, then every 100 ms; the using keeps the timer alive until input ends.
      using var tic=new Timer(o => {
        lock (t) {
          // Passes a count of 0 when nothing is pending, so Read never blocks the tick.
          t.procRx(rx,sp.BytesToRead>0?sp.Read(rx,0,rx.Length):0);
          t.ticProcess();
          if (t.heartBeatRequest) sp.Write(t.genHeartBeat());
          if (t.change) Console.WriteLine("link "+(t.ok?"ok":"down"));
          // Clearing the flag prints each transition once.
          t.change=false;
        }
      },null,0,100);
      for (string s;(s=Console.ReadLine())!=null;) {
        int[] n=null;
        // Any non-integer word leaves n null, so the usage line is printed.
        try { n=Array.ConvertAll(s.Split(' '),int.Parse); } catch {}
        if (n?.Length==5)
          lock (t) sp.Write(t.genEvent(new TausendIpEvent{account=n[0],type=n[1],code=n[2],part=n[3],zone=n[4]}));
        else
          Console.WriteLine("account type code part zone");
      }
    }
  }
}
