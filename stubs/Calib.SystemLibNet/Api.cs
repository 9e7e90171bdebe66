// Stand-in for the terminal's device API (Calib.SystemLibNet), which only exists on the device.
// It holds the keyboard driver's state in memory for the life of the process and answers -1 for
// success, as the device does. Only the members that KeybdEdit calls are here.
using System.Collections.Generic;

namespace Calib.SystemLibNet
{
	public static class Api
	{
		private const int Success = -1;
		private const int Failure = 0;
		private const int ModelId = 1;
		private const int ModelFamily = 0;
		private const int ModelPlatform = 1;

		// NUM | ALPHA | ALPHAS
		private static int enableKeyMode = 25;
		private static int fnKeyOperation = 0;
		private static bool fnKeyLock = false;
		private static bool userDefineKeyState = false;
		private static int cpuMode = 0;
		private static Dictionary<KeyValuePair<short, int>, int[]> userDefineKeys =
			new Dictionary<KeyValuePair<short, int>, int[]>();

		// Virtual key of each key id's default definition; ids missing here have none.
		private static readonly Dictionary<int, int> defaultKeys = new Dictionary<int, int>
		{
			{ 0, 0x2D },	// left trigger: Insert
			{ 1, 0x13 },	// right trigger: Pause
			{ 2, 0x25 },	// left
			{ 3, 0x27 },	// right
			{ 5, 0x0D },	// enter
			{ 6, 0x30 }, { 7, 0x31 }, { 8, 0x32 }, { 9, 0x33 }, { 10, 0x34 },
			{ 11, 0x35 }, { 12, 0x36 }, { 13, 0x37 }, { 14, 0x38 }, { 15, 0x39 },
			{ 18, 0x26 },	// up
			{ 19, 0x28 },	// down
			{ 20, 0x70 }, { 21, 0x71 }, { 22, 0x72 }, { 23, 0x73 },
			{ 24, 0x74 }, { 25, 0x75 }, { 26, 0x76 }, { 27, 0x77 },
			{ 30, 0x08 },	// backspace
			{ 33, 0x91 },	// center trigger: Scroll Lock
			{ 37, 0x78 }, { 38, 0x79 }, { 39, 0x7A }, { 40, 0x7B },
		};

		public static int SysGetEnableKeyMode()
		{
			return enableKeyMode;
		}

		public static int SysSetEnableKeyMode(int mode)
		{
			enableKeyMode = mode;
			return Success;
		}

		public static int SysGetFnKeyOperation()
		{
			return fnKeyOperation;
		}

		public static int SysSetFnKeyOperation(int operation)
		{
			fnKeyOperation = operation;
			return Success;
		}

		public static int SysGetFnKeyLock()
		{
			return fnKeyLock ? Success : Failure;
		}

		public static int SysSetFnKeyLock(bool locked)
		{
			fnKeyLock = locked;
			return Success;
		}

		public static int SysGetUserDefineKey(short mode, int id, int[] buffer)
		{
			int[] stored;
			if (!userDefineKeys.TryGetValue(new KeyValuePair<short, int>(mode, id), out stored))
				return Failure;
			stored.CopyTo(buffer, 0);
			return Success;
		}

		public static int SysSetUserDefineKey(short mode, int id, int[] buffer)
		{
			userDefineKeys[new KeyValuePair<short, int>(mode, id)] = (int[])buffer.Clone();
			return Success;
		}

		public static int SysDeleteUserDefineKeyEx(short mode, int id)
		{
			userDefineKeys.Remove(new KeyValuePair<short, int>(mode, id));
			return Success;
		}

		public static int SysSetUserDefineKeyState(bool enable)
		{
			userDefineKeyState = enable;
			return Success;
		}

		public static int SysGetUserDefineKeyState()
		{
			return userDefineKeyState ? Success : Failure;
		}

		public static int SysGetDefaultKey(int id, int[] buffer)
		{
			int virtualKey;
			if (!defaultKeys.TryGetValue(id, out virtualKey))
				return Failure;
			buffer[0] = virtualKey;
			return Success;
		}

		public static int SysGetModelName(ref int id, ref int family, ref int platform)
		{
			id = ModelId;
			family = ModelFamily;
			platform = ModelPlatform;
			return Success;
		}

		public static int SysGetCPUMode(ref int mode)
		{
			mode = cpuMode;
			return Success;
		}

		public static int SysSetCPUMode(int mode)
		{
			cpuMode = mode;
			return Success;
		}

		public static int SysPlayBuzzer(int pattern, int frequency, int volume)
		{
			return Success;
		}
	}
}
