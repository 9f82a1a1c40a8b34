// Stand-in for the OneAudience SDK's component: init records the app key. Nothing is sent.
using UnityEngine;

public class OneAudienceUnity : MonoBehaviour
{
	public string key;
	public void init(string appKey) => key = appKey;
}
