// Stand-ins for the two 2D Toolkit classes that this game uses: a sprite's colour and a button
// that can be switched on. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	/// <summary>Not clamped: scripts may push alpha past 1.</summary>
	public Color color = new Color(1, 1, 1, 1);
}

public class tk2dButton : MonoBehaviour
{
}
