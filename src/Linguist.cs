using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System;

public enum StringUID {
    GEM,
    COIN,
    CELL,
    TITLE_SCENE,
    TITLE_RESOURCE,
    TITLE_COLLEC,
    BTN_OK,
    BTN_CANCEL,
    BTN_STORE,
    BTN_START,
    SKILLPOINT,
    SKIPPOINT,
    ALERT_SKILL_1,
    ALERT_SKILL_2,
    ALERT_SKILL_3,
    LEVEL,
    EXP,
    ENERGY,
    ATK,
    AS,
    AS_VALUE,
    HELMET,
    CLOTH,
    SHIELD,
    WEAPON,
    DISCRIPTION,
    STANDARD,
    GAME_OVER,
    SUMMARY_RUN,
    SUMMARY_LEVEL,
    SUMMARY_GEM,
    SUMMARY_COIN,
    SUMMARY_TEXT,
    H_RESOURCE_TEXT_2,
    H_RESOURCE_TEXT_3,
    H_RESOURCE_ITEM,
    FEVER_TEXT_1,
    FEVER_TEXT_2,
    NEW_ITEM,
    NEW_SKILL,
    AS_INFO,
    STACK_INFO,
    START_INFO,
    BUY_GEM,
    BOSS_MSG,
    BOSS_SCORE,
    CONTINUE,
    DAILY_REWARD,
    SHARE,
    ITEM,
    EXP_UP,
    COIN_UP,
    AS_UP,
    FEVER,
    HILL,
    FEVER_LASTING,
    FEVER_COOL_TIME,
    HERO_UPGRADE,
    HELMET_UPGRADE,
    CLOTHE_UPGRADE,
    SHIELD_UPGRADE,
    WEAPON_UPGRADE,
    HP,
    ARMIMA,
    MAGIMA,
    STR,
    DEF,
    INT,
    SKILL_LEVEL,
    COST_FP,
    DURATION,
    COOL_TIME,
    NOT_ENOUGH_GEM,
    NOT_ENOUGH_COIN,
    NOT_ENOUGH_EVENT_POINT,
    EVENTLIMIT,
    EVENTOVER,
    ATTENDED,
}

public enum LanguageUID {
    ENGLISH,
    KOREAN,
    CHINESE,
    PORTUGUESE
}

public class Linguist : MonoBehaviour {

    private static Linguist	inst;  //singleton
    public static Linguist Inst {
        get {
    
    		// Looked up lazily on first access. Stays null, and logs an error on every access,
    		// while no Linguist exists in the scene.
    		if(inst == null) {
        		inst = (Linguist) FindObjectOfType(typeof(Linguist));
				if(inst == null) {
					Debug.LogError("An instance of " + typeof(Linguist) + 
				   	" is needed in the scene, but there is none.");
				}
    		}
    		return inst;
    	}
    }

    // Dictionary
    private Dictionary<StringUID, Dictionary<LanguageUID, string>> dictionary;

    // Current language setting.
    public LanguageUID currentLanguage { get; private set; }

    // Initialize the dictionary.
    void Awake() {
        // Built in Awake so GetString works from other objects' Start. A call from another
        // object's Awake may come before this has run.
        InitializeDictionary();
    }

    // Read dictionary data from the XML text asset.
    private void InitializeDictionary() {
        dictionary = new Dictionary<StringUID, Dictionary<LanguageUID, string>>();

        // Load dictionary text.
        TextAsset dicTextAsset	= Resources.Load<TextAsset>("Text/StringDictionary");		

        // Parse the XML file.
        XmlDocument xmlDocument = new XmlDocument();
        // Expected layout:
        // <DICTIONARY><GEM><ENGLISH>Gem</ENGLISH><KOREAN>…</KOREAN></GEM>…</DICTIONARY>. Element
        // names must match the enum names exactly.
        xmlDocument.LoadXml(dicTextAsset.text);

        // Deserialize.
        foreach (XmlNode n in xmlDocument.SelectSingleNode("DICTIONARY").ChildNodes) {
            // If node is comment, ignore.
            if (n.GetType() == typeof(XmlComment)) continue;

            // Check if node name is defined in the UID enum.
            if (!Enum.IsDefined(typeof(StringUID), n.Name)) {
                // Enum.IsDefined with a string is case-sensitive, so <gem> is rejected as unknown
                // rather than mapped to GEM.
                Debug.LogWarning(string.Format("<{0}> StringUID {1} specified in the stringTable is an invalid StringUID enum value. Ignoring.", typeof(Linguist), n.Name)); 
                continue;
            }

            // Check if node with same name has already been added.
            StringUID enumValue = (StringUID)Enum.Parse(typeof(StringUID), n.Name);
            // The first definition of a key wins, and later duplicates are logged and skipped.
            if (dictionary.ContainsKey(enumValue)) {
                Debug.LogWarning(string.Format("<{0}> StringUID {1} specified in the stringTable is already defined. Ignoring.", typeof(Linguist), n.Name));
                continue;
            }

            // Create a new dictionary entry for the new translation string.
            dictionary.Add(enumValue, new Dictionary<LanguageUID, string>());

            // Register its translations.
            foreach (XmlNode tran in n) {
                // If node is comment, ignore.
                if (tran.GetType() == typeof(XmlComment)) continue;

                // Catch error if no appropriate language UID value is found.
                if (!Enum.IsDefined(typeof(LanguageUID), tran.Name)) {
                    Debug.LogWarning(string.Format("<{0}> LanguageUID {1} specified in the stringTable for variable {2} is an invalid LanguageUID enum value. Ignoring.", typeof(Linguist), tran.Name, Enum.GetName(typeof(StringUID), enumValue)));
                    continue;
                }

                // Check if there are multiple tranlations for the same language specification.
                LanguageUID lanUIDEnum = (LanguageUID)Enum.Parse(typeof(LanguageUID), tran.Name);
                // The same first-wins rule applies per language within one key.
                if (dictionary[enumValue].ContainsKey(lanUIDEnum)) {
                    Debug.LogWarning(string.Format("<{0}> LanguageUID {1} specified in the stringTable for variable {2} is already defined. Ignoring.", typeof(Linguist), tran.Name, Enum.GetName(typeof(StringUID), enumValue)));
                    continue;
                }

                // Register its translation.
                dictionary[enumValue].Add(lanUIDEnum, tran.InnerText);
            }
        }
    }

    //Retrieve string with the stringUID from the current language setting.
    public string GetString(StringUID stringUID) {
        // currentLanguage is ENGLISH, the enum's zero value, until SetLanguage is called.
        return GetString(stringUID, currentLanguage);
    }

    //Retrieve string with the stringUID from the specific language.
    public string GetString(StringUID stringUID, LanguageUID languageUID) {
        // Throws KeyNotFoundException when the key is absent or has no translation for this
        // language. There is no fallback language.
        return dictionary[stringUID][languageUID];
    }

    //Set the new current language
    public void SetLanguage(LanguageUID languageUID) {
        currentLanguage = languageUID;
    }
}
