/// <summary>
/// The settings popup, with only PopupBaseController's show and hide.
/// </summary>
public class PopupSettings : PopupBaseController {
}
