/*
 * Holds the five integer values that make up one alarm event.
 */
namespace TausendIp_000000 {
  class TausendIpEvent {
    public int account,type,code,part,zone;
  }
}
