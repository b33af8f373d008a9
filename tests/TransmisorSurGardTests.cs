/*
 * Checks the transmitter's event and heartbeat formats, link supervision timing and serial line
 * settings.
 */
using System.IO.Ports;
using Xunit;
using TausendIp_000000;
public class TransmisorSurGardTests {
  [Fact]
  public void eventMessage() {
    var t=new TransmisorSurGard{rec=1};
    var ev=new TausendIpEvent{account=1234,type=1,code=121,part=1,zone=1};
    // With rec 1, account 1234 and code 121 appear in fixed positions; type 1 puts 'E' at index
    // 11.
    Assert.Equal("5011 181234E12101001\x14",t.genEvent(ev));
    ev.type=3;
    Assert.Equal('R',t.genEvent(ev)[11]);
  }
  [Fact]
  public void linkSupervision() {
    var t=new TransmisorSurGard();
    Assert.Equal("1041           @    \x14",t.genHeartBeat());
    // A NAK leaves the link down; an ACK sets ok and change.
    t.procRx(new[]{'\x15'},1);
    Assert.False(t.ok);
    t.procRx(new[]{'\x06'},1);
    Assert.True(t.ok&&t.change);
    t.change=false;
    t.genHeartBeat();
    // Ten ticks after a heartbeat with no reply mark the link down.
    for (int i=0;i<10;i++) t.ticProcess();
    Assert.True(!t.ok&&t.change);
    // The next heartbeat is requested on tick 160, not before.
    for (int i=0;i<149;i++) t.ticProcess();
    Assert.False(t.heartBeatRequest);
    t.ticProcess();
    Assert.True(t.heartBeatRequest);
  }
  [Fact]
  public void lineSettings() {
    var t=new TransmisorSurGard();
    Assert.Equal(("COM3",9600,8,Parity.None,StopBits.One),(t.getPortName(),t.getBaudRate(),t.getDataBits(),t.getParity(),t.getStopBits()));
    // Parity 2 maps to Odd and stop 1 to Two.
    t.parity=2;
    t.stop=1;
    Assert.Equal((Parity.Odd,StopBits.Two),(t.getParity(),t.getStopBits()));
  }
}
