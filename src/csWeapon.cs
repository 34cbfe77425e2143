using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The hero's weapon: its attack comes from the saved weapon level.
/// </summary>
public class csWeapon : MonoBehaviour {
	public Transform WeaponTf;
	public ObscuredInt weaponAtk;
	
	void Awake(){
		WeaponTf = transform;
		weaponAtk = csData.Inst.GetInt(csWords.WEAPON_LEVEL + 0) * 3;
	}
}
