// Stand-in for 2D Toolkit (tk2d), a renderer: text meshes, sprites and the scrollbar only hold their
// values; nothing is drawn.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text { get; set; }
	public Color color { get; set; } = Color.white;

	public void Commit()
	{
	}
}

public class tk2dSprite : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value { get; set; }
}
