// Small working replacement for the anti-cheat plug-in's obscured types: a bool kept XOR-ed with a per-value key.

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredBool
	{
		private static readonly System.Random keys = new System.Random();
		private int key;
		private int hiddenValue;

		private ObscuredBool(bool value)
		{
			key = keys.Next();
			hiddenValue = (value ? 1 : 0) ^ key;
		}

		public static implicit operator ObscuredBool(bool value)
		{
			return new ObscuredBool(value);
		}

		public static implicit operator bool(ObscuredBool value)
		{
			return (value.hiddenValue ^ value.key) == 1;
		}
	}
}
