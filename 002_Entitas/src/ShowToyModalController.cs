/*
 * Fills the toy modal's title and description through localization keys.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowToyModalController : MonoBehaviour
{
    [SerializeField] private GameObject toyImage;
    [SerializeField] private Text title;
    [SerializeField] private Text description;

   /// <summary>
   /// The parameters shadow the fields, hence this.title and this.description. AddUniqueComponent
   /// attaches a LocalizeMe to each Text or reuses the existing one, then sets its key.
   /// </summary>
   public void FillModal(string title, string description)
   {
        Util.AddUniqueComponent<LocalizeMe>(this.title.gameObject).UpdateLocalizationKey(title);
        Util.AddUniqueComponent<LocalizeMe>(this.description.gameObject).UpdateLocalizationKey(description);


    }
}
