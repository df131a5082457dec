/*
 * Moves three UI fill bars a little each frame toward the target values of the weapon chosen by
 * Button_Which_Show_Weapon_OneByOne.CounterForWeapon, so the bars slide to the new weapon's values
 * instead of jumping. Update reads that counter and picks the matching array: counter 0 uses
 * Weapon1Range and counter 13 uses Weapon14Range. It then moves each bar's fillAmount by 1/time
 * per second until the bar lands exactly on its target. The static Up and Down flags are set here
 * when a bar starts moving, and they decide which direction later bars may move in. Whether
 * CanvasPanelHandler.Instance.PrimaryWeapon is active in the hierarchy decides the counters
 * handled: 0 to 13 while it is active, and only 0 to 6 while it is not.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// As a MonoBehaviour, Unity calls Update once per frame. The bars and arrays are public fields, so
/// they are normally set in the Inspector. The class holds no private state, and each frame's work
/// depends only on those fields, the two shared flags and the bars' current fillAmount values.
/// </summary>
public class WeaponInfo : MonoBehaviour
{
	/// <summary>
	/// Driven toward index 0 of the current weapon's array. fillAmount only changes what is drawn
	/// when the Image type is set to Filled, so this Image needs that type for the motion to show.
	/// </summary>
	public Image Bar1;
	/// <summary>
	/// Driven toward index 1 of the current weapon's array. It is processed after Bar1 in every
	/// block, so any flag Bar1 set in the same frame already applies to it.
	/// </summary>
	public Image Bar2;
	/// <summary>
	/// Driven toward index 2 of the current weapon's array. It is processed last in every block, so
	/// flags set by Bar1 or Bar2 in the same frame can stop it moving.
	/// </summary>
	public Image Bar3;

	/// <summary>
	/// The number of seconds a bar takes to cross the whole 0 to 1 span, because each frame moves
	/// it by (1 / time) * Time.deltaTime. For example, with time = 0.5 the speed is 2 per second: a
	/// 60 fps frame (deltaTime about 0.0167) moves a bar about 0.033, and a drop from 0.8 to 0.3
	/// takes about 0.25 seconds.
	/// </summary>
	public float time;

	/// <summary>
	/// Static, so every WeaponInfo instance and every bar shares it. Once it is true, no bar can
	/// shrink until the next weapon change (Button_Which_Show_Weapon_OneByOne) clears it.
	/// </summary>
	public static bool Up;
	/// <summary>
	/// Static and shared like Up. Once it is true, no bar can grow until the next weapon change
	/// clears it. Because Bar1 is processed first, its direction wins when bars would move opposite
	/// ways, and a bar that would move the other way stays put until that change.
	/// </summary>
	public static bool Down;
	/// <summary>
	/// Three target fill values for counter 0: index 0 is for Bar1, index 1 for Bar2 and index 2
	/// for Bar3. Every array used by a matching block must hold at least three elements, or
	/// indexing it throws while that weapon is selected. This array is read in both branches of
	/// Update.
	/// </summary>
	public float[] Weapon1Range;
	/// <summary>
	/// Targets for counter 1, used in both branches. The other WeaponNRange arrays follow the same
	/// pattern: array N serves counter N - 1, with the same three-element layout.
	/// </summary>
	public float[] Weapon2Range;
	public float[] Weapon3Range;
	public float[] Weapon4Range;
	public float[] Weapon5Range;
	public float[] Weapon6Range;
	/// <summary>
	/// Targets for counter 6. This is the highest-numbered array that is also read while
	/// PrimaryWeapon is inactive.
	/// </summary>
	public float[] Weapon7Range;
	/// <summary>
	/// Targets for counter 7. This array, and each one after it, is read only while PrimaryWeapon
	/// is active in the hierarchy. In the other branch these counters match no block, so the bars
	/// stay where they are.
	/// </summary>
	public float[] Weapon8Range;
	public float[] Weapon9Range;
	public float[] Weapon10Range;
	public float[] Weapon11Range;
	public float[] Weapon12Range;
	public float[] Weapon13Range;
	/// <summary>
	/// Targets for counter 13, the largest counter value any block in Update matches. Any other
	/// counter value leaves the bars unchanged.
	/// </summary>
	public float[] Weapon14Range;
	
	/// <summary>
	/// Runs once per frame. Only the block whose counter value matches the current CounterForWeapon
	/// changes anything. Within a matching block, each bar is compared with its target and stepped
	/// toward it. The decrease branch is tried before the increase branch, and both are gated by
	/// the shared flags. A bar that already equals its target costs only one comparison.
	/// </summary>
	void Update()
	{
		// activeInHierarchy is true only when PrimaryWeapon's GameObject and all of its parents
		// are active. It is read again every frame, so toggling that object switches branches on
		// the next frame. The bars keep their current fill when this happens; nothing resets them.
		if (CanvasPanelHandler.Instance.PrimaryWeapon.gameObject.activeInHierarchy)
        {
			// Each counter value gets its own if rather than else-if. The values tested are all
			// different, so at most one block matches the counter in any frame.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 0)
			{
				// The targets are assigned exactly on arrival, so this inequality turns false once
				// a bar lands and the bar then stops being touched. A target that a bar at 0.7 has
				// already reached, say 0.7, skips the block entirely.
				if (Bar1.fillAmount != Weapon1Range[0])
				{
					// The bar may shrink only if no bar has claimed the upward direction. Once Up
					// is true, this whole branch is dead for every bar.
					if (Bar1.fillAmount > Weapon1Range[0] && Up == false)
					{
						// The flag is raised before the bar moves, so Bar2 and Bar3 later in this
						// same frame already see Down = true and cannot grow.
						Down = true;
						// The step is (1 / time) * Time.deltaTime, so speed depends on time and
						// not on frame rate. For example, with time = 2 and deltaTime = 0.02, the
						// bar drops by 0.01.
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						// The last step usually overshoots. For example, a bar at 0.305 with
						// target 0.3 and a step of 0.01 would reach 0.295, so it is snapped to
						// 0.3. That exact value makes the check above false from the next frame
						// on.
						if (Bar1.fillAmount < Weapon1Range[0])
						{
							Bar1.fillAmount = Weapon1Range[0];
						}
					}
					// After the shrink branch has run, this test is false. Either the bar is still
					// above the target, or it was snapped exactly onto it, and Down is now true
					// anyway. So a bar never moves both ways in one frame.
					if (Bar1.fillAmount < Weapon1Range[0] && Down == false)
					{
						// Raising Up here stops any later bar in this frame, and in later frames,
						// from taking the shrink branch.
						Up = true;
						// The same per-frame step as the shrink branch, added instead of
						// subtracted.
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						// This snaps an overshoot back onto the target. For example, 0.695 plus a
						// 0.01 step gives 0.705, which becomes 0.7.
						if (Bar1.fillAmount > Weapon1Range[0])
						{
							Bar1.fillAmount = Weapon1Range[0];
						}
					}
				}
				// Bar2 repeats Bar1's logic against index 1. Because Bar1 ran first, if Bar1 was
				// shrinking this frame, Bar2 can only shrink too or stay put.
				if (Bar2.fillAmount != Weapon1Range[1])
				{
					// Blocked whenever Up is true. That happens if Bar1 grew this frame, or if any
					// bar grew earlier and no other code has cleared the flag since.
					if (Bar2.fillAmount > Weapon1Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon1Range[1])
						{
							Bar2.fillAmount = Weapon1Range[1];
						}
					}
					// Blocked whenever Down is true, including when Bar1 set it a few lines above
					// in this same call.
					if (Bar2.fillAmount < Weapon1Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon1Range[1])
						{
							Bar2.fillAmount = Weapon1Range[1];
						}
					}
				}
				// Bar3 is handled last, so it is the bar most often held in place by flags that
				// Bar1 or Bar2 raised. For example, if Bar1 shrinks toward 0.2, Bar3 cannot grow
				// from 0.1 toward 0.9 while Down stays true.
				if (Bar3.fillAmount != Weapon1Range[2])
				{
					if (Bar3.fillAmount > Weapon1Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon1Range[2])
						{
							Bar3.fillAmount = Weapon1Range[2];
						}
					}
					// Grows Bar3 only if no earlier shrink has raised Down.
					if (Bar3.fillAmount < Weapon1Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon1Range[2])
						{
							Bar3.fillAmount = Weapon1Range[2];
						}
					}
				}
			}
			// For counter 1, the targets come from Weapon2Range. For example, take targets {0.4,
			// 0.7, 0.2}, bars at {0.6, 0.5, 0.2} and both flags false. Bar1 shrinks and sets Down.
			// Bar2 then cannot grow from 0.5, because Down is true. Bar3 already matches its
			// target and is skipped.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 1)
			{
				// Same test as in every other block. Only the array read changes, and the index
				// still chooses the bar.
				if (Bar1.fillAmount != Weapon2Range[0])
				{
					if (Bar1.fillAmount > Weapon2Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon2Range[0])
						{
							Bar1.fillAmount = Weapon2Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon2Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon2Range[0])
						{
							Bar1.fillAmount = Weapon2Range[0];
						}
					}
				}
				// Bar2 against Weapon2Range[1].
				if (Bar2.fillAmount != Weapon2Range[1])
				{
					if (Bar2.fillAmount > Weapon2Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon2Range[1])
						{
							Bar2.fillAmount = Weapon2Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon2Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon2Range[1])
						{
							Bar2.fillAmount = Weapon2Range[1];
						}
					}
				}
				// Bar3 against Weapon2Range[2].
				if (Bar3.fillAmount != Weapon2Range[2])
				{
					if (Bar3.fillAmount > Weapon2Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon2Range[2])
						{
							Bar3.fillAmount = Weapon2Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon2Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon2Range[2])
						{
							Bar3.fillAmount = Weapon2Range[2];
						}
					}
				}
			}
			// For counter 2, the targets come from Weapon3Range, with the same three-bar order and
			// the same flag gating.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 2)
			{
				// If all three Weapon3Range values equal the current fills, none of the inner
				// blocks runs, and neither flag changes this frame.
				if (Bar1.fillAmount != Weapon3Range[0])
				{
					if (Bar1.fillAmount > Weapon3Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon3Range[0])
						{
							Bar1.fillAmount = Weapon3Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon3Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon3Range[0])
						{
							Bar1.fillAmount = Weapon3Range[0];
						}
					}
				}
				// Bar2 against Weapon3Range[1].
				if (Bar2.fillAmount != Weapon3Range[1])
				{
					if (Bar2.fillAmount > Weapon3Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon3Range[1])
						{
							Bar2.fillAmount = Weapon3Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon3Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon3Range[1])
						{
							Bar2.fillAmount = Weapon3Range[1];
						}
					}
				}
				// Bar3 against Weapon3Range[2].
				if (Bar3.fillAmount != Weapon3Range[2])
				{
					if (Bar3.fillAmount > Weapon3Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon3Range[2])
						{
							Bar3.fillAmount = Weapon3Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon3Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon3Range[2])
						{
							Bar3.fillAmount = Weapon3Range[2];
						}
					}
				}
			}
			// For counter 3, the targets come from Weapon4Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 3)
			{
				if (Bar1.fillAmount != Weapon4Range[0])
				{
					if (Bar1.fillAmount > Weapon4Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon4Range[0])
						{
							Bar1.fillAmount = Weapon4Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon4Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon4Range[0])
						{
							Bar1.fillAmount = Weapon4Range[0];
						}
					}
				}
				// Bar2 against Weapon4Range[1].
				if (Bar2.fillAmount != Weapon4Range[1])
				{
					if (Bar2.fillAmount > Weapon4Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon4Range[1])
						{
							Bar2.fillAmount = Weapon4Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon4Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon4Range[1])
						{
							Bar2.fillAmount = Weapon4Range[1];
						}
					}
				}
				// Bar3 against Weapon4Range[2].
				if (Bar3.fillAmount != Weapon4Range[2])
				{
					if (Bar3.fillAmount > Weapon4Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon4Range[2])
						{
							Bar3.fillAmount = Weapon4Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon4Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon4Range[2])
						{
							Bar3.fillAmount = Weapon4Range[2];
						}
					}
				}
			}
			// For counter 4, the targets come from Weapon5Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 4)
			{
				if (Bar1.fillAmount != Weapon5Range[0])
				{
					if (Bar1.fillAmount > Weapon5Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon5Range[0])
						{
							Bar1.fillAmount = Weapon5Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon5Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon5Range[0])
						{
							Bar1.fillAmount = Weapon5Range[0];
						}
					}
				}
				// Bar2 against Weapon5Range[1].
				if (Bar2.fillAmount != Weapon5Range[1])
				{
					if (Bar2.fillAmount > Weapon5Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon5Range[1])
						{
							Bar2.fillAmount = Weapon5Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon5Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon5Range[1])
						{
							Bar2.fillAmount = Weapon5Range[1];
						}
					}
				}
				// Bar3 against Weapon5Range[2].
				if (Bar3.fillAmount != Weapon5Range[2])
				{
					if (Bar3.fillAmount > Weapon5Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon5Range[2])
						{
							Bar3.fillAmount = Weapon5Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon5Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon5Range[2])
						{
							Bar3.fillAmount = Weapon5Range[2];
						}
					}
				}
			}
			// For counter 5, the targets come from Weapon6Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 5)
			{
				if (Bar1.fillAmount != Weapon6Range[0])
				{
					if (Bar1.fillAmount > Weapon6Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon6Range[0])
						{
							Bar1.fillAmount = Weapon6Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon6Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon6Range[0])
						{
							Bar1.fillAmount = Weapon6Range[0];
						}
					}
				}
				// Bar2 against Weapon6Range[1].
				if (Bar2.fillAmount != Weapon6Range[1])
				{
					if (Bar2.fillAmount > Weapon6Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon6Range[1])
						{
							Bar2.fillAmount = Weapon6Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon6Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon6Range[1])
						{
							Bar2.fillAmount = Weapon6Range[1];
						}
					}
				}
				// Bar3 against Weapon6Range[2].
				if (Bar3.fillAmount != Weapon6Range[2])
				{
					if (Bar3.fillAmount > Weapon6Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon6Range[2])
						{
							Bar3.fillAmount = Weapon6Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon6Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon6Range[2])
						{
							Bar3.fillAmount = Weapon6Range[2];
						}
					}
				}
			}
			// For counter 6, the targets come from Weapon7Range. This is the last block that also
			// appears in the inactive branch below.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 6)
			{
				if (Bar1.fillAmount != Weapon7Range[0])
				{
					if (Bar1.fillAmount > Weapon7Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon7Range[0])
						{
							Bar1.fillAmount = Weapon7Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon7Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon7Range[0])
						{
							Bar1.fillAmount = Weapon7Range[0];
						}
					}
				}
				// Bar2 against Weapon7Range[1].
				if (Bar2.fillAmount != Weapon7Range[1])
				{
					if (Bar2.fillAmount > Weapon7Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon7Range[1])
						{
							Bar2.fillAmount = Weapon7Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon7Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon7Range[1])
						{
							Bar2.fillAmount = Weapon7Range[1];
						}
					}
				}
				// Bar3 against Weapon7Range[2].
				if (Bar3.fillAmount != Weapon7Range[2])
				{
					if (Bar3.fillAmount > Weapon7Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon7Range[2])
						{
							Bar3.fillAmount = Weapon7Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon7Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon7Range[2])
						{
							Bar3.fillAmount = Weapon7Range[2];
						}
					}
				}
			}
			// For counter 7, the targets come from Weapon8Range. From here through counter 13, a
			// block exists only in this active branch, so these weapons animate only while
			// PrimaryWeapon is active in the hierarchy.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 7)
			{
				// If PrimaryWeapon becomes inactive partway through a move, this block stops being
				// reached. The bar then stays at whatever fill it had reached until the counter or
				// the active state changes.
				if (Bar1.fillAmount != Weapon8Range[0])
				{
					if (Bar1.fillAmount > Weapon8Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon8Range[0])
						{
							Bar1.fillAmount = Weapon8Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon8Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon8Range[0])
						{
							Bar1.fillAmount = Weapon8Range[0];
						}
					}
				}
				// Bar2 against Weapon8Range[1].
				if (Bar2.fillAmount != Weapon8Range[1])
				{
					if (Bar2.fillAmount > Weapon8Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon8Range[1])
						{
							Bar2.fillAmount = Weapon8Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon8Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon8Range[1])
						{
							Bar2.fillAmount = Weapon8Range[1];
						}
					}
				}
				// Bar3 against Weapon8Range[2].
				if (Bar3.fillAmount != Weapon8Range[2])
				{
					if (Bar3.fillAmount > Weapon8Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon8Range[2])
						{
							Bar3.fillAmount = Weapon8Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon8Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon8Range[2])
						{
							Bar3.fillAmount = Weapon8Range[2];
						}
					}
				}
			}
			// For counter 8, the targets come from Weapon9Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 8)
			{
				if (Bar1.fillAmount != Weapon9Range[0])
				{
					if (Bar1.fillAmount > Weapon9Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon9Range[0])
						{
							Bar1.fillAmount = Weapon9Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon9Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon9Range[0])
						{
							Bar1.fillAmount = Weapon9Range[0];
						}
					}
				}
				// Bar2 against Weapon9Range[1].
				if (Bar2.fillAmount != Weapon9Range[1])
				{
					if (Bar2.fillAmount > Weapon9Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon9Range[1])
						{
							Bar2.fillAmount = Weapon9Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon9Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon9Range[1])
						{
							Bar2.fillAmount = Weapon9Range[1];
						}
					}
				}
				// Bar3 against Weapon9Range[2].
				if (Bar3.fillAmount != Weapon9Range[2])
				{
					if (Bar3.fillAmount > Weapon9Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon9Range[2])
						{
							Bar3.fillAmount = Weapon9Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon9Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon9Range[2])
						{
							Bar3.fillAmount = Weapon9Range[2];
						}
					}
				}
			}
			// For counter 9, the targets come from Weapon10Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 9)
			{
				if (Bar1.fillAmount != Weapon10Range[0])
				{
					if (Bar1.fillAmount > Weapon10Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon10Range[0])
						{
							Bar1.fillAmount = Weapon10Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon10Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon10Range[0])
						{
							Bar1.fillAmount = Weapon10Range[0];
						}
					}
				}
				// Bar2 against Weapon10Range[1].
				if (Bar2.fillAmount != Weapon10Range[1])
				{
					if (Bar2.fillAmount > Weapon10Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon10Range[1])
						{
							Bar2.fillAmount = Weapon10Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon10Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon10Range[1])
						{
							Bar2.fillAmount = Weapon10Range[1];
						}
					}
				}
				// Bar3 against Weapon10Range[2].
				if (Bar3.fillAmount != Weapon10Range[2])
				{
					if (Bar3.fillAmount > Weapon10Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon10Range[2])
						{
							Bar3.fillAmount = Weapon10Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon10Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon10Range[2])
						{
							Bar3.fillAmount = Weapon10Range[2];
						}
					}
				}
			}
			// For counter 10, the targets come from Weapon11Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 10)
			{
				if (Bar1.fillAmount != Weapon11Range[0])
				{
					if (Bar1.fillAmount > Weapon11Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon11Range[0])
						{
							Bar1.fillAmount = Weapon11Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon11Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon11Range[0])
						{
							Bar1.fillAmount = Weapon11Range[0];
						}
					}
				}
				// Bar2 against Weapon11Range[1].
				if (Bar2.fillAmount != Weapon11Range[1])
				{
					if (Bar2.fillAmount > Weapon11Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon11Range[1])
						{
							Bar2.fillAmount = Weapon11Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon11Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon11Range[1])
						{
							Bar2.fillAmount = Weapon11Range[1];
						}
					}
				}
				// Bar3 against Weapon11Range[2].
				if (Bar3.fillAmount != Weapon11Range[2])
				{
					if (Bar3.fillAmount > Weapon11Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon11Range[2])
						{
							Bar3.fillAmount = Weapon11Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon11Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon11Range[2])
						{
							Bar3.fillAmount = Weapon11Range[2];
						}
					}
				}
			}
			// For counter 11, the targets come from Weapon12Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 11)
			{
				if (Bar1.fillAmount != Weapon12Range[0])
				{
					if (Bar1.fillAmount > Weapon12Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon12Range[0])
						{
							Bar1.fillAmount = Weapon12Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon12Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon12Range[0])
						{
							Bar1.fillAmount = Weapon12Range[0];
						}
					}
				}
				// Bar2 against Weapon12Range[1].
				if (Bar2.fillAmount != Weapon12Range[1])
				{
					if (Bar2.fillAmount > Weapon12Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon12Range[1])
						{
							Bar2.fillAmount = Weapon12Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon12Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon12Range[1])
						{
							Bar2.fillAmount = Weapon12Range[1];
						}
					}
				}
				// Bar3 against Weapon12Range[2].
				if (Bar3.fillAmount != Weapon12Range[2])
				{
					if (Bar3.fillAmount > Weapon12Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon12Range[2])
						{
							Bar3.fillAmount = Weapon12Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon12Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon12Range[2])
						{
							Bar3.fillAmount = Weapon12Range[2];
						}
					}
				}
			}
			// For counter 12, the targets come from Weapon13Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 12)
			{
				if (Bar1.fillAmount != Weapon13Range[0])
				{
					if (Bar1.fillAmount > Weapon13Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon13Range[0])
						{
							Bar1.fillAmount = Weapon13Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon13Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon13Range[0])
						{
							Bar1.fillAmount = Weapon13Range[0];
						}
					}
				}
				// Bar2 against Weapon13Range[1].
				if (Bar2.fillAmount != Weapon13Range[1])
				{
					if (Bar2.fillAmount > Weapon13Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon13Range[1])
						{
							Bar2.fillAmount = Weapon13Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon13Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon13Range[1])
						{
							Bar2.fillAmount = Weapon13Range[1];
						}
					}
				}
				// Bar3 against Weapon13Range[2].
				if (Bar3.fillAmount != Weapon13Range[2])
				{
					if (Bar3.fillAmount > Weapon13Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon13Range[2])
						{
							Bar3.fillAmount = Weapon13Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon13Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon13Range[2])
						{
							Bar3.fillAmount = Weapon13Range[2];
						}
					}
				}
			}
			// For counter 13, the targets come from Weapon14Range. This is the highest counter
			// matched anywhere, and the block is reached only while PrimaryWeapon is active.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 13)
			{
				if (Bar1.fillAmount != Weapon14Range[0])
				{
					if (Bar1.fillAmount > Weapon14Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon14Range[0])
						{
							Bar1.fillAmount = Weapon14Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon14Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon14Range[0])
						{
							Bar1.fillAmount = Weapon14Range[0];
						}
					}
				}
				// Bar2 against Weapon14Range[1].
				if (Bar2.fillAmount != Weapon14Range[1])
				{
					if (Bar2.fillAmount > Weapon14Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon14Range[1])
						{
							Bar2.fillAmount = Weapon14Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon14Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon14Range[1])
						{
							Bar2.fillAmount = Weapon14Range[1];
						}
					}
				}
				// Bar3 against Weapon14Range[2], the last bar checked in the active branch.
				if (Bar3.fillAmount != Weapon14Range[2])
				{
					if (Bar3.fillAmount > Weapon14Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon14Range[2])
						{
							Bar3.fillAmount = Weapon14Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon14Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon14Range[2])
						{
							Bar3.fillAmount = Weapon14Range[2];
							return;
						}
					}
				}
			}
		}
		else
		{
			// Reached when PrimaryWeapon is not active in the hierarchy. Counters 0 to 6 are
			// animated exactly as in the active branch, using Weapon1Range to Weapon7Range.
			// Counters 7 to 13 match nothing here, so in that state the bars freeze and neither
			// flag is changed.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 0)
			{
				// This is the same per-bar routine as in the active branch. The decrease is tried
				// first, the shared flags gate it, and each bar is snapped onto its target once it
				// passes it.
				if (Bar1.fillAmount != Weapon1Range[0])
				{
					if (Bar1.fillAmount > Weapon1Range[0] && Up == false)
					{
						// Setting Down here has the same shared effect as in the active branch.
						// The flags do not depend on which branch ran.
						Down = true;
						// The step size is the same in both branches: (1 / time) * Time.deltaTime.
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon1Range[0])
						{
							Bar1.fillAmount = Weapon1Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon1Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon1Range[0])
						{
							Bar1.fillAmount = Weapon1Range[0];
						}
					}
				}
				// Bar2 against Weapon1Range[1] while PrimaryWeapon is inactive.
				if (Bar2.fillAmount != Weapon1Range[1])
				{
					if (Bar2.fillAmount > Weapon1Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon1Range[1])
						{
							Bar2.fillAmount = Weapon1Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon1Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon1Range[1])
						{
							Bar2.fillAmount = Weapon1Range[1];
						}
					}
				}
				// Bar3 against Weapon1Range[2] while PrimaryWeapon is inactive.
				if (Bar3.fillAmount != Weapon1Range[2])
				{
					if (Bar3.fillAmount > Weapon1Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon1Range[2])
						{
							Bar3.fillAmount = Weapon1Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon1Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon1Range[2])
						{
							Bar3.fillAmount = Weapon1Range[2];
						}
					}
				}
			}
			// For counter 1 while PrimaryWeapon is inactive, the targets come from Weapon2Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 1)
			{
				if (Bar1.fillAmount != Weapon2Range[0])
				{
					if (Bar1.fillAmount > Weapon2Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon2Range[0])
						{
							Bar1.fillAmount = Weapon2Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon2Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon2Range[0])
						{
							Bar1.fillAmount = Weapon2Range[0];
						}
					}
				}
				// Bar2 against Weapon2Range[1].
				if (Bar2.fillAmount != Weapon2Range[1])
				{
					if (Bar2.fillAmount > Weapon2Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon2Range[1])
						{
							Bar2.fillAmount = Weapon2Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon2Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon2Range[1])
						{
							Bar2.fillAmount = Weapon2Range[1];
						}
					}
				}
				// Bar3 against Weapon2Range[2].
				if (Bar3.fillAmount != Weapon2Range[2])
				{
					if (Bar3.fillAmount > Weapon2Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon2Range[2])
						{
							Bar3.fillAmount = Weapon2Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon2Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon2Range[2])
						{
							Bar3.fillAmount = Weapon2Range[2];
						}
					}
				}
			}
			// For counter 2 while PrimaryWeapon is inactive, the targets come from Weapon3Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 2)
			{
				if (Bar1.fillAmount != Weapon3Range[0])
				{
					if (Bar1.fillAmount > Weapon3Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon3Range[0])
						{
							Bar1.fillAmount = Weapon3Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon3Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon3Range[0])
						{
							Bar1.fillAmount = Weapon3Range[0];
						}
					}
				}
				// Bar2 against Weapon3Range[1].
				if (Bar2.fillAmount != Weapon3Range[1])
				{
					if (Bar2.fillAmount > Weapon3Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon3Range[1])
						{
							Bar2.fillAmount = Weapon3Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon3Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon3Range[1])
						{
							Bar2.fillAmount = Weapon3Range[1];
						}
					}
				}
				// Bar3 against Weapon3Range[2].
				if (Bar3.fillAmount != Weapon3Range[2])
				{
					if (Bar3.fillAmount > Weapon3Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon3Range[2])
						{
							Bar3.fillAmount = Weapon3Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon3Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon3Range[2])
						{
							Bar3.fillAmount = Weapon3Range[2];
						}
					}
				}
			}
			// For counter 3 while PrimaryWeapon is inactive, the targets come from Weapon4Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 3)
			{
				if (Bar1.fillAmount != Weapon4Range[0])
				{
					if (Bar1.fillAmount > Weapon4Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon4Range[0])
						{
							Bar1.fillAmount = Weapon4Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon4Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon4Range[0])
						{
							Bar1.fillAmount = Weapon4Range[0];
						}
					}
				}
				// Bar2 against Weapon4Range[1].
				if (Bar2.fillAmount != Weapon4Range[1])
				{
					if (Bar2.fillAmount > Weapon4Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon4Range[1])
						{
							Bar2.fillAmount = Weapon4Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon4Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon4Range[1])
						{
							Bar2.fillAmount = Weapon4Range[1];
						}
					}
				}
				// Bar3 against Weapon4Range[2].
				if (Bar3.fillAmount != Weapon4Range[2])
				{
					if (Bar3.fillAmount > Weapon4Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon4Range[2])
						{
							Bar3.fillAmount = Weapon4Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon4Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon4Range[2])
						{
							Bar3.fillAmount = Weapon4Range[2];
						}
					}
				}
			}
			// For counter 4 while PrimaryWeapon is inactive, the targets come from Weapon5Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 4)
			{
				if (Bar1.fillAmount != Weapon5Range[0])
				{
					if (Bar1.fillAmount > Weapon5Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon5Range[0])
						{
							Bar1.fillAmount = Weapon5Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon5Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon5Range[0])
						{
							Bar1.fillAmount = Weapon5Range[0];
						}
					}
				}
				// Bar2 against Weapon5Range[1].
				if (Bar2.fillAmount != Weapon5Range[1])
				{
					if (Bar2.fillAmount > Weapon5Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon5Range[1])
						{
							Bar2.fillAmount = Weapon5Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon5Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon5Range[1])
						{
							Bar2.fillAmount = Weapon5Range[1];
						}
					}
				}
				// Bar3 against Weapon5Range[2].
				if (Bar3.fillAmount != Weapon5Range[2])
				{
					if (Bar3.fillAmount > Weapon5Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon5Range[2])
						{
							Bar3.fillAmount = Weapon5Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon5Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon5Range[2])
						{
							Bar3.fillAmount = Weapon5Range[2];
						}
					}
				}
			}
			// For counter 5 while PrimaryWeapon is inactive, the targets come from Weapon6Range.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 5)
			{
				if (Bar1.fillAmount != Weapon6Range[0])
				{
					if (Bar1.fillAmount > Weapon6Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon6Range[0])
						{
							Bar1.fillAmount = Weapon6Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon6Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon6Range[0])
						{
							Bar1.fillAmount = Weapon6Range[0];
						}
					}
				}
				// Bar2 against Weapon6Range[1].
				if (Bar2.fillAmount != Weapon6Range[1])
				{
					if (Bar2.fillAmount > Weapon6Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon6Range[1])
						{
							Bar2.fillAmount = Weapon6Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon6Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon6Range[1])
						{
							Bar2.fillAmount = Weapon6Range[1];
						}
					}
				}
				// Bar3 against Weapon6Range[2].
				if (Bar3.fillAmount != Weapon6Range[2])
				{
					if (Bar3.fillAmount > Weapon6Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon6Range[2])
						{
							Bar3.fillAmount = Weapon6Range[2];
						}
					}
					if (Bar3.fillAmount < Weapon6Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon6Range[2])
						{
							Bar3.fillAmount = Weapon6Range[2];
						}
					}
				}
			}
			// For counter 6 while PrimaryWeapon is inactive, the targets come from Weapon7Range.
			// This is the last case in this branch; any higher counter leaves all three bars
			// unchanged.
			if (Button_Which_Show_Weapon_OneByOne.CounterForWeapon == 6)
			{
				// For example, take Weapon7Range[0] = 0.5, Bar1 at 0.2, Up true and Down false.
				// The shrink test fails because the bar is below its target. The grow test passes,
				// so Bar1 rises by one step this frame.
				if (Bar1.fillAmount != Weapon7Range[0])
				{
					if (Bar1.fillAmount > Weapon7Range[0] && Up == false)
					{
						Down = true;
						Bar1.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar1.fillAmount < Weapon7Range[0])
						{
							Bar1.fillAmount = Weapon7Range[0];
						}
					}
					if (Bar1.fillAmount < Weapon7Range[0] && Down == false)
					{
						Up = true;
						Bar1.fillAmount += 1 / time * Time.deltaTime;
						if (Bar1.fillAmount > Weapon7Range[0])
						{
							Bar1.fillAmount = Weapon7Range[0];
						}
					}
				}
				// Bar2 against Weapon7Range[1].
				if (Bar2.fillAmount != Weapon7Range[1])
				{
					if (Bar2.fillAmount > Weapon7Range[1] && Up == false)
					{
						Down = true;
						Bar2.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar2.fillAmount < Weapon7Range[1])
						{
							Bar2.fillAmount = Weapon7Range[1];
						}
					}
					if (Bar2.fillAmount < Weapon7Range[1] && Down == false)
					{
						Up = true;
						Bar2.fillAmount += 1 / time * Time.deltaTime;
						if (Bar2.fillAmount > Weapon7Range[1])
						{
							Bar2.fillAmount = Weapon7Range[1];
						}
					}
				}
				// Bar3 against Weapon7Range[2]. This is the final comparison in Update while
				// PrimaryWeapon is inactive.
				if (Bar3.fillAmount != Weapon7Range[2])
				{
					if (Bar3.fillAmount > Weapon7Range[2] && Up == false)
					{
						Down = true;
						Bar3.fillAmount -= 1 / time * Time.deltaTime;
						if (Bar3.fillAmount < Weapon7Range[2])
						{
							Bar3.fillAmount = Weapon7Range[2];
						}
					}
					// Grows Bar3 only while Down is still false. If Bar1 or Bar2 shrank this frame
					// or earlier, Bar3 stays below its target.
					if (Bar3.fillAmount < Weapon7Range[2] && Down == false)
					{
						Up = true;
						Bar3.fillAmount += 1 / time * Time.deltaTime;
						if (Bar3.fillAmount > Weapon7Range[2])
						{
							Bar3.fillAmount = Weapon7Range[2];
						}
					}
				}
			}
		}
	}
}
