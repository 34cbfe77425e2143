// Stand-in for the 2D Toolkit plug-in: a sprite that remembers which frame it shows, and a clipped sprite.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public int spriteId;
    public string spriteName = "";
    public Color color = Color.white;
    public Vector3 scale = Vector3.one;
    public void SetSprite(int id) { spriteId = id; spriteName = id.ToString(); }
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dClippedSprite : MonoBehaviour
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}
