using UnityEngine;
using UnityEngine.UI;

public class BGLoader : MonoBehaviour
{
    public TextAsset imageAsset;

    // Start is called before the first frame update
    void Start()
    {
        // The 2x2 size is a placeholder; LoadImage resizes it to the decoded image.
        Texture2D tex = new Texture2D(2, 2);

        tex.LoadImage(imageAsset.bytes); //..this will auto-resize the texture dimensions.

        // The sprite covers the whole texture with a centred pivot.
        this.GetComponent<SpriteRenderer>().sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
    }
}
