// Stand-in for the Terms consent SDK (native plug-in): the prompt is printed; the answer comes later as the message registered for it (OnTermsYes/OnTermsNo), sent by the player.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Terms
{
	public enum ComplianceLevel { LOW }
	public enum AgeVerificationCallbackIdentifier { ACTION_YES, ACTION_NO }

	// Who gets each answer: the object name and the method, as the native SDK would send it.
	public static readonly Dictionary<AgeVerificationCallbackIdentifier, string[]> registrations = new Dictionary<AgeVerificationCallbackIdentifier, string[]>();

	public static void registerForTermsNotification(AgeVerificationCallbackIdentifier action, string objectName, string method)
	{
		registrations[action] = new[] { objectName, method };
	}
	public static void initialiseTermsSession(bool dob, bool gender, ComplianceLevel level) { }
	public static void showTermsUI()
	{
		Debug.Log("[Terms] prompt: do you accept the terms of use? answer with " + string.Join(" or ", registrations.Values.Select(r => "send " + r[0] + " " + r[1])));
	}
	public static void closeTermsSession() { }
}
