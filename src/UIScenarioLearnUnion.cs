/*
 * Guides the player to merge creatures in the lobby. A circle marks entry 0 of the lobby ruler's
 * Babies list, and an arrow particle glides from it toward entry 1. Film repeats one AppearGuide
 * round while the list holds more than two entries, hiding the arrow between rounds. AppearGuide
 * re-reads both entries on each call. When the count falls, Film hides the guide, waits for the
 * new-beast window to close and disables beast touch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UIScenarioLearnUnion : UIScenarioLearn
{
    /// <summary>
    /// Assigned in Film. AppearGuide's per-frame exit check reads it, so it must be set before
    /// AppearGuide runs.
    /// </summary>
    LobbyRuler ruler;
    public UIScenarioLearnUnion()
    {
    }
    public override void Ready()
    {
        this.EpisodeTitle = eTutorial.LearnUnion;
        this.NextEpisode = eTutorial.BattleScreen;
        this.BeforBattleInit();
        // Drops every click handler left on Faker; this scenario registers none of its own.
        this.Faker.onClick.RemoveAllListeners();
    }
    public override IEnumerator Film()
    {
        if (true)
        {
            yield return null;
        }
        this.ruler = GameHost.LobbyRuler;
        BeastSpirit puppet = this.ruler.Babies[0];
        // AppearGuide centres the circle on this collider's bounds, so the collider is switched on
        // first.
        puppet.Coll2D.enabled = true;
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");
        // A round ends when the arrow reaches its target or when the count drops to two, which
        // AppearGuide checks every frame.
        while (this.ruler.Babies.Count > 2)
        {
            yield return this.AppearGuide();
            this.ArrowMove.Stop();
            this.ArrowMove.Clear();
            this.ArrowMove.gameObject.SetActive(false);
        }
        this.ArrowMove.Stop();
        this.ArrowMove.Clear();
        this.ArrowMove.gameObject.SetActive(false);
        this.Circle.gameObject.SetActive(false);
        yield return null;
        while (this.Bind.NewBeast.IsWindowOpen == true) yield return null;
        this.ruler.RequestBeastTouchDisable();
    }
    IEnumerator AppearGuide()
    {
        // Reads Babies[0] and Babies[1], so the list needs at least two entries when this runs.
        BeastSpirit baby = GameHost.LobbyRuler.Babies[0];
        Vector3 centerPosition = baby.Coll2D.bounds.center;
        centerPosition.y += 0.2f;
        // The circle is 60 units square and sits 0.2 above the creature's collider centre. It
        // hides while the primary button is held and shows again on release.
        this.Circle.sizeDelta = Vector3.one * 60f;
        this.Circle.position = centerPosition;
        if (Input.GetMouseButton(0)) this.Circle.gameObject.SetActive(false);
        else this.Circle.gameObject.SetActive(true);
        Vector3 originPosition = this.Circle.position;
        this.ArrowMoveT.position = originPosition;
        BeastSpirit alpha = GameHost.LobbyRuler.Babies[1];
        Vector3 targetPosition = alpha.transform.position;
        Vector3 arrowDirect = targetPosition - originPosition;
        float distance = arrowDirect.magnitude;
        // A target closer than 1.5 gets no arrow, and the round ends at once. Otherwise the arrow
        // starts 1.75 along the line from the circle toward the target.
        if (distance >= 1.5f)
        {
            this.ArrowMoveT.position += (arrowDirect.normalized * 1.75f);
            this.ArrowMoveT.rotation = Quaternion.LookRotation(arrowDirect);
            this.ArrowMoveT.gameObject.SetActive(true);
            this.ArrowMove.Play();

            while (distance > 0.9f)
            {
                if (this.ruler.Babies.Count <= 2) yield break;
                if (Input.GetMouseButton(0)) this.Circle.gameObject.SetActive(false);
                else this.Circle.gameObject.SetActive(true);
                centerPosition = baby.Coll2D.bounds.center;
                centerPosition.y += 0.2f;
                this.Circle.position = centerPosition;

                targetPosition = alpha.transform.position;
                // Each frame the arrow covers a dt×3 share of the remaining gap, about 5% at 60
                // fps. Vector2.Lerp drops z, so the arrow is placed at z 0. The loop exits once
                // the arrow is within 0.9 of the target.
                this.ArrowMoveT.position = Vector2.Lerp(this.ArrowMoveT.position, targetPosition, Time.unscaledDeltaTime * 3f);
                originPosition = this.ArrowMoveT.position;
                arrowDirect = targetPosition - originPosition;
                this.ArrowMoveT.rotation = Quaternion.LookRotation(arrowDirect);
                distance = arrowDirect.magnitude;
                yield return null;
            }
            yield return new WaitForSecondsRealtime(0.25f);
        }
    }
}
