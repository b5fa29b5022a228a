/// <summary>
/// Each value is a distinct power of two, so requirements combine by bitwise OR; for example,
/// Score|Rock gives 10.
/// </summary>
public enum WinRequirement
{
	None = 1,
	Score = 2,
	Locked = 4,
	Rock = 8,
	Treasure1 = 16,
	Treasure2 = 32,
	Treasure3 = 64,
	FishBlue = 128,
	FishGreen = 256,
	FishPurple = 512,
	FishRed = 1024,
	FishWhite = 2048,
	FishYellow = 4096,
	CuttleFish = 8192,
	Bomb = 16384,
	Bubble = 32768,
	Clean = 65536,
	Insect = 131072,
	Virus = 262144,
	Brother = 524288,
	Invisible = 1048576,
	Pandora = 2097152,
	Last = 4194304
}
