/*
 * Starts an Android license check when the scene starts and forwards the result, as text, to
 * analytics.
 */
using UnityEngine;

public class csLicense : MonoBehaviour {

	// Use this for initialization
	void Start () {
        AN_LicenseManager.OnLicenseRequestResult += LicenseRequestResult;
        AN_LicenseManager.instance.StartLicenseRequest(AndroidNativeSettings.Instance.base64EncodedPublicKey);
	}

    void LicenseRequestResult(AN_LicenseRequestResult result)
    {
        csAnalytics.Inst.SendLisenceInfo(result.ToString());
    }

}
