// The start: the editorHUB scene.
using UnityEngine;

static partial class Scenes
{
	static void EditorHUB() { Camera(); }
}
