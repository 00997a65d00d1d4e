namespace Commun.Global
{
	public class ConstsPaket
	{
		public class Type
		{
			/// <summary>
			/// None and Send share '\0', so a send type cannot be told apart from None by value.
			/// Answers use '$'.
			/// </summary>
			public const char None = '\0';
			public const char Send = '\0';
			public const char Ans = '$';
		}

		public class Name
		{
			public const string Cmd = "C";
			public const string Data = "D";
			public const string Status = "S";
			public const string Info = "I";
			public const string Buttons = "B";
			public const string X = "X";
		}

		/// <summary>
		/// Each command fits one byte. Values 9 to 14 are not defined.
		/// The numeric value of each entry is what goes on the wire after "V=".
		/// </summary>
		public enum EnumCmd : byte
		{
			None = 0,
			ResetHard = 1,
			ResetSoft = 2,
			Init = 3,
			Close = 4,
			Stop = 5,
			Start = 6,
			Check = 7,
			Info = 8,
			GetVlalue = 15,
			SetSpeed = 16,
			SetGain = 17,
			SetData = 18,
		}
	}
}
