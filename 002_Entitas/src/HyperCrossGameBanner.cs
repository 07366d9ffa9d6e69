/*
 * Shows a game's social image on an Image. Assigning game triggers Refresh, which downloads the
 * picture and swaps the sprite, freeing the previously downloaded one.
 */
using UnityEngine;
using RensaVia.CrossPromotion;
using UnityEngine.UI;
using System.Collections;

[RequireComponent( typeof( Image ) )]
public class HyperCrossGameBanner : MonoBehaviour
{
    private Image _image;
    /// <summary>
    /// Lazily resolves the Image on this object; assigning one also redraws the current game.
    /// </summary>
    public Image image {
        get {
            if (_image == null) {
                _image = GetComponent<Image>();
            }
            return _image;
        }
        set {
            _image = value;
            Refresh();
        }
    }

    private HyperGame _game;
    public HyperGame game {
        get{
            return _game;
        }
        set {
            _game = value;
            Refresh();
        }
    }

    private Sprite downloadedSprite;

    private void Awake()
    {
        Refresh();
    }

    /// <summary>
    /// With no game yet, asks the shared HyperCrossActions to refresh; this assumes its instance
    /// exists.
    /// </summary>
    private void OnEnable()
    {
        if (game == null)
        {
            HyperCrossActions.instance.Refresh();
        }
    }

    public void Refresh()
    {
        if(game == null)
            return;

        SetPicture(game.socialImage, true);
    }

    public void SetPicture(string path, bool isExternal)
    {
        if(!isExternal)
        {
            Sprite logo = Resources.Load(path, typeof(Sprite)) as Sprite;
            image.sprite = logo;
        }
        else
        {
            StartCoroutine(DownloadImg(path));
        }
    }

    IEnumerator DownloadImg(string url)
    {
        // The 1x1 texture is only a placeholder; LoadImageIntoTexture resizes it to the downloaded
        // image.
        Texture2D texture = new Texture2D(1, 1);
        WWW www = new WWW(url);
        yield return www;

        www.LoadImageIntoTexture(texture);

        Sprite sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        // Sprites and textures made at runtime stay in memory until destroyed, so the previous
        // pair is destroyed before the new sprite replaces it.
        if (downloadedSprite != null)
        {
            Destroy(downloadedSprite.texture);
            Destroy(downloadedSprite);
        }
        downloadedSprite = sprite;
        image.sprite = sprite;
    }
}
