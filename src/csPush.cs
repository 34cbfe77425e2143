/*
 * Registers for push notifications on Start. For the first notification that arrives while the
 * game is not active, it stores a gem or gold amount from the extra data. When scene 1 loads it
 * grants that reward, then unsubscribes and destroys itself whether or not anything was granted.
 */
using UnityEngine;
using System.Collections.Generic;

public class csPush : MonoBehaviour {
	int gm;
	int gd;

	void Start () {
		SA_Singleton<GoogleCloudMessageService>.instance.InitOneSignalNotifications();

		GoogleCloudMessageService.ActionGameThriveNotificationReceived += HandleNotification;
	}

	void HandleNotification ( string message, Dictionary<string, object> additionalData, bool isActive ) {
		// Unsubscribing here means only the first notification is ever read.
		GoogleCloudMessageService.ActionGameThriveNotificationReceived -= HandleNotification;
		
		if (isActive) {return;} // Is game open?

		if (additionalData != null) {
			if (additionalData.ContainsKey("gem")) {
				object value = null;
				additionalData.TryGetValue("gem", out value);
				gm = int.Parse(value.ToString());
			}
			else if (additionalData.ContainsKey("gold")) {
				object value = null;
				additionalData.TryGetValue("gold", out value);
				gd = int.Parse(value.ToString());
			}
		}
	}
	
	void OnLevelWasLoaded (int level) {
		if (level == 1) {
			if (gm > 0) {
				csData.Inst.gem += gm;
				csData.Inst.Set(csWords.GEM, csData.Inst.gem);
				csGameController.Inst.GemUpdate();
				csGameController.Inst.DisplayAward("redgem", gm);
				gm = 0;
			}
			else if (gd > 0) {
				int plrLvl = csData.Inst.GetInt(csWords.LEVEL + 0);
				// Gold scales with player level: level 12 and a gold value of 50 grant 600.
				int result = plrLvl * gd;
				csData.Inst.gold += result;
				csData.Inst.Set(csWords.GOLD, csData.Inst.gold);
				csGameController.Inst.GoldUpdate();
				csGameController.Inst.DisplayAward("gold", result);
				gd = 0;
			}
			GoogleCloudMessageService.ActionGameThriveNotificationReceived -= HandleNotification;
			Destroy(gameObject);
		}
	}
}
