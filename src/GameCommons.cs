/*
 * Enumerations of power-up kinds, sound bank entries and star kinds.
 */
using UnityEngine;

public enum PowerUpType
{
	BigDestruction,
	FasterWorms,
	SlowerSpawns
}

public enum SoundBank
{
	TextFlyIn
}

public enum StarType
{
	AllSave,
	Done,
	GoldStone
}
