/*
 * Sets gold and stage, enables saving and saves; the stored PlayerPrefs entry must not show 12345
 * as plain text. After both values are overwritten, LoadUserProperty must restore 12345 and 17.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// UserProperty's save (every SaveLoad_Ver_* component -> MiniJSON -> AES) and its load back.
public class SaveTests
{
    [Fact]
    public void ASaveLoadsBack()
    {
        if (OwnProcess.Started()) return;
        GameStart.App();
        Engine.RunSeconds(3);
        UserProperty.Gold.Value = 12345;
        UserProperty.CurrentStage.Value = 17;
        UserProperty.SetEnableSave();
        UserProperty.SaveData(false);
        Assert.DoesNotContain("12345", PlayerPrefs.GetString("fenneto_WorldBeastWar"));

        UserProperty.Gold.Value = 1;
        UserProperty.CurrentStage.Value = 1;
        UserProperty.LoadUserProperty();
        Assert.Equal(12345, UserProperty.Gold.Value);
        Assert.Equal(17, UserProperty.CurrentStage.Value);
    }
}
