/*
 * Entering the trigger starts Main mode at this hole's configured difficulty, StarFighter by
 * default, and leaves the dock.
 */
using UnityEngine;

public class DockObjWarpHole : MonoBehaviour
{
    [SerializeField]
    DIFFICULTY m_Difficulty = DIFFICULTY.StarFighter;


    private void OnTriggerEnter2D(Collider2D _coll)
    {

        GameArchive.I.SetMode(MODE.Main);

        GameArchive.I.SetDifficulty(m_Difficulty);
        DockFlow.I.RcvGoOut();
    }
}
