using UnityEngine;

/// <summary> 자동 합성 FX : 합성되는 두 비스트 위치에서 합성 위치로 모임 </summary>
public class FXLobbyAutoUnion : FXDeactiveSelf
{
    public Transform PickedFX;
    public Transform CandidateFX;

    public void PlayUnion(Vector3 pickedPos, Vector3 candidatePos)
    {
        // World positions are set here. Update then pulls their local positions toward the FX root
        // at the union point.
        PickedFX.position = pickedPos;
        CandidateFX.position = candidatePos;
        Play();
    }

    private void Update()
    {
        // Each frame closes 4×dt of the remaining distance, about 6.7% at 60 fps. Lerp clamps t,
        // so a frame longer than 0.25 s snaps to zero.
        float t = Time.unscaledDeltaTime * 4.0f;
        PickedFX.localPosition = Vector3.Lerp(PickedFX.localPosition, Vector3.zero, t);
        CandidateFX.localPosition = Vector3.Lerp(CandidateFX.localPosition, Vector3.zero, t);
    }
}
