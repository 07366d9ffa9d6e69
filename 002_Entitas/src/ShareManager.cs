/*
 * Builds a native share sheet with the given text and the screenshot attached, anchors its popover
 * at the last touch, and shows it through NPBinding.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using VoxelBusters.NativePlugins;

public class ShareManager : Singleton<ShareManager>
{

	public void Share(string text, string url, Texture2D screenShot) {
        
        ShareSheet _shareSheet = new ShareSheet();

        _shareSheet.Text = text;
        _shareSheet.AttachImage(screenShot);
        _shareSheet.URL = null;

        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareSheet, FinishedSharing);

    }

    private void FinishedSharing(eShareResult _result) {
    }
}
