using SimpleJSON;
using UnityEngine;
using UnityWebSocket;

/// <summary>
/// Empty component with no behavior.
/// </summary>
public class userImageControllerAmazon : MonoBehaviour
{
	
}
