/*
 * Any 2D trigger entry asks the dock flow for a random support.
 */
using UnityEngine;

public class RandomSupportObj : MonoBehaviour
{



	private void OnTriggerEnter2D(Collider2D _coll)
	{
		DockFlow.I.RcvRandomSupport();
	}

}
