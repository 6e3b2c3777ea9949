/*
 * Holds one boolean per world event (trigger zones, chests, doors, bosses and two middle points)
 * and copies them into PlayerPrefs together with the hero's CharacterStats and position. Start
 * looks up the Player-tagged object and, only if it is found, calls LoadGame. LoadGame either
 * begins a fresh run by loading the next scene, or restores every saved value and then loads the
 * saved scene. The pause, focus and quit callbacks call SaveGame, which writes the same keys back
 * and flushes them. Level objects read flags by name through IsTriggered and set them through the
 * parameterless methods whose names match its cases.
 */
using UnityEngine;

[System.Serializable]

public class WorldState : MonoBehaviour
{
	/// <summary>
	/// Flags start false. Within this class the setters below only turn flags on, and only
	/// UndoWizard turns one off; LoadGame and SaveGame move the saved ones to and from PlayerPrefs.
	/// </summary>
	public bool finalSwordTriggered = false;
	public bool beachUnderTriggered = false;
	public bool desert1Triggered = false;
	public bool desert2Triggered = false;
	public bool desert3Triggered = false;
	public bool seaUnderTriggered = false;
	public bool chestFinal = false;
	public bool chestForest = false;
	public bool chestForest2 = false;
	public bool chestTunnel = false;
	public bool chestBeach = false;
	public bool chestBeachUnder = false;
	public bool chestDesert = false;
	public bool chestDesert2 = false;
	public bool chestDesert3 = false;
	public bool chestDesert4 = false;
	public bool chestDesert5 = false;
	public bool chestDesertUnder = false;
	public bool chestSeaTemple = false;
	public bool chestSeaTemple2 = false;
	public bool chestSeaTemple3 = false;
	public bool chestSeaTemple4 = false;
	public bool chestSeaTemple5 = false;
	public bool chestTower = false;
	public bool chestTower2 = false;
	public bool chestTower3 = false;
	public bool chestTower4 = false;
	public bool doorFinal = false;
	public bool doorOpening = false;
	public bool doorBeach = false;
	public bool doorDesert = false;
	public bool doorSeaTemple = false;
	public bool doorTower1 = false;
	public bool doorTower2 = false;
	public bool bossGolem = false;
	public bool bossSkeleton = false;
	public bool bossEyeball = false;
	public bool bossWizard = false;
	public bool beachUnderMiddle = false;
	public bool desertMiddle = false;

	/// <summary>
	/// Found by tag in Start. While it is null, SaveGame returns at once and LoadGame is never
	/// called from Start.
	/// </summary>
	public GameObject player;

	public void Start()
	{
		// FindGameObjectWithTag returns null when no object has the tag, and the check below then
		// skips loading entirely.
		player = GameObject.FindGameObjectWithTag("Player");
		if(player)
		{
			LoadGame ();
		}
	}

	/// <summary>
	/// Taking no bool parameter, this runs on both pausing and resuming, so each of them triggers a
	/// save.
	/// </summary>
	public void OnApplicationPause()
	{
		SaveGame();
	}

	/// <summary>
	/// Runs whenever focus changes, whether it is gained or lost, so switching away from the app
	/// saves as well.
	/// </summary>
	public void OnApplicationFocus()
	{
		SaveGame ();
	}

	public void OnApplicationQuit()
	{
		SaveGame();
	}

	public void LoadGame()
	{
		// A NewGame object in the scene forces a fresh start even when a save exists. It is
		// destroyed so it stops forcing that.
		GameObject newGame = GameObject.Find ("NewGame");
		// SaveGame always writes currentLevel, so a missing key means no save has ever completed.
		if (!PlayerPrefs.HasKey("currentLevel") || newGame!=null)
		{
			if (newGame != null) {
				Destroy(newGame);
			}
			// GetComponent is called straight on the Find result, so an object named Loading with
			// an exSprite must be in the scene for either branch to reach its scene load.
			GameObject.Find ("Loading").GetComponent<exSprite>().enabled = true;
			// A fresh game goes to the next scene by build index, for example from 0 to 1.
			Application.LoadLevel (Application.loadedLevel+1);
		}
		else
		{
			// A stored 1 means true. A missing key falls back to 0, and any value other than 1
			// reads as false.
			finalSwordTriggered = PlayerPrefs.GetInt ("finalSwordTriggered", 0) == 1;
			beachUnderTriggered = PlayerPrefs.GetInt ("beachUnderTriggered", 0) == 1;
			desert1Triggered = PlayerPrefs.GetInt ("desert1Triggered", 0) == 1;
			desert2Triggered = PlayerPrefs.GetInt ("desert2Triggered", 0) == 1;
			desert3Triggered = PlayerPrefs.GetInt ("desert3Triggered", 0) == 1;
			seaUnderTriggered = PlayerPrefs.GetInt ("seaUnderTriggered", 0) == 1;
			chestFinal = PlayerPrefs.GetInt ("chestFinal", 0) == 1;
			chestForest = PlayerPrefs.GetInt ("chestForest", 0) == 1;
			chestForest2 = PlayerPrefs.GetInt ("chestForest2", 0) == 1;
			chestTunnel = PlayerPrefs.GetInt ("chestTunnel", 0) == 1;
			chestBeach = PlayerPrefs.GetInt ("chestBeach", 0) == 1;
			chestBeachUnder = PlayerPrefs.GetInt ("chestBeachUnder", 0) == 1;
			chestDesert = PlayerPrefs.GetInt ("chestDesert", 0) == 1;
			chestDesert2 = PlayerPrefs.GetInt ("chestDesert2", 0) == 1;
			chestDesert3 = PlayerPrefs.GetInt ("chestDesert3", 0) == 1;
			chestDesert4 = PlayerPrefs.GetInt ("chestDesert4", 0) == 1;
			chestDesert5 = PlayerPrefs.GetInt ("chestDesert5", 0) == 1;
			chestDesertUnder = PlayerPrefs.GetInt ("chestDesertUnder", 0) == 1;
			chestSeaTemple = PlayerPrefs.GetInt ("chestSeaTemple", 0) == 1;
			chestSeaTemple2 = PlayerPrefs.GetInt ("chestSeaTemple2", 0) == 1;
			chestSeaTemple3 = PlayerPrefs.GetInt ("chestSeaTemple3", 0) == 1;
			chestSeaTemple4 = PlayerPrefs.GetInt ("chestSeaTemple4", 0) == 1;
			chestSeaTemple5 = PlayerPrefs.GetInt ("chestSeaTemple5", 0) == 1;
			chestTower = PlayerPrefs.GetInt ("chestTower", 0) == 1;
			chestTower2 = PlayerPrefs.GetInt ("chestTower2", 0) == 1;
			chestTower3 = PlayerPrefs.GetInt ("chestTower3", 0) == 1;
			chestTower4 = PlayerPrefs.GetInt ("chestTower4", 0) == 1;
			doorFinal = PlayerPrefs.GetInt ("doorFinal", 0) == 1;
			doorBeach = PlayerPrefs.GetInt ("doorBeach", 0) == 1;
			doorDesert = PlayerPrefs.GetInt ("doorDesert", 0) == 1;
			doorSeaTemple = PlayerPrefs.GetInt ("doorSeaTemple", 0) == 1;
			doorTower1 = PlayerPrefs.GetInt ("doorTower1", 0) == 1;
			doorTower2 = PlayerPrefs.GetInt ("doorTower2", 0) == 1;
			bossGolem = PlayerPrefs.GetInt ("bossGolem", 0) == 1;
			bossSkeleton = PlayerPrefs.GetInt ("bossSkeleton", 0) == 1;
			bossEyeball = PlayerPrefs.GetInt ("bossEyeball", 0) == 1;
			bossWizard = PlayerPrefs.GetInt ("bossWizard", 0) == 1;
			beachUnderMiddle = PlayerPrefs.GetInt ("beachUnderMiddle", 0) == 1;
			desertMiddle = PlayerPrefs.GetInt ("desertMiddle", 0) == 1;

			//player:
			CharacterStats stats = (CharacterStats)player.GetComponent(typeof(CharacterStats));
			// These reads give no default, so a key that was never saved yields 0. For example,
			// MaxHP and HP both come back as 0 on a partial save.
			stats.MaxHP = PlayerPrefs.GetInt("MaxHP");
			stats.HP = PlayerPrefs.GetInt("HP");
			stats.ATK = PlayerPrefs.GetInt("ATK");
			stats.DEF = PlayerPrefs.GetInt("DEF");
			stats.CHR = PlayerPrefs.GetInt("CHR");
			stats.gold = PlayerPrefs.GetInt("gold");
			stats.arrows = PlayerPrefs.GetInt("arrows");
			stats.fireballs = PlayerPrefs.GetInt("fireballs");
			stats.bombs = PlayerPrefs.GetInt("bombs");
			stats.ladybugs = PlayerPrefs.GetInt("ladybugs");
			stats.keys = PlayerPrefs.GetInt("keys");
			stats.equippedSwordNum = PlayerPrefs.GetInt("equippedSwordNum");
			stats.equippedArmorNum = PlayerPrefs.GetInt("equippedArmorNum");
			// Slots are keyed by array index, such as invSwords0 and invSwords1. The length comes
			// from the current array, so slots that were never saved read false.
			for (int i = 0; i < stats.invSwords.Length; i++) {
				stats.invSwords[i] = PlayerPrefs.GetInt ("invSwords"+i,0)==1;
			}
			for (int i = 0; i < stats.invArmors.Length; i++) {
				stats.invArmors[i] = PlayerPrefs.GetInt ("invArmors"+i,0)==1;
			}

			stats.shopInnNum = PlayerPrefs.GetInt("shopInnNum");
			stats.lastScene = PlayerPrefs.GetInt("lastScene");
			stats.lastInnScene = PlayerPrefs.GetInt("lastInnScene");
			// PlayerPrefs holds only ints, floats and strings, so the vector is split into three
			// float keys.
			stats.lastInnPos = new Vector3(PlayerPrefs.GetFloat("lastInnPosX"),PlayerPrefs.GetFloat("lastInnPosY"),PlayerPrefs.GetFloat("lastInnPosZ"));
			
			// The hero is moved first, ResetPosition on DontGoThroughThings runs right after, and
			// the camera then copies the hero's local position, z included.
			player.transform.localPosition = new Vector3(PlayerPrefs.GetFloat("currentPosX"),PlayerPrefs.GetFloat("currentPosY"),PlayerPrefs.GetFloat("currentPosZ"));
			((DontGoThroughThings)player.GetComponent(typeof(DontGoThroughThings))).ResetPosition();
			Camera.main.transform.localPosition = player.transform.localPosition;

			// UpdateEquips runs only after the equipped numbers and inventory arrays are restored,
			// so it sees the loaded values. justLoaded is set last, after all stats are in place.
			stats.UpdateEquips();
			stats.justLoaded = true;
			print ("Loaded");

			GameObject.Find ("Loading").GetComponent<exSprite>().enabled = true;
			// The saved scene index is requested only after every value above is restored.
			Application.LoadLevel(PlayerPrefs.GetInt ("currentLevel"));
		}
	}
	
	public void SaveGame()
	{
		// Scene 0 is skipped. Saving there would store currentLevel 0, and the next start would
		// reload scene 0 from the save instead of a play scene.
		if (!player || Application.loadedLevel == 0)
		{
			return;
		}

		// Stored as 1 or 0 under keys spelled like the field names, which matches the keys and the
		// == 1 test in LoadGame.
		PlayerPrefs.SetInt("finalSwordTriggered", finalSwordTriggered ? 1 : 0);
		PlayerPrefs.SetInt("beachUnderTriggered", beachUnderTriggered ? 1 : 0);
		PlayerPrefs.SetInt("desert1Triggered", desert1Triggered ? 1 : 0);
		PlayerPrefs.SetInt("desert2Triggered", desert2Triggered ? 1 : 0);
		PlayerPrefs.SetInt("desert3Triggered", desert3Triggered ? 1 : 0);
		PlayerPrefs.SetInt("seaUnderTriggered", seaUnderTriggered ? 1 : 0);
		PlayerPrefs.SetInt("chestFinal", chestFinal ? 1 : 0);
		PlayerPrefs.SetInt("chestForest", chestForest ? 1 : 0);
		PlayerPrefs.SetInt("chestForest2", chestForest2 ? 1 : 0);
		PlayerPrefs.SetInt("chestTunnel", chestTunnel ? 1 : 0);
		PlayerPrefs.SetInt("chestBeach", chestBeach ? 1 : 0);
		PlayerPrefs.SetInt("chestBeachUnder", chestBeachUnder ? 1 : 0);
		PlayerPrefs.SetInt("chestDesert", chestDesert ? 1 : 0);
		PlayerPrefs.SetInt("chestDesert2", chestDesert2 ? 1 : 0);
		PlayerPrefs.SetInt("chestDesert3", chestDesert3 ? 1 : 0);
		PlayerPrefs.SetInt("chestDesert4", chestDesert4 ? 1 : 0);
		PlayerPrefs.SetInt("chestDesert5", chestDesert5 ? 1 : 0);
		PlayerPrefs.SetInt("chestDesertUnder", chestDesertUnder ? 1 : 0);
		PlayerPrefs.SetInt("chestSeaTemple", chestSeaTemple ? 1 : 0);
		PlayerPrefs.SetInt("chestSeaTemple2", chestSeaTemple2 ? 1 : 0);
		PlayerPrefs.SetInt("chestSeaTemple3", chestSeaTemple3 ? 1 : 0);
		PlayerPrefs.SetInt("chestSeaTemple4", chestSeaTemple4 ? 1 : 0);
		PlayerPrefs.SetInt("chestSeaTemple5", chestSeaTemple5 ? 1 : 0);
		PlayerPrefs.SetInt("chestTower", chestTower ? 1 : 0);
		PlayerPrefs.SetInt("chestTower2", chestTower2 ? 1 : 0);
		PlayerPrefs.SetInt("chestTower3", chestTower3 ? 1 : 0);
		PlayerPrefs.SetInt("chestTower4", chestTower4 ? 1 : 0);
		PlayerPrefs.SetInt("doorFinal", doorFinal ? 1 : 0);
		PlayerPrefs.SetInt("doorBeach", doorBeach ? 1 : 0);
		PlayerPrefs.SetInt("doorDesert", doorDesert ? 1 : 0);
		PlayerPrefs.SetInt("doorSeaTemple", doorSeaTemple ? 1 : 0);
		PlayerPrefs.SetInt("doorTower1", doorTower1 ? 1 : 0);
		PlayerPrefs.SetInt("doorTower2", doorTower2 ? 1 : 0);
		PlayerPrefs.SetInt("bossGolem", bossGolem ? 1 : 0);
		PlayerPrefs.SetInt("bossSkeleton", bossSkeleton ? 1 : 0);
		PlayerPrefs.SetInt("bossEyeball", bossEyeball ? 1 : 0);
		PlayerPrefs.SetInt("bossWizard", bossWizard? 1 : 0);
		PlayerPrefs.SetInt("beachUnderMiddle", beachUnderMiddle? 1 : 0);
		PlayerPrefs.SetInt("desertMiddle", desertMiddle ? 1 : 0);

		//player:
		CharacterStats stats = (CharacterStats)player.GetComponent(typeof(CharacterStats));
		// Stats are written as plain ints under the same keys LoadGame reads without defaults.
		PlayerPrefs.SetInt("MaxHP", stats.MaxHP);
		PlayerPrefs.SetInt("HP", stats.HP);
		PlayerPrefs.SetInt("ATK", stats.ATK);
		PlayerPrefs.SetInt("DEF", stats.DEF);
		PlayerPrefs.SetInt("CHR", stats.CHR);
		PlayerPrefs.SetInt("gold", stats.gold);
		PlayerPrefs.SetInt("arrows", stats.arrows);
		PlayerPrefs.SetInt("fireballs", stats.fireballs);
		PlayerPrefs.SetInt("bombs", stats.bombs);
		PlayerPrefs.SetInt("ladybugs", stats.ladybugs);
		PlayerPrefs.SetInt("keys", stats.keys);
		PlayerPrefs.SetInt("equippedSwordNum", stats.equippedSwordNum);
		PlayerPrefs.SetInt("equippedArmorNum", stats.equippedArmorNum);

		// One key is written per slot. If an array later gets shorter, keys for the dropped slots
		// stay in PlayerPrefs but are never read again.
		for (int i = 0; i < stats.invSwords.Length; i++) {
			PlayerPrefs.SetInt ("invSwords"+i,stats.invSwords[i]?1:0);
		}
		for (int i = 0; i < stats.invArmors.Length; i++) {
			PlayerPrefs.SetInt ("invArmors"+i,stats.invArmors[i]?1:0);
		}
		PlayerPrefs.SetInt("shopInnNum", stats.shopInnNum);
		PlayerPrefs.SetInt("lastScene", stats.lastScene);
		PlayerPrefs.SetInt("lastInnScene", stats.lastInnScene);
		PlayerPrefs.SetFloat("lastInnPosX", stats.lastInnPos.x);
		PlayerPrefs.SetFloat("lastInnPosY", stats.lastInnPos.y);
		PlayerPrefs.SetFloat("lastInnPosZ", stats.lastInnPos.z);

		// The local position is saved because LoadGame assigns it back to localPosition, not to
		// the world position.
		PlayerPrefs.SetFloat("currentPosX", player.transform.localPosition.x);
		PlayerPrefs.SetFloat("currentPosY", player.transform.localPosition.y);
		PlayerPrefs.SetFloat("currentPosZ", player.transform.localPosition.z);

		// Written last. LoadGame uses this one key both to test whether a save exists and to pick
		// the scene to load.
		PlayerPrefs.SetInt("currentLevel", Application.loadedLevel);
		
		// Writes all pending keys to storage now, rather than leaving them only in memory until
		// Unity writes them on exit.
		PlayerPrefs.Save();
		
		print ("Saved");
	}
	/// <summary>
	/// Maps a name to its flag. The trigger cases use the same names as the setter methods below,
	/// and the boss cases use the names of the prefab setters. Unknown names fall to default and
	/// return false, and so does null, since a C# switch on a null string takes the default branch.
	/// </summary>
	public bool IsTriggered(string optionalWorldTrigger){
		switch (optionalWorldTrigger){
		case "TriggerFinalSword":return finalSwordTriggered;
		case "TriggerBeachUnder":return beachUnderTriggered;
		case "TriggerDesert1": return desert1Triggered;
		case "TriggerDesert2": return desert2Triggered;
		case "TriggerDesert3": return desert3Triggered;
		case "TriggerSeaUnder": return seaUnderTriggered;
		case "TriggerChestFinal": return chestFinal;
		case "TriggerChestForest": return chestForest;
		case "TriggerChestForest2": return chestForest2;
		case "TriggerChestTunnel": return chestTunnel;
		case "TriggerChestBeach":return chestBeach;
		case "TriggerChestBeachUnder":return chestBeachUnder;
		case "TriggerChestDesert":return chestDesert;
		case "TriggerChestDesert2":return chestDesert2;
		case "TriggerChestDesert3":return chestDesert3;
		case "TriggerChestDesert4":return chestDesert4;
		case "TriggerChestDesert5":return chestDesert5;
		case "TriggerChestDesertUnder":return chestDesertUnder;
		case "TriggerChestSeaTemple":return chestSeaTemple;
		case "TriggerChestSeaTemple2":return chestSeaTemple2;
		case "TriggerChestSeaTemple3":return chestSeaTemple3;
		case "TriggerChestSeaTemple4":return chestSeaTemple4;
		case "TriggerChestSeaTemple5":return chestSeaTemple5;
		case "TriggerChestTower":return chestTower;
		case "TriggerChestTower2":return chestTower2;
		case "TriggerChestTower3":return chestTower3;
		case "TriggerChestTower4":return chestTower4;
		case "TriggerDoorFinal":return doorFinal;
		case "TriggerDoorBeach":return doorBeach;
		case "TriggerDoorDesert":return doorDesert;
		case "TriggerDoorSeaTemple":return doorSeaTemple;
		case "TriggerDoorTower1":return doorTower1;
		case "TriggerDoorTower2":return doorTower2;
		case "StoneGolemPrefab":return bossGolem;
		case "BigSkeletonPrefab":return bossSkeleton;
		case "EyeballPrefab":return bossEyeball;
		case "WizardPrefab":return bossWizard;
		case "TriggerBeachUnderMiddle":return beachUnderMiddle;
		case "TriggerDesertMiddle":return desertMiddle;

		default:break;
		}
		return false;
	}

	/// <summary>
	/// Each setter only turns its flag on, and calling it twice has the same effect as once.
	/// Nothing reaches PlayerPrefs until SaveGame runs.
	/// </summary>
	public void TriggerFinalSword(){
		finalSwordTriggered = true;
	}
	public void TriggerBeachUnder(){
		beachUnderTriggered = true;
	}
	public void TriggerDesert1(){
		desert1Triggered = true;
	}
	public void TriggerDesert2(){
		desert2Triggered = true;
	}
	public void TriggerDesert3(){
		desert3Triggered = true;
	}
	public void TriggerSeaUnder(){
		seaUnderTriggered = true;
	}
	public void TriggerChestFinal(){
		chestFinal = true;
	}
	public void TriggerChestForest(){
		chestForest = true;
	}
	public void TriggerChestForest2(){
		chestForest2 = true;
	}
	public void TriggerChestTunnel(){
		chestTunnel = true;
	}
	public void TriggerChestBeach(){
		chestBeach = true;
	}
	public void TriggerChestBeachUnder(){
		chestBeachUnder = true;
	}
	public void TriggerChestDesert(){
		chestDesert = true;
	}
	public void TriggerChestDesert2(){
		chestDesert2 = true;
	}
	public void TriggerChestDesert3(){
		chestDesert3 = true;
	}
	public void TriggerChestDesert4(){
		chestDesert4 = true;
	}
	public void TriggerChestDesert5(){
		chestDesert5 = true;
	}
	public void TriggerChestDesertUnder(){
		chestDesertUnder = true;
	}
	public void TriggerChestSeaTemple(){
		chestSeaTemple = true;
	}
	public void TriggerChestSeaTemple2(){
		chestSeaTemple2 = true;
	}
	public void TriggerChestSeaTemple3(){
		chestSeaTemple3 = true;
	}
	public void TriggerChestSeaTemple4(){
		chestSeaTemple4 = true;
	}
	public void TriggerChestSeaTemple5(){
		chestSeaTemple5 = true;
	}
	public void TriggerChestTower(){
		chestTower = true;
	}
	public void TriggerChestTower2(){
		chestTower2 = true;
	}
	public void TriggerChestTower3(){
		chestTower3 = true;
	}
	public void TriggerChestTower4(){
		chestTower4 = true;
	}
	public void TriggerDoorFinal(){
		doorFinal = true;
	}
	public void TriggerDoorBeach(){
		doorBeach = true;
	}
	public void TriggerDoorDesert(){
		doorDesert = true;
	}
	public void TriggerDoorSeaTemple(){
		doorSeaTemple = true;
	}
	public void TriggerDoorTower1(){
		doorTower1 = true;
	}
	public void TriggerDoorTower2(){
		doorTower2 = true;
	}
	/// <summary>
	/// Boss flags are set by methods named like the prefabs, matching the keys IsTriggered uses for
	/// bosses.
	/// </summary>
	public void StoneGolemPrefab(){
		bossGolem = true;
	}
	public void BigSkeletonPrefab(){
		bossSkeleton = true;
	}
	public void EyeballPrefab(){
		bossEyeball = true;
	}
	public void WizardPrefab(){
		bossWizard = true;
	}
	/// <summary>
	/// The only method here that clears a flag. It reverses WizardPrefab, so
	/// IsTriggered("WizardPrefab") returns false again until the next set.
	/// </summary>
	public void UndoWizard (){
		bossWizard = false;
	}

	/// <summary>
	/// Sets the beachUnderMiddle flag, which IsTriggered reports under "TriggerBeachUnderMiddle".
	/// </summary>
	public void TriggerBeachUnderMiddle(){
		beachUnderMiddle = true;
	}
	/// <summary>
	/// Sets the desertMiddle flag, which is saved under the key "desertMiddle" like the other
	/// flags.
	/// </summary>
	public void TriggerDesertMiddle(){
		desertMiddle = true;
	}

}
