/// <summary>
/// A popup with only PopupBaseController's show and hide.
/// </summary>
public class PopupConflictingDataOnSaveConfirmController : PopupBaseController {
}
