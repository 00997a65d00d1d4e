/*
 * Declares the shared protocol status enumeration with values None and OK.
 */
namespace Commun.Protocols.Base
{
  public class ConstsProtocol
  {

    public enum EnumStatus { None, OK};
    

  }
}
