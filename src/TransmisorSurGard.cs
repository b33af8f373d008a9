/*
 * Derives serial-port settings from index fields, builds outgoing heartbeat and event message
 * strings, and tracks whether the link is acknowledged. Each send arms a 10-tick acknowledgement
 * wait and a 600-tick heartbeat countdown; ticProcess advances both timers, and procRx clears the
 * wait when a reply arrives. The change flag marks each flip of ok for the caller to consume.
 */
using System.IO.Ports;
namespace TausendIp_000000 {
  class TransmisorSurGard {
    public int port=3;
    public int baud=5;
    public int format=3;
    public int parity=0;
    public int rec=4;
    public int line=1;
    public int stop=0;
    public bool ok=false;
    public bool change=false;
    int heartbeatTimer;
    int ackTimer;
    public bool heartBeatRequest=false;

    /// <summary>
    /// baud and format index these arrays, so baud=5 gives 9600 and format=3 gives 8; an index
    /// outside the array throws.
    /// </summary>
    int[] baudRates={300,600,1200,2400,4800,9600,19200,38400};
    int[] dataBits={5,6,7,8};
    public int getBaudRate() { return baudRates[baud]; }
    public int getDataBits() { return dataBits[format]; }
    public Parity getParity() {
      switch (parity) { case 0: return Parity.None;case 1: return Parity.Even;case 2: return Parity.Odd; }
      return Parity.None;
    }
    public StopBits getStopBits() {
      switch (stop) { case 0: return StopBits.One; case 1: return StopBits.Two;  }
      return StopBits.One;
    }
    public string getPortName() {
      return "COM"+port;
    }
    public void ticProcess() {
      if (ackTimer>0) {
        ackTimer--;
        // With no acknowledgement within 10 ticks, ok drops and the next heartbeat comes after 150
        // ticks instead of 600.
        if (ackTimer==0) {
          if (ok)
            change=true;
          ok=false;
          heartbeatTimer=150;
        }
      }
      if (heartbeatTimer>0) heartbeatTimer--;
      else heartBeatRequest=true;
    }
    string recId() {
      // rec=4 and line=1 give "041".
      return rec.ToString("00")+line.ToString("0");
    }
    public string genHeartBeat() {
      heartBeatRequest=false;
      ackTimer=10;
      heartbeatTimer=600;
      return "1"+recId()+"           @    \x14";
    }
    public string genEvent(TausendIpEvent ev) {
      string e="5"+recId()+" 18"+ev.account.ToString("0000");
      if (ev.type==1)
        e+="E";
      else
        e+="R";
      e+=ev.code.ToString("000")+ev.part.ToString("00");
      e+=ev.zone.ToString("000")+"\x14";
      ackTimer=10;
      heartbeatTimer=600;
      return e;
    }
    public void procRx(char[] data,int n) {
      // Only a first byte of 6, the ASCII ACK code, counts as an acknowledgement.
      if ((n>0)&&(data[0]==6)) {
        if (!ok)
          change=true;
        ok=true;
        ackTimer=0;
      }
    }
  }
}
