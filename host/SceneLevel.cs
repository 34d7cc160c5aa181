// The start: the levelSelect and levelHUB scenes, and the prefabs a level instantiates.
using UnityEngine;

static partial class Scenes
{
	static void LevelSelect() { Camera(); }
	static void LevelHUB() { Camera(); }
}
