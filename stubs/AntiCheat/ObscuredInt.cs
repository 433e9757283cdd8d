// Small working replacement for the anti-cheat plug-in's obscured types: an int kept XOR-ed with a per-value key.

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt
	{
		private static readonly System.Random keys = new System.Random();
		private int key;
		private int hiddenValue;

		private ObscuredInt(int value)
		{
			key = keys.Next();
			hiddenValue = value ^ key;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.hiddenValue ^ value.key;
		}

		public override string ToString()
		{
			return ((int)this).ToString();
		}
	}
}
