/*
 * Piece kinds: six colours take 0 to 5, and special kinds follow from Lock at 6.
 */
using UnityEngine;

public enum PieceType
{
	Blue = 0,
	Green,
	Purple,
	Red,
	White,
	Yellow,
	Lock,
	Rock,
	Treasure,
	CuttleFish,
	Bomb,
	Bubble,
	Insect,
	Virus,
	Brother,
	Invisible,
	Pandora,
	Clean
}
