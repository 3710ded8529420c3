using UnityEngine;

/// <summary>
/// Holds no members, so attaching it only adds an empty analytics-event component.
/// </summary>
public class FlurryEventListener : MonoBehaviour
{
	public FlurryEventListener()
	{
	}
}
