/*
 * Holds shared enums for receive modes and protocol states, plus delegate types for received
 * packets as a byte buffer with a count, or as a string.
 */
namespace Commun.Global
{
	public class ConstsGlobal
	{
		public enum EnumReceiveType
		{
			ByCheck,
			ByOneTimer,
			ByOneThreat,
			ByThreeThreats,
		}

		public enum EnumProtocolState
		{
			None,
			PaketReady,
			PaketError,
			CommunError,
		}

		public delegate void PaketReceivedBytes(byte[] paketBytesOut, int paketBytesCount);
		public delegate void PaketReceivedString(string paketStrOut);
	}
}
