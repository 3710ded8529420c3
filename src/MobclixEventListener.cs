/*
 * Empty Unity component; attaching it adds no behaviour to a game object.
 */
using UnityEngine;

public class MobclixEventListener : MonoBehaviour
{
	public MobclixEventListener()
	{
	}
}
