/*
 * Declares the same card-step and chip method names as UltimateHoldemPoker_Animations_Relay, but
 * every body is empty. A call therefore reaches nothing and never reads
 * UltimateHoldemPoker_AnimationsManager.manager, which may be unassigned while this component is
 * in use. It covers the card steps, the four chip gains and the Ante push, but has no in-app,
 * sound or voice methods.
 */
using UnityEngine;

public class UltimateHoldemPoker_Animations_Relay_Fake : MonoBehaviour_CustomBase {

	/// <summary>
	/// Calling this, or any method below, returns at once, so an event routed here produces no card
	/// movement and no manager call.
	/// </summary>
	public void Animation_Deal_Take_Dealer_1() {
	
	}
	
	public void Animation_Deal_Place_Dealer_1() {
		
	}
	
	public void Animation_Reveal_Take_Dealer_1() {
		
	}
	
	public void Animation_Reveal_Place_Dealer_1() {
		
	}
	
	public void Animation_Deal_Take_Dealer_2() {
		
	}
	
	public void Animation_Deal_Place_Dealer_2() {
		
	}
	
	public void Animation_Reveal_Take_Dealer_2() {
		
	}
	
	public void Animation_Reveal_Place_Dealer_2() {
		
	}
	
	public void Animation_Deal_Take_Hole_1() {
		
	}
	
	public void Animation_Deal_Place_Hole_1() {
		
	}
	
	public void Animation_Reveal_Take_Hole_1() {
		
	}
	
	public void Animation_Reveal_Place_Hole_1() {
		
	}
	
	public void Animation_Deal_Take_Hole_2() {
		
	}
	
	public void Animation_Deal_Place_Hole_2() {
		
	}
	
	public void Animation_Reveal_Take_Hole_2() {
		
	}
	
	public void Animation_Reveal_Place_Hole_2() {
		
	}
	
	public void Animation_Deal_Take_Flop_1() {
		
	}
	
	public void Animation_Deal_Place_Flop_1() {
		
	}
	
	public void Animation_Reveal_Take_Flop_1() {
		
	}
	
	public void Animation_Reveal_Place_Flop_1() {
		
	}
	
	public void Animation_Deal_Take_Flop_2() {
		
	}
	
	public void Animation_Deal_Place_Flop_2() {
		
	}
	
	public void Animation_Reveal_Take_Flop_2() {
		
	}
	
	public void Animation_Reveal_Place_Flop_2() {
		
	}
	
	public void Animation_Deal_Take_Flop_3() {
		
	}
	
	public void Animation_Deal_Place_Flop_3() {
		
	}
	
	public void Animation_Reveal_Take_Flop_3() {
		
	}
	
	public void Animation_Reveal_Place_Flop_3() {
		
	}
	
	public void Animation_Deal_Take_Turn() {
		
	}
	
	public void Animation_Deal_Place_Turn() {
		
	}
	
	public void Animation_Reveal_Take_Turn() {
		
	}
	
	public void Animation_Reveal_Place_Turn() {
		
	}
	
	public void Animation_Deal_Take_River() {
		
	}
	
	public void Animation_Deal_Place_River() {
		
	}
	
	public void Animation_Reveal_Take_River() {
		
	}
	
	public void Animation_Reveal_Place_River() {
		
	}
	
	/// <summary>
	/// The chip stubs are empty too, so no chip spawn or push is requested through this object.
	/// </summary>
	public void SpawnChipsForGain_Play() {
		
	}
	
	public void SpawnChipsForGain_Ante() {
		
	}
	
	public void SpawnChipsForGain_Blind() {
		
	}
	
	public void SpawnChipsForGain_Trips() {
		
	}
	
	public void TakeChipsForPush_Ante() {
		
	}
	
	public void PlaceChipsForPush_Ante() {
		
	}

}
