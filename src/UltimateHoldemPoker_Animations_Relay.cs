/*
 * Forwards each call, unchanged and without arguments, to the method of the same name on the
 * static UltimateHoldemPoker_AnimationsManager.manager instance, and holds no state of its own.
 * The methods are public, parameterless and void, so anything that can only reach this component
 * by method name can still drive the manager. The manager field is read at the moment of each
 * call, so it must be assigned before the first call or a NullReferenceException is thrown. The
 * card methods come as Deal and Reveal steps, each split into Take and Place, for every card slot,
 * followed by chip, sound and voice triggers.
 */
using UnityEngine;

public class UltimateHoldemPoker_Animations_Relay : MonoBehaviour_CustomBase {

	/// <summary>
	/// Each dealer slot has four steps: Deal_Take, Deal_Place, Reveal_Take and Reveal_Place. The
	/// relay imposes no order between them, so any sequencing lives in whatever calls them and in
	/// the manager.
	/// </summary>
	public void Animation_Deal_Take_Dealer_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Dealer_1();
	}
	
	public void Animation_Deal_Place_Dealer_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Dealer_1();
	}
	
	public void Animation_Reveal_Take_Dealer_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Dealer_1();
	}
	
	public void Animation_Reveal_Place_Dealer_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Dealer_1();
	}
	
	public void Animation_Deal_Take_Dealer_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Dealer_2();
	}
	
	public void Animation_Deal_Place_Dealer_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Dealer_2();
	}
	
	public void Animation_Reveal_Take_Dealer_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Dealer_2();
	}
	
	public void Animation_Reveal_Place_Dealer_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Dealer_2();
	}
	
	/// <summary>
	/// Hole cards follow the same four-step pattern. Names must stay identical to the manager's,
	/// because a caller that looks a method up by string finds nothing after a rename and no
	/// compile error warns of it.
	/// </summary>
	public void Animation_Deal_Take_Hole_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Hole_1();
	}
	
	public void Animation_Deal_Place_Hole_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Hole_1();
	}
	
	public void Animation_Reveal_Take_Hole_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Hole_1();
	}
	
	public void Animation_Reveal_Place_Hole_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Hole_1();
	}
	
	public void Animation_Deal_Take_Hole_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Hole_2();
	}
	
	public void Animation_Deal_Place_Hole_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Hole_2();
	}
	
	public void Animation_Reveal_Take_Hole_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Hole_2();
	}
	
	public void Animation_Reveal_Place_Hole_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Hole_2();
	}
	
	/// <summary>
	/// Flop slots run from 1 to 3. Adding a slot means adding its four methods here, on the
	/// manager, and on the Fake relay, which mirrors these names.
	/// </summary>
	public void Animation_Deal_Take_Flop_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Flop_1();
	}
	
	public void Animation_Deal_Place_Flop_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Flop_1();
	}
	
	public void Animation_Reveal_Take_Flop_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Flop_1();
	}
	
	public void Animation_Reveal_Place_Flop_1() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Flop_1();
	}
	
	public void Animation_Deal_Take_Flop_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Flop_2();
	}
	
	public void Animation_Deal_Place_Flop_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Flop_2();
	}
	
	public void Animation_Reveal_Take_Flop_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Flop_2();
	}
	
	public void Animation_Reveal_Place_Flop_2() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Flop_2();
	}
	
	public void Animation_Deal_Take_Flop_3() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Flop_3();
	}
	
	public void Animation_Deal_Place_Flop_3() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Flop_3();
	}
	
	public void Animation_Reveal_Take_Flop_3() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Flop_3();
	}
	
	public void Animation_Reveal_Place_Flop_3() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Flop_3();
	}
	
	/// <summary>
	/// Turn and river each have a single slot, so their names carry no index.
	/// </summary>
	public void Animation_Deal_Take_Turn() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_Turn();
	}
	
	public void Animation_Deal_Place_Turn() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_Turn();
	}
	
	public void Animation_Reveal_Take_Turn() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_Turn();
	}
	
	public void Animation_Reveal_Place_Turn() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_Turn();
	}
	
	public void Animation_Deal_Take_River() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Take_River();
	}
	
	public void Animation_Deal_Place_River() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Deal_Place_River();
	}
	
	public void Animation_Reveal_Take_River() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Take_River();
	}
	
	public void Animation_Reveal_Place_River() {
		UltimateHoldemPoker_AnimationsManager.manager.Animation_Reveal_Place_River();
	}
	
	/// <summary>
	/// These are chip triggers for the Play, Ante, Blind and Trips bets. The relay passes no
	/// amount, so how many chips appear is decided by the manager.
	/// </summary>
	public void SpawnChipsForGain_Play() {
		UltimateHoldemPoker_AnimationsManager.manager.SpawnChipsForGain_Play();
	}
	
	public void SpawnChipsForGain_Ante() {
		UltimateHoldemPoker_AnimationsManager.manager.SpawnChipsForGain_Ante();
	}
	
	public void SpawnChipsForGain_Blind() {
		UltimateHoldemPoker_AnimationsManager.manager.SpawnChipsForGain_Blind();
	}
	
	public void SpawnChipsForGain_Trips() {
		UltimateHoldemPoker_AnimationsManager.manager.SpawnChipsForGain_Trips();
	}
	
	/// <summary>
	/// The Ante push is split into a take step and a place step, matching the Take/Place split used
	/// for cards.
	/// </summary>
	public void TakeChipsForPush_Ante() {
		UltimateHoldemPoker_AnimationsManager.manager.TakeChipsForPush_Ante();
	}
	
	public void PlaceChipsForPush_Ante() {
		UltimateHoldemPoker_AnimationsManager.manager.PlaceChipsForPush_Ante();
	}
	
	/// <summary>
	/// In-app chip triggers 1 to 3 have no counterpart in the Fake relay.
	/// </summary>
	public void SpawnChipsForInApp_1() {
		UltimateHoldemPoker_AnimationsManager.manager.SpawnChipsForInApp_1();
	}
	
	public void SpawnChipsForInApp_2() {
		UltimateHoldemPoker_AnimationsManager.manager.SpawnChipsForInApp_2();
	}
	
	public void SpawnChipsForInApp_3() {
		UltimateHoldemPoker_AnimationsManager.manager.SpawnChipsForInApp_3();
	}
	
	/// <summary>
	/// The Fake relay has no sound or voice methods either, so a caller that targets these names on
	/// a Fake instance finds no method.
	/// </summary>
	public void PlaySound_CardSlide() {
		UltimateHoldemPoker_AnimationsManager.manager.PlaySound_CardSlide();
	}
	
	public void PlaySound_CardShowed() {
		UltimateHoldemPoker_AnimationsManager.manager.PlaySound_CardShowed();
	}
	
	public void PlaySound_Chips() {
		UltimateHoldemPoker_AnimationsManager.manager.PlaySound_Chips();
	}
	
	public void PlaySound_Cashing() {
		UltimateHoldemPoker_AnimationsManager.manager.PlaySound_Cashing();
	}
	
	/// <summary>
	/// Voice lines are forwarded the same way, and the choice of what plays is left to the manager.
	/// </summary>
	public void PlayVoice_Welcome() {
		UltimateHoldemPoker_AnimationsManager.manager.PlayVoice_Welcome();
	}
	
	public void PlayVoice_YourTurn() {
		UltimateHoldemPoker_AnimationsManager.manager.PlayVoice_YourTurn();
	}
	
	public void PlayVoice_Cough() {
		UltimateHoldemPoker_AnimationsManager.manager.PlayVoice_Cough();
	}
	
	public void PlayVoice_WellDone() {
		UltimateHoldemPoker_AnimationsManager.manager.PlayVoice_WellDone();
	}

}
