/*
 * Shows a sprite loaded from Resources (folder + name, e.g. "Toys/" + a lowercased toy id, the path
 * ToyImageController uses) in its Image, and tints or hides that Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILoadSpriteFromResources : MonoBehaviour
{
    [SerializeField] private string folder = "Toys/";
    [SerializeField] private Image image;

    public void ShowSprite(string spriteName)
    {
        image.sprite = Resources.Load<Sprite>(folder + spriteName);
    }

    public void SetColor(Color color)
    {
        image.color = color;
    }

    public void SetEnabled(bool isEnabled)
    {
        image.enabled = isEnabled;
    }
}
