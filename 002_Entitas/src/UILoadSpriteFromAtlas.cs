/*
 * Shows the sprite of the given name from its SpriteAtlas in its Image; with no atlas set, the
 * sprite is loaded from Resources under that name.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class UILoadSpriteFromAtlas : MonoBehaviour
{
    [SerializeField] private SpriteAtlas atlas;
    [SerializeField] private Image image;

    public void ShowSprite(string spriteName)
    {
        image.sprite = atlas != null ? atlas.GetSprite(spriteName) : Resources.Load<Sprite>(spriteName);
    }
}
