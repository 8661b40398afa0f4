/*
 * Creates the SdkCenter GameObject carrying the SDK callback receiver, records the pass type as
 * UC, then asks the native SDK to log in.
 */
using UnityEngine;
using Nireus;

namespace SdkCenter
{
public class Global
{
	public static void Start ()
	{
		GameObject obj = new GameObject("SdkCenter");
        obj.AddComponent<SdkCallbackMessage>();

		startApp();
	}

	private static void startApp()
	{
        GlobalData.getInstance().setPassType("UC");
        if(GlobalData.getInstance().getPassType() == "NorteFen")
        {
            return;
        }

		SdkAndroidAgentManager.getInstance().login(null);
	}
}
}
