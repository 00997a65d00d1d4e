/*
 * Builds outgoing text packets in the string builder inherited from PaketToSendData. A header is
 * an optional address, an optional type character and the name, plus an ident number when IdentMax
 * is positive. The CreateSimplePaket overloads then add the command and data values and return the
 * same object so calls can be chained. End writes nothing, so these packets carry no checksum.
 * SendAndReceive passes the finished packet to CommunAppExt and returns its status as an int.
 * SendInQueue keeps a command together with its own copy of the parameters.
 */
using System.Linq;
using System.Net.Sockets;
using System.Windows;
using LibUsbDotNet;
using LibUsbDotNet.Main;
using System.Windows.Threading;
using System.Windows.Resources;
using Commun.Global;
using Commun.AppExt;

namespace Commun.Protocols.TextTypeA
{
  public class PaketToSendTypeNameData : PaketToSendData
  {

    public virtual void BeginName(string paketName)
    {
      BeginTypeName('\0', paketName);
    }
    public virtual void BeginTypeName(char paketType, string paketName)
    {
      Begin();
      // A type of '\0' means no type character, which is how BeginName reaches this method.
      if (paketType != '\0')
        sb.Append(paketType);
      sb.Append(paketName);
      if (IdentMax > 0)
      {
        // An ident of 0 is raised to 1 before it is written, so with IdentMax 5 and ident 0 the
        // header gets "1" after the name.
        if (ident == 0)
          ident++;
        sb.Append(ident.ToString());
      }
      numberBefore = false; // nombre doit être signalé par un caractère avant
    }

    public override void End()
    {
      //no checksum
    }
  }

  public class PaketToSendAdrTypeNameData : PaketToSendTypeNameData
  {
    public virtual void BeginAdrName(byte adr, string paketName)
    {
      // The address is written as decimal digits, for example adr 12 adds "12", before the name
      // part is built.
      sb.Append(adr.ToString());
      BeginName(paketName);
      numberBefore = false; // nombre doit être signalé par un caractère avant
    }
    public virtual void BeginAdrTypeName(byte adr, char paketType, string paketName)
    {
      sb.Append(adr.ToString());
      BeginTypeName(paketType, paketName);
      numberBefore = false; // nombre doit être signalé par un caractère avant
    }
  }
  public class PaketToSend : PaketToSendAdrTypeNameData
  {
    public PaketToSend CreateSimplePaket(string paketName, int cmd)
    {
      BeginName(paketName);
      // A lone command is sent as the data named "V".
      AddDataNameAndValues("V", cmd);
      return this;
    }
    public PaketToSend CreateSimplePaket(string paketName, int cmd, params int[] dataValues)
    {
      BeginName(paketName);
      AddCmdAndData(cmd, dataValues);
      return this;
    }
    public PaketToSend CreateSimplePaket(string paketName, int cmd, params string[] dataValues)
    {
      BeginName(paketName);
      AddCmdAndData(cmd, dataValues);
      return this;
    }
    public PaketToSend CreateSimplePaket(string paketName, string dataName, params int[] dataValues)
    {
      BeginName(paketName);
      AddDataNameAndValues(dataName, dataValues);
      return this;
    }
    public PaketToSend CreateSimplePaket(char paketType, string paketName, string dataName, params int[] dataValues)
    {
      BeginTypeName(paketType, paketName);
      AddDataNameAndValues(dataName, dataValues);
      return this;
    }
    /// <summary>
    /// Sends this packet and waits for the answer through CommunAppExt, whose link is port
    /// (CommunAppExt.comPortWork); returns an EnumSendEndRecvStatus as int.
    /// </summary>
    public int SendAndReceive(ProtocolTextTypeAMain port, out PaketToReceive pktToRcv, int recvFlags)
    {
      // The out value starts as null so the by-ref argument given to CommunAppExt is defined.
      pktToRcv = null;
      return (int)CommunAppExt.SendAndReceive(this, ref pktToRcv, (CommunAppExtConsts.EnumRecv)recvFlags);
    }
  }

  public class SendInQueue
  {
    public ConstsPaket.EnumCmd cmd = ConstsPaket.EnumCmd.None;
    public object[] param = null;
    public SendInQueue(ConstsPaket.EnumCmd cmdIn, object[] paramIn)
    {
      Set(cmdIn, paramIn);
    }
    public void Set(ConstsPaket.EnumCmd cmdIn, object[] paramIn)
    {
      cmd = cmdIn;
      // A null paramIn leaves param as it was, which is null for a new instance.
      if (paramIn != null)
      {
        // Copying into a new array means later changes to the caller's array do not alter the
        // queued parameters.
        param = new object[paramIn.Length];
        for (int i = 0; i < paramIn.Length; i++)
          param[i] = paramIn[i];
      }
    }

  }

}
