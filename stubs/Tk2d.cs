// Stand-in for 2D Toolkit (tk2d): sprites, text meshes, clipped sprites and UI items. Art is a blank placeholder.
using UnityEngine;

[System.Serializable]
public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteDefinition CurrentSprite = new tk2dSpriteDefinition();
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	// Sprites are named, not drawn: the name is all there is to show.
	public void SetSprite(string name)
	{
		CurrentSprite = new tk2dSpriteDefinition { name = name };
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dClippedSprite : tk2dBaseSprite
{
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	// There is no mesh to rebuild: the text shows as set.
	public void Commit()
	{
	}
}

public class tk2dUIItem : MonoBehaviour
{
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public float ContentLength;
}
