/// <summary>
/// Save keys. Scripts append slot numbers (LEVEL+0, RING_LEVEL+i), so every key ends in a letter
/// and none is another key plus digits.
/// </summary>
public class csWords
{
	/// <summary>
	/// Each string is the key written to the save store, so editing a value, rather than the
	/// constant's name, leaves anything saved under the old text unread.
	/// </summary>
	public const string GEM = "GEM";
	public const string GOLD = "GOLD";
	public const string HIGHEST = "HIGHEST";
	public const string LEVEL = "LEVEL";
	public const string MUSIC = "MUSIC";
	/// <summary>
	/// MUSIC_VOL begins with MUSIC but goes on with an underscore, not digits, so MUSIC with a slot
	/// number appended can never equal it.
	/// </summary>
	public const string MUSIC_VOL = "MUSIC_VOL";
	public const string NATIVE_SHARE = "NATIVE_SHARE";
	public const string NECK = "NECK";
	public const string NECK_GET = "NECK_GET";
	public const string NECK_LEVEL = "NECK_LEVEL";
	public const string NECK_LIMIT = "NECK_LIMIT";
	public const string NPC_LEVEL = "NPC_LEVEL";
	public const string NPC_UNLOCK = "NPC_UNLOCK";
	public const string PLAYTIMES = "PLAYTIMES";
	public const string PRESENT_DAY = "PRESENT_DAY";
	public const string PRESENT_HOUR = "PRESENT_HOUR";
	public const string PRESENT_MINUTE = "PRESENT_MINUTE";
	public const string PRESENT_MONTH = "PRESENT_MONTH";
	public const string PRESENT_YEAR = "PRESENT_YEAR";
	public const string RATE = "RATE";
	public const string RING = "RING";
	public const string RING_GET = "RING_GET";
	public const string RING_LEVEL = "RING_LEVEL";
	public const string RING_LIMIT = "RING_LIMIT";
	public const string SFX = "SFX";
	public const string SFX_VOL = "SFX_VOL";
	public const string SKILL_LEVEL = "SKILL_LEVEL";
	public const string TWI_SHARE = "TWI_SHARE";
	public const string WEAPON_LEVEL = "WEAPON_LEVEL";
}
