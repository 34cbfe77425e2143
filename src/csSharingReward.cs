/*
 * Chosen per object in the Inspector: a native-share reward is destroyed once that share is
 * recorded, and a Twitter one shows +150 until its share is recorded.
 */
using UnityEngine;

public class csSharingReward : MonoBehaviour {
	enum SHARE {TWITTER, NATIVE}
	[SerializeField] SHARE share;

	void Start () {
		switch (share) {
			case SHARE.NATIVE : if (csData.Inst.GetBool(csWords.NATIVE_SHARE)) {Destroy(gameObject);} break;
			case SHARE.TWITTER : if (!csData.Inst.GetBool(csWords.TWI_SHARE)) {
					UILabel lbl = GetComponent<UILabel>(); lbl.text = "+150";
				} break;
		}
	}
}
