/*
 * Owns the battle and lobby sub-scenes, exposes the lobby's resource texts, and keeps colour and
 * sprite constants for the lobby. Initialize sets up cameras, safe areas and both sub-scenes in a
 * fixed order, and no-touch guide requests are passed straight to the lobby.
 */
using UnityEngine;

public class Scene_World : MonoBehaviour
{
    #region Battle Member

    public SubScene_Battle Battle { get; set; }

    #endregion

    #region Lobby Member

    public SubScene_Lobby Lobby { get; set; }

    #endregion
    
    /// <summary>
    /// These read through to the lobby sub-scene, so Lobby must be assigned before any of them is
    /// used.
    /// </summary>
    public UnityEngine.UI.Text Gold { get { return Lobby.Gold; } }
    public UnityEngine.UI.Text Candy { get { return Lobby.Candy; } }
    public UnityEngine.UI.Text Meat { get { return Lobby.Meat; } }
    public UnityEngine.UI.Text Level { get { return Lobby.Level; } }

    [Header("로비 상수 값들")]
    [Space(5)]
    public Color BaseEnableColorGold;
    public Color BaseEnableColorCandy;
    public Color BaseEnableColorMeat;
    public Color BaseDisableColor;
    public Color BaseWarningColor;

    public Color MeatColor;
    public Sprite GoldSprite;
    public Color GoldColor;
    public Sprite CandySprite;
    public Color CandyColor;
    public CheckDependedIAP IAPChecker;
    public CheckDependedGameService GameServiceChecker;

    /// <summary>
    /// Requires both Lobby and Battle to be assigned. The default battle camera is set up before
    /// the canvases take the app's battle and lobby cameras, safe areas are applied before each
    /// sub-scene initializes, and the lobby's late step runs last, after the game screen
    /// initializes.
    /// </summary>
    public void Initialize()
    {
        Destroy(Lobby.NoUseAreaGuideObj);
        Destroy(Battle.NoUseAreaGuideObj);

        GameHost.GameScreen.InitializeDefaultBattleCamera();
        Battle.Canvas.worldCamera = App.Instance.BattleCamera;
        Lobby.Canvas.worldCamera = App.Instance.LobbyCamera;

        // 여기서 Safe Area 스크립트 실행
        Lobby.UIBounds.SetUISafeArea();
        Battle.UIBounds.SetUISafeArea();
    
        Lobby.Initialize(GameHost.GameScreen.LobbyHeightRate);

        Battle.Initialize(GameHost.GameScreen.LobbyHeightRate);

        GameHost.GameScreen.Initialize();

        Lobby.LateInitialize();
    }

    public void RequestNoTouchGuide(UINoneTouchGuide.Requestor requestor)
    {
        Lobby.NoneTouchGuide.RequestGuide(requestor);
    }
}
