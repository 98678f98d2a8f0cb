/// <summary>
/// The English texts of the data; an unknown key shows as itself.
/// </summary>
public class LocalizationManager : Singleton<LocalizationManager> {
    public string GetLocalizationText(string key) => DAO.Instance.data.Texts.TryGetValue(key, out string text) ? text : key;

    public static string GetLocalizationTextStatic(string key) => Instance.GetLocalizationText(key);
}
