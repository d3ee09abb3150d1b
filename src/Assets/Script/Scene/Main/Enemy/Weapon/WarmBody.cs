/*
 * Reports a player miss whenever a particle collision involves a Player-tagged object.
 */
using UnityEngine;

public class WarmBody : MonoBehaviour 
{
    private void OnParticleCollision(GameObject _coll)
    {
        if (_coll.gameObject.CompareTag("Player"))
        {
            MainManager.I.RcvPlayerMiss();
        }
    }
}
