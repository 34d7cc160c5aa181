// The start: the Menu scene.
using UnityEngine;

static partial class Scenes
{
	static void Menu() { Camera(); }
}
