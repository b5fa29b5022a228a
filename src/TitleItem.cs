/*
 * Item titles indexed from FishHook at 0 up to PandoraBox at 24.
 */
using UnityEngine;

public enum TitleItem
{
	/// <summary>
	/// An explicit -1 keeps None outside the 0-based range of real entries.
	/// </summary>
	None = -1,
	FishHook = 0,
	Bait,
	TimeAdder,
	Potions,
	RedHeart,
	Demond,
	Caution,
	SkillFrost,
	SkillFire,
	SkillSlash,
	FishHor,
	FishLight,
	FishColor,
	Ice,
	Rock,
	Treasure,
	CuttleFish,
	BombFish,
	BubbleFish,
	Clean,
	InsectFish,
	VirusFish,
	BrotherFish,
	InvisbleFish,
	PandoraBox
}
