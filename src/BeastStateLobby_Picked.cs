/*
 * Plays the pick-up feedback. Enter plays a sound, stops the animator, calls
 * MainGauge.SetActiveAlpha and reads the beast's base size. Doing scales the beast up to 1.15
 * times that size, and Exit restores the animator, the size and the stamina gauge.
 */
using UnityEngine;

public class BeastStateLobby_Picked : FSMState
{
	private float speedBackup;

    private float defaultSize = 1f;
    private float elapsedSize = 0.0f;    
    private BeastSpirit spirit;
    private int process;

    private float popSpeed = 12f;

    public BeastStateLobby_Picked(Pawn _owner)
    {
        owner = _owner;
        spirit = (BeastSpirit)_owner;
	}

    public override void Enter()
    {
        spirit.SetDisableAutoFaceMotion();
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BeastPick", 0, false);
        owner.Animator.enabled = false;
        spirit.MainGauge.SetActiveAlpha();
        defaultSize = GameHost.LobbyRuler.GetBeastSize(spirit.SelfData.ID);

        // 1 에서 1.3까지로 커지는 애니메이션.
        elapsedSize = 1f;
        process = 0;
    }

    public override void Doing()
    {
        if (process == 0)
        {
            // At 12 per second, going from 1 to 1.15 takes about 0.0125 seconds, so the cap is
            // usually reached on the first frame; process 1 then stops further scaling.
            elapsedSize += Time.unscaledDeltaTime * popSpeed;
            if (elapsedSize > 1.15f)
            {
                process = 1;
                elapsedSize = 1.15f;
            }
            spirit.SetBeastSize(elapsedSize * defaultSize);
        }
    }

	public override void Exit()
    {
        owner.Animator.enabled = true;
        spirit.SetBeastSize(defaultSize);
        spirit.SetStaminaGauge();
	}
}
