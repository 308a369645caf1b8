/*
 * Shows a spawn flash. Enter tints the sprite an overbright 3 on each colour channel, and Doing
 * blends it toward gray at a rate that grows each frame until red falls to gray's 0.5. Exit leaves
 * it exactly gray.
 */
using UnityEngine;

public class BeastStateLobby_Spawn : FSMState
{
    float fadeSpeed = 3.33f;
    Color spawnColor;
    private BeastSpirit spirit;

    public BeastStateLobby_Spawn(Pawn _owner)
    {
        owner = _owner;
        spirit = (BeastSpirit)_owner;
    }

    public override void Enter()
    {
        spirit.SetLobbyGrid();

        // This replaces the field's initial 3.33, so every spawn starts from the same fade rate.
        fadeSpeed = 0.5f;
        spawnColor = new Color(3, 3, 3, 1);
        spirit.SetSpriteColor(spawnColor);
		owner.Animator.speed = 1 / Time.timeScale;
	}

    public override void Doing()
    {
        if (spawnColor.r <= 0.5f)
            return;

        fadeSpeed += Time.unscaledDeltaTime * 5f;         
        spawnColor = Color.Lerp(spawnColor, Color.gray, Time.unscaledDeltaTime * fadeSpeed);
        spirit.SetSpriteColor(spawnColor);     
    }

    public override void Exit()
    {
        spirit.SetSpriteColor(Color.gray);
    }
}
