// The start: the store, part of the Menu scene.
using UnityEngine;

static partial class Scenes
{
	static void Store() { }
}
