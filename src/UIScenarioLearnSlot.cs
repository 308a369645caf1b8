/*
 * Runs the lane-slot tutorial episode, in which the player drags a beast into the first lane slot.
 * Ready sets the episode, runs the main-menu setup, caches the lobby ruler and disables beast
 * touch. Film enables the touch pads except pad 2 and turns beast touch back on. It then repeats
 * an animated arrow from the second baby toward lane slot 0 until that slot is assigned. The
 * circle follows the baby and hides while the mouse button is held.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class UIScenarioLearnSlot : UIScenarioLearn
{
	private LobbyRuler ruler = null;

	public override void Ready()
	{
		EpisodeTitle = eTutorial.LearnSlot;
		NextEpisode = eTutorial.MainMenu;

		BeforMainMenuInit();

		Faker.onClick.RemoveAllListeners();

		ruler = GameHost.LobbyRuler;
		ruler.RequestBeastTouchDisable();
	}

	public override IEnumerator Film()
	{
		#region Move Arrow
		yield return null;

		EnableTouchPads();

		Master.TouchPads[2].enabled = false; // to Umm

		ruler.RequestBeastTouchEnable();

		Circle.sizeDelta = Vector3.one * 60;
		App.Instance.Sound.Fx.Play(eSFXType.UI, "Tutorial_ShowGuideArrow");
		// The slot is checked only after a full guide pass, so the loop ends at most one animation
		// after assignment.
		while (!Bind.LaneSlots[0].IsAssigned)
		{
			yield return AppearGuide();
			ArrowMove.Stop();
			ArrowMove.Clear();
			ArrowMove.gameObject.SetActive(false);
		}
		ArrowMove.Stop();
		ArrowMove.Clear();
		ArrowMove.gameObject.SetActive(false);
		Circle.gameObject.SetActive(false);

		#endregion

		yield return new WaitForSecondsRealtime(1);
	}

	IEnumerator AppearGuide()
	{
		var babies = GameHost.LobbyRuler.Babies;
		var baby = babies[1];
		var babyPos = baby.Coll2D.bounds.center;
		babyPos.y += 0.2f;
		Circle.transform.position = babyPos;

		// Hides the circle while the primary mouse button or touch is held, so it does not sit
		// under the drag.
		if (Input.GetMouseButton(0))
			Circle.gameObject.SetActive(false);
		else
			Circle.gameObject.SetActive(true);

		var from = Circle.transform.position;
		from.z = 0;
		ArrowMoveT.position = from;
		var laneSlot = Bind.LaneSlots[0];
		var to = laneSlot.transform.position;
		to.z = 0;
		var v = to - from;
		v.z = 0;
		// The arrow starts 1.75 units from the circle along the direction to the slot.
		ArrowMoveT.position += v.normalized * 1.75f;
		ArrowMoveT.rotation = Quaternion.LookRotation(v);
		ArrowMoveT.gameObject.SetActive(true);
		ArrowMove.Play();

		var mag = v.magnitude;
		// Each frame moves the arrow unscaledDeltaTime × 3 of the remaining distance, for example
		// about 5% at 60 fps. The pass ends once the arrow is within 0.9 units.
		while (mag > 0.9f)
		{
			if (Input.GetMouseButton(0))
				Circle.gameObject.SetActive(false);
			else
				Circle.gameObject.SetActive(true);

			babyPos = baby.Coll2D.bounds.center;
			babyPos.y += 0.2f;
			Circle.transform.position = babyPos;

			// The slot position is read again each frame, so the arrow tracks the slot if it
			// moves.
			to = laneSlot.transform.position;
			v = to - from;
			// The Vector2 conversion sets z to 0, which keeps the arrow in the same plane as from
			// and to.
			ArrowMoveT.position = Vector2.Lerp(ArrowMoveT.position, to, Time.unscaledDeltaTime * 3);
			from = ArrowMoveT.position;
			v = to - from;
			v.z = 0;
			ArrowMoveT.rotation = Quaternion.LookRotation(v);
			mag = v.magnitude;
			yield return null;
		}
		yield return new WaitForSecondsRealtime(0.25f);
	}
}
