/*
 * Shows a toy's picture by loading a sprite from Resources under "Toys/" plus the lowercased toy
 * id. The string overload looks the toy up by id first.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class ToyImageController : MonoBehaviour
{
    [SerializeField]
    private SpriteAtlas toyAtlas;
    [SerializeField]
    private Image toyImage;

    public void Init(Toy toy)
    {
        toyImage.sprite = Resources.Load<Sprite>("Toys/" + toy.id.ToLower());
    }

    public void Init(string toyId)
    {
        Init(ToyManager.Instance.GetToy(toyId));
    }
}
