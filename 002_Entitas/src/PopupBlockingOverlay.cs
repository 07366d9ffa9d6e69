// The single purpose of this popup is to block the UI so the player cannot click
// any UI elements and start buying etc stuff while an action is taking place

public class PopupBlockingOverlay : PopupBaseController {
}
