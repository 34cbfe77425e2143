/*
 * Shares the player's current score, either through an Android share intent or as a Twitter post,
 * and builds both messages from the live score and the stored highest score. NativeShare grants a
 * one-time gem reward guarded by a stored flag, hides the given object, then opens the share
 * sheet. TwitterShare posts only when already authenticated; otherwise it starts authentication
 * instead.
 */
using UnityEngine;

public class csSocial : MonoBehaviour {
	public void AutoPostWithTwitter()
	{
		if( SA_Singleton<AndroidTwitterManager>.instance.IsAuthed)
		{
			SA_Singleton<AndroidTwitterManager>.instance.Post( GetShareText() );  
		}
	}

	public void NativeShare(GameObject go)
	{
		if( ! csData.Inst.GetBool( csWords.NATIVE_SHARE ) ) {

			// The flag is saved before the reward, so later shares skip this block and give gems
			// only once.
			csData.Inst.Set(csWords.NATIVE_SHARE, true);
			int awardGemnum = 150;
			
			csData.Inst.gem += awardGemnum;		
			csData.Inst.Set (csWords.GEM,csData.Inst.gem);
			csGameController.Inst.GemUpdate();
			csGameController.Inst.DisplayAward("redgem", awardGemnum);
			csAnalytics.Inst.SendShare("NATIVE");
		}

		// A null or already hidden go is skipped.
		if (go && go.activeSelf)  {
			go.SetActive(false);
		}

		AndroidSocialGate.StartShareIntent(GetTitleText(), GetShareText(), string.Empty);
	}
	
	public void TwitterShare(GameObject go)
	{
		if( SA_Singleton<AndroidTwitterManager>.instance.IsAuthed)
		{
			if (go.activeSelf) 
			{	go.SetActive(false);	}

			csAnalytics.Inst.SendShare("TWITTER");
			SA_Singleton<AndroidTwitterManager>.instance.Post( GetShareText() );
		}else{

			// Only authentication starts here; nothing is posted by this call.
			SA_Singleton<AndroidTwitterManager>.instance.AuthenticateUser();	
		}
	}

	string GetTitleText()
	{
		string text = csGameController.Inst.scoreSc.GetScore().ToString () + " Share #NonameKnight2";
		
		text += " http://share.example/game";
		
		return text;
	}

	string GetShareText()
	{
		int myScore = csGameController.Inst.scoreSc.GetScore();
		
		int highScore = csData.Inst.GetInt (csWords.HIGHEST);
		
		string text = myScore.ToString () + " on #NonameKnight2 My Best is " + highScore.ToString();
		
		text += " http://share.example/game";

		return text;
	}
}
