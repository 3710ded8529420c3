/*
 * Empty Unity component with only a constructor, so it does nothing at runtime.
 */
using UnityEngine;

public class StoreKitEventListener : MonoBehaviour
{
	public StoreKitEventListener()
	{
	}
}
