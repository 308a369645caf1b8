/*
 * Battle sub-scene that holds references to the battle's texts, spawn parents, pools, lanes and UI
 * handlers. Initialize moves the stage texts, attaches the curtain effect to the battle camera,
 * applies the shared canvas match value, disables the support fire buttons and sets up the stage
 * selector.
 */
using UnityEngine;
using UnityEngine.UI;

public class SubScene_Battle : SubScene
{
	public Text Stage;
	public Text StgaeNumberText;
    public RectTransform BattleAreaRect;	// 수정사항 : private 에서 public으로 변경 (스킬에서 사용하기 위해)

	public UIBossScreenWarning BossScreenWarning;

	public Transform MapParent;
	public Transform GroundParent;
	public Transform EscapeSpot;
	public StageChanger StageChanger;
	public TroopCoroutineProxy TroopCorProxy;
	public Transform BattleResourcesTrans;

	public Transform BeastsParent;
	public Transform BeastsProjectilePool;

	public Transform WrecksParent;
	public Transform WrecksProjectilePool;

	public Transform TroopsParent;
	public Transform ProbsParent;
    public Transform ItemBoxParent;

	public Transform SupportFireBattlerTrans;
	public Transform SupportFireFXPoolParent;

	public Transform SkillProjectileTrans;
	public Transform FXPoolParent;

    public Transform LaneStart;
	public Transform LaneEnd;

	public CurtainFX CurtainFx;

    public TimeColorChanger TimeColorChanger;

    public UISupportFires UISupportFires;

    public UIBuffIconsHandler BuffIconHandler;

    public UISpeedUpBuffIconHandler SpeedUpIconHandler;

    public UIStageSelector m_kStageSelector;

    public UITimeAttack TimeAttack;

    public UIEndingBonus m_kUIEndingBonus;

    [Space(10)]
    public Material HUDMaterial;

    public void Initialize(float screenRate)
	{
        Debug.LogError("当前界面   SubScene_Battle  text = " + this.Stage.text + "    stageNum = " + StgaeNumberText.text);
        transformText();

        // The curtain follows the battle camera 10 units ahead along its local forward axis and
        // starts hidden.
        CurtainFx.transform.SetParent (App.Instance.BattleCamera.transform);
		CurtainFx.transform.localPosition = Vector3.forward * 10.0f;
		CurtainFx.gameObject.SetActive(false);
        
        // Sets the match value on every active canvas scaler in the scene, the lobby's included.
        SetUIRatio();
        
        // 미리 fire 버튼을 비활성화 해둠.
        UISupportFires.SetActiveButtons(eSupportFire.DropFire, false);
        UISupportFires.SetActiveButtons(eSupportFire.Healer, false);
        UISupportFires.SetActiveButtons(eSupportFire.Attacker, false);
        m_kStageSelector.Initialize();
    }

    /// <summary>
    /// Moves both stage texts to x = Screen.width - 200 and keeps their y and z, so a screen 1080
    /// wide puts them at 880.
    /// </summary>
    void transformText()
    {
        Vector3 pos1 = Stage.transform.position;
        Stage.transform.position = new Vector3(Screen.width - 200, pos1.y, pos1.z);
        Vector3 pos2 = StgaeNumberText.transform.position;
        StgaeNumberText.transform.position = new Vector3(Screen.width - 200, pos2.y, pos2.z);
    }
}
