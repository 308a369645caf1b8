/*
 * Turns the owning pawn white on Damage and sets it back to the troop add color taken at Start.
 * The pawn is looked for in the parents first, then in the children.
 */
using UnityEngine;

public class PawnDamagedFX : MonoBehaviour
{
    private Pawn Pawn;
    private Color DefaultAddColor = Color.black;

    private void Start()
    {
        Pawn = transform.GetComponentInParent<Pawn>();
        if(Pawn == null)
        {
            Pawn = transform.GetComponentInChildren<Pawn>();
        }

        DefaultAddColor = GameHost.Bind.Battle.TimeColorChanger.GetCurrentPawnAddColor(BattleLayerOptions.Troop);
    }

    public void Damage()
    {
        Pawn.SetSpriteColor(Color.white);
    }

    public void Restore()
    {
        Pawn.SetSpriteColor(DefaultAddColor);
    }
}
