/*
 * Loads the scene with a local save of two toys and a cloud save of five, and checks the conflict
 * popup's choice in both directions and that no popup opens when the saves match.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CloudSaveTests {
    const string Local = "{\"currentMachine\":\"MACHINE_1\",\"collectedToys\":[\"TOY_1\",\"TOY_2\"]}";
    /// <summary>
    /// Adds three toys after TOY_2, giving the cloud save five against the local two.
    /// </summary>
    static readonly string Cloud = Local.Replace("\"TOY_2\"", "\"TOY_2\",\"TOY_3\",\"TOY_4\",\"TOY_5\"");

    static PopupOnlineSavedData LoadWithCloudSave() {
        TestScene.Load(Local, Cloud);
        return TestScene.Get<PopupOnlineSavedData>("PopupManager/PopupOnlineSavedData");
    }

    [Fact]
    public void ConflictKeepsTheLocalSaveOrTakesTheCloudOne() {
        PopupOnlineSavedData popup = LoadWithCloudSave();
        Assert.True(popup.IsVisible());
        Assert.Equal("The cloud save has 5 toys, this device 2. Which one do you keep?", TestScene.Get<Text>("PopupManager/PopupOnlineSavedData/Text").text);
        popup.LocalButton();
        // Keeping the local save writes it, with its two toys, to cloud.json.
        Assert.Equal(2, JsonUtility.FromJson<PlayerData>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "cloud.json"))).collectedToys.Count);
        popup = LoadWithCloudSave();
        popup.OnlineButton();
        Assert.Equal(5, PlayerManager.Instance.GetCollectedToys().Count);
        // Reading the save again still gives five, so taking the cloud save also stored it.
        PlayerManager.Instance.LoadPlayer();
        Assert.Equal(5, PlayerManager.Instance.GetCollectedToys().Count);
        Assert.True(TestScene.Popup("PopupConflictingDataOnSaveConfirm").IsVisible());
    }

    [Fact]
    public void EqualSavesOpenNoPopup() {
        TestScene.Load(Local);
        SceneManager.LoadScene("Main");
        Assert.False(TestScene.Popup("PopupOnlineSavedData").IsVisible());
    }
}
