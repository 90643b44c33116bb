/*
 * Loads DragonBones data from asset bundles into the shared UnityFactory. It then builds armatures
 * from that data, puts them into slots or moves them between positions with DOTween, and disposes
 * them when a loop or tween ends. An armature marked independent is detached from its parent's
 * clock and added to the factory's clock, so it keeps animating on its own. The finish handlers
 * take it back off that clock before disposing it. The move helpers can call a Lua function when
 * the move completes, and some pass it the moved armature.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using LuaInterface;
using DG.Tweening;
using FrameWork;
using Transform = UnityEngine.Transform;
using AnimationState = DragonBones.AnimationState;

public class DraBonManager : Singleton<DraBonManager> {
	/// <summary>
	/// Tween duration, in seconds, for the flight in BuildTweenArmature.
	/// </summary>
	private static int TWEEN_TIME = 1;

	/// <summary>
	/// Loads "dbres/&lt;dataName&gt;.assetbundle" through LoadMons, which always loads for non-UGUI use;
	/// isUgui is not passed on.
	/// </summary>
	public void LoadData(string dataName, bool isUgui = false) {
		LoadMons(dataName);
	}

	/// <summary>
	/// Loads the effect armatures of "dbres/&lt;dataName&gt;.assetbundle" through LoadMons.
	/// </summary>
	public void LoadEffectData(string dataName, bool isUgui = false) {
		LoadMons(dataName);
	}

	/// <summary>
	/// Loads the bone effect armatures of "dbres/boneeffect.assetbundle" through LoadMons.
	/// </summary>
	public void LoadBoneEffectData(bool isUgui = false) {
		LoadMons("boneeffect");
	}

	/// <summary>
	/// Builds the bundle path from res, so "hero" becomes "dbres/hero.assetbundle". If the wrapper
	/// has no asset, nothing is loaded and no error is logged; otherwise every UnityDragonBonesData
	/// in the bundle is added to the factory.
	/// </summary>
	public void LoadMons(string res) {
		AssetBundleWrapper ab = ABMgr.ins.GetAB("dbres/" + res + ".assetbundle");

		if (ab.asset != null)
		{
			DragonBones.UnityDragonBonesData[] assets = ab.asset.LoadAllAssets<DragonBones.UnityDragonBonesData>();
			for (int i = 0; i < assets.Length; i++)
			{
				UnityFactory.factory.LoadData(assets[i], false, 1f, 1f);
			}
		}
		
	}

	/// <summary>
	/// Tries a cheap switch first: if the slot already lists a display named replaceName, the first
	/// match becomes the shown display. Only when nothing matches does it build a new armature and
	/// set it as the slot's child armature. It returns false on a null component, an empty name, a
	/// missing slot or an unknown armature.
	/// </summary>
	public bool ReplaceSlot(UnityArmatureComponent uac, string slotName, string replaceName) {
		if (uac == null)
		{
			return false;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(replaceName)) {
			return false;
		}
		UnitySlot uSlot = uac.armature.GetSlot(slotName) as UnitySlot;

		if (uSlot == null) {
			Debug.Log("can not find slot name:" + slotName + " in armature : " + uac.name);
			return false;
		}

		if(uSlot.displayListName != null && uSlot.displayListName.Count > 0)
        {
			for(int i=0; i< uSlot.displayListName.Count; i++)
            {
				if(uSlot.displayListName[i] == replaceName)
                {
					uSlot.displayIndex = i;
					return true;
                }
            }
        }
		// Reached only when no display in the slot's list has the requested name.
		Armature childArmature = UnityFactory.factory.BuildArmature(replaceName);
		if ( childArmature == null) {
			Debug.Log("can not find armature name:" + replaceName);
			return false;
		}

		uSlot.childArmature = childArmature;
		return true;
	}



	/// <summary>
	/// Looks up two levels: armatureSlot on uac, then slotName inside that slot's child armature.
	/// The new effect armature goes into the inner slot, and the method returns it, or null on any
	/// failed lookup.
	/// </summary>
	public Armature ReplaceSlotEffect(UnityArmatureComponent uac, string armatureSlot, string slotName, string replaceName, bool isIndependent) {
		if (uac == null)
		{
			return null;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(replaceName)) {
			return null;
		}
		Slot slot = uac.armature.GetSlot(armatureSlot);
		if (slot == null) {
			Debug.Log("can not find armature name:" + armatureSlot + " in armature : " + uac.name);
			return null;
		}

		UnitySlot uSlot = slot.childArmature.GetSlot(slotName) as UnitySlot;

		if (uSlot == null) {
			Debug.Log("can not find uslot name:" + slotName + " in armature : " + uac.name);
			return null;
		}

		Armature childArmature = UnityFactory.factory.BuildArmature(replaceName);
		if (childArmature == null) {
			Debug.Log("can not find armature name:" + replaceName);
			return null;
		}
		// The listener is added before Play, so the LOOP_COMPLETE at the end of the single play
		// (play count 1) reaches HandleEffectFinish, which disposes the effect.
		childArmature.eventDispatcher.AddDBEventListener(EventObject.LOOP_COMPLETE, HandleEffectFinish);
		childArmature.animation.Play("idle", 1);

		uSlot.InvalidUpdate();

		uSlot.childArmature = childArmature;

		// An independent effect loses its parent clock and is unparented. SetParent(null) keeps
		// its world position, which then becomes its localPosition; only z is cleared. It is then
		// added to the factory clock so it keeps advancing, and HandleEffectFinish removes it from
		// that clock again.
		if (isIndependent)
        {
			childArmature.clock = null;
			childArmature.isIndependent = true;
			Transform transform = (childArmature.display as GameObject).transform;
			transform.SetParent(null);
			Vector3 tmp = transform.localPosition;
			tmp.z = 0;
			transform.localPosition = tmp;
			UnityFactory.factory.clock.Add(childArmature);
		}
			
		return childArmature;
	}

	/// <summary>
	/// Loads the particle prefab at Resources "p/Prefabs/&lt;particlePath&gt;" and instantiates it
	/// on layer 3. The position is the component's local position plus the slot display's local
	/// position. The instance is neither parented nor kept by this class.
	/// </summary>
	public  void PlaceEffectInSlot(UnityArmatureComponent uac, string armatureSlot, string particlePath)
    {
		if (uac == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(armatureSlot))
		{
			return;
		}
		Slot slot = uac.armature.GetSlot(armatureSlot);
		if (slot == null)
		{
			Debug.Log("can not find armature name:" + armatureSlot + " in armature : " + uac.name);
			return;
		}

		Transform transform = (slot.display as GameObject).transform;

		Vector3 pos = Camera.main.ScreenToWorldPoint(transform.position);
		Debug.Log(pos);
		Debug.Log(uac.gameObject.transform.localPosition);

		ParticleSystem pSystem = Resources.Load<ParticleSystem>("p/Prefabs/" + particlePath);//创建一个特效
		GameObject particle_system_hit = GameObject.Instantiate(pSystem.gameObject);//实例化特效
		particle_system_hit.layer = 3;
		// For example, a component at (2,0,0) and a slot display at (0.5,1,0) place the particles
		// at (2.5,1,0).
		particle_system_hit.transform.position = uac.gameObject.transform.localPosition + transform.localPosition;//设置发射坐标
	}

	/// <summary>
	/// The listener removes itself, so a later loop cannot remove the armature a second time. The
	/// armature is then disposed with its display.
	/// </summary>
	private void HandleEffectFinish(string type, EventObject eventObject) {
		eventObject.armature.eventDispatcher.RemoveDBEventListener(EventObject.LOOP_COMPLETE, HandleEffectFinish);
		eventObject.armature.RemoveFromParent();

		// Only independent armatures were added to the factory clock, so only they are removed
		// from it.
		if (eventObject.armature.isIndependent)
			UnityFactory.factory.clock.Remove(eventObject.armature);
		eventObject.armature.Dispose();
	}

	/// <summary>
	/// Uses the same two-level slot lookup as ReplaceSlotEffect, but the new armature is always
	/// made independent. It flies to tarPos in world space over TWEEN_TIME, and HandleTweenFinish
	/// disposes it on arrival instead of a loop listener.
	/// </summary>
	public void BuildTweenArmature(UnityArmatureComponent uac, string armatureSlot, string slotName, string replaceName, Vector3 tarPos) {
		if (uac == null)
		{
			return;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(replaceName)) {
			return;
		}
		Slot slot = uac.armature.GetSlot(armatureSlot);
		if (slot == null) {
			Debug.Log("can not find armature name:" + slotName + " in armature : " + uac.name);
			return;
		}

		UnitySlot uSlot = slot.childArmature.GetSlot(slotName) as UnitySlot;

		if (uSlot == null) {
			Debug.Log("can not find uslot name:" + slotName + " in armature : " + uac.name);
			return;
		}

		Armature childArmature = UnityFactory.factory.BuildArmature(replaceName);
		if (childArmature == null) {
			Debug.Log("can not find armature name:" + replaceName);
			return;
		}


		uSlot.InvalidUpdate();
		uSlot.childArmature = childArmature;

		childArmature.animation.Play("idle", -1);
		childArmature.clock = null;
		childArmature.isIndependent = true;
		Transform transform = (childArmature.display as GameObject).transform;
		transform.SetParent(null);
		Vector3 tmp = transform.localPosition;
		tmp.z = 0;
		transform.localPosition = tmp;
		UnityFactory.factory.clock.Add(childArmature);


		transform.DOMove(tarPos, TWEEN_TIME).OnComplete(() =>
		{
			HandleTweenFinish(childArmature);
		}
		);
	}

	/// <summary>
	/// Detaches the armature. It is taken off the factory clock and disposed only when it is
	/// independent. Every caller in this class sets isIndependent before its tween can finish, so
	/// their armatures are always disposed.
	/// </summary>
	private void HandleTweenFinish(Armature arm) {
		arm.RemoveFromParent();

		if (arm.isIndependent)
		{
			UnityFactory.factory.clock.Remove(arm);
			arm.Dispose();
		}
	}

	/// <summary>
	/// Builds an effectName armature and moves it from the source slot's position to the target
	/// slot's position. An unknown effectName returns without a log.
	/// </summary>
	public void ThrowArmatureTo(UnityArmatureComponent uac, string slotName, UnityArmatureComponent to, string enemySlotName, string effectName, float time = 1) {
		if (uac == null || to == null)
		{
			Debug.Log("uac = " + uac + "to = " + to);
			return;
		}
		if (string.IsNullOrEmpty(slotName) || string.IsNullOrEmpty(effectName))
		{
			return;
		}
		Slot slot = uac.armature.GetSlot(slotName);
		if (slot == null)
		{
			Debug.Log("can not find armature name:" + slotName + " in armature : " + uac.name);
			return;
		}

		Slot to_slot = to.armature.GetSlot(enemySlotName);
		if (to_slot == null)
		{
			Debug.Log("2can not find armature name:" + enemySlotName + " in armature : " + to.name);
			return;
		}

		Armature arm = UnityFactory.factory.BuildArmature(effectName);
		if (arm != null)
		{
			AnimationState aniState = arm.animation.Play("idle", -1);
			// Each end is the component's local position plus its slot display's local position.
			// For example, (1,0,0)+(0,2,0) gives a start of (1,2,0).
			Vector3[] throwPath = new Vector3[2] { uac.transform.localPosition + (slot.display as GameObject).transform.localPosition, to.transform.localPosition + (to_slot.display as GameObject).transform.localPosition };

			GameObject gameObject = arm.display as GameObject;
			gameObject.transform.localPosition = throwPath[0];
			// The flight lasts one full play of "idle", taken from the state's totalTime.
			Tweener tween = gameObject.transform.DOMove(throwPath[1], aniState.totalTime);
			UnityFactory.factory.clock.Add(arm);
			// Set so that HandleTweenFinish removes the armature from the factory clock and
			// disposes it.
			arm.isIndependent = true;
			tween.OnComplete(() =>
			{
				HandleTweenFinish(arm);
			}
			);
		}
	}

	/// <summary>
	/// Throws the "weapon" armature showing the display named slotName, from the source's "weapon"
	/// slot to the target slot. Nothing is thrown when no display has that name, and the built armature
	/// is disposed.
	/// </summary>
	public void ThrowWeaponTo(UnityArmatureComponent uac, string slotName, UnityArmatureComponent to, string enemySlotName, float time = 1)
    {
		if (uac == null || to == null)
		{
			Debug.Log("uac = " + uac + "to = " + to);
			return;
		}
		if (string.IsNullOrEmpty(slotName))
		{
			return;
		}
		// The thrown weapon always starts at the source's "weapon" slot render display, whatever
		// slotName says; slotName only chooses which display the thrown armature shows.
		UnitySlot slot = uac.armature.GetSlot("weapon") as UnitySlot;
		if (slot == null)
		{
			Debug.Log("can not find armature name:" + slotName + " in armature : " + uac.name);
			return;
		}

		Slot to_slot = to.armature.GetSlot(enemySlotName) ;
		if (to_slot == null)
		{
			Debug.Log("2can not find armature name:" + enemySlotName + " in armature : " + to.name);
			return;
		}

		Armature arm = UnityFactory.factory.BuildArmature("weapon");
		if (arm == null)
		{
			return;
		}
		bool hasSlot = false;
		UnitySlot slotLeft = arm.GetSlot("weapon") as UnitySlot;
		if (slotLeft.displayListName != null && slotLeft.displayListName.Count > 0)
		{
			// There is no break, so if the name appears more than once, the last match sets
			// displayIndex, unlike ReplaceSlot where the first match wins.
			for (int i = 0; i < slotLeft.displayListName.Count; i++)
			{
				if (slotLeft.displayListName[i] == slotName)
				{
					slotLeft.displayIndex = i;
					hasSlot = true;
				}
			}
		}

		if (arm != null && hasSlot)
		{
			AnimationState aniState = arm.animation.Play("throw", -1);

			Vector3[] throwPath = new Vector3[2] { uac.transform.localPosition + slot.renderDisplay.transform.localPosition, to.transform.localPosition + (to_slot.display as GameObject).transform.localPosition };

			GameObject gameObject = arm.display as GameObject;
			gameObject.transform.localPosition = throwPath[0];
			Tweener tween = gameObject.transform.DOMove(throwPath[1], aniState.totalTime);
		
			UnityFactory.factory.clock.Add(arm);
			arm.isIndependent = true;
			tween.OnComplete(()=>
			{
				HandleTweenFinish(arm);
			}
			);
		}
		else
		{
			// No display matched, so the unused armature is disposed right away.
			arm.Dispose();
		}
	}

	public UnityArmatureComponent BuildUnityArmature(GameObject go, string armatureName, bool isUgui = false) {
		UnityArmatureComponent am = UnityFactory.factory.BuildArmatureComponent(armatureName, null, null, null, go, isUgui);
		am.sortingLayerName = am.sortingLayerName;
		am.sortingOrder = am.sortingOrder;
		return am;
	}

	/// <summary>
	/// Tweens the object's world position over time seconds. A non-null Lua function is called with
	/// no arguments when the tween completes.
	/// </summary>
	public void DOMove(GameObject go, Vector3 v3, float time, LuaFunction complete) {
		Tweener tween = go.transform.DOMove(v3, time);
		if (complete != null) {
			tween.OnComplete(() => {
				complete.Call();
			});
		}
	}



	/// <summary>
	/// Faces the armature toward its target before moving: flipX is true only when the target x is
	/// greater than the current local x. For example, local x 1 and target x 3 give true, while
	/// equal x values give false. The Lua callback receives the armature. When isIndependent is
	/// set, the armature joins the factory clock, and nothing in this method removes it.
	/// </summary>
	public void DOMoveArm(Armature arm, Vector3 v3, float time, LuaFunction complete, bool isIndependent)
	{
		GameObject go = arm.display as GameObject;
		if(v3.x > go.transform.localPosition.x)
        {
			arm.flipX = true;
        }
        else
        {
			arm.flipX = false;
		}
		Tweener tween = go.transform.DOMove(v3, time);
		if (complete != null)
		{
			tween.OnComplete(() =>
			{
				complete.Call<Armature>(arm);
			});
		}

		if (isIndependent)
		{
			arm.isIndependent = true;
			UnityFactory.factory.clock.Add(arm);
		}
	}

	/// <summary>
	/// Copies the 1-based Lua table into a 0-based array, so a table of 3 points fills paths[0] to
	/// paths[2]. The armature's display then follows a linear path through those points.
	/// </summary>
	public void DOMovePath(Armature arm, LuaTable ltab, float time, LuaFunction complete, bool isIndependent)
	{
		Vector3[] paths = new Vector3[ltab.Length];
		for (int i = 1; i <= ltab.Length; i++)
		{
			// Each element must be a Vector3; a value of any other type fails the cast.
			paths[i - 1] = (Vector3)(ltab[i]);
		}
		GameObject go = arm.display as GameObject;
		Tweener tween =go.transform.DOPath(paths, time, PathType.Linear, PathMode.Full3D, resolution: 10);
		if (complete != null)
		{
			tween.OnComplete(() =>
			{
				complete.Call<Armature>(arm);
			});
		}

		if (isIndependent)
		{
			arm.isIndependent = true;
			UnityFactory.factory.clock.Add(arm);
		}
	}
}
