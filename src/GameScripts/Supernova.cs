/*
 * Grows from nothing to scale 250 over 12 seconds, shrinks to nothing in one second, then destroys
 * itself, while its collider flips on and off every second.
 */
using DG.Tweening;
using UnityEngine;

public class Supernova : MonoBehaviour
{
    Collider2D m_Coll;

    void Start()
    {
        // Cached before the tweens start, because the toggle callback reads it every second.
        m_Coll = GetComponent<Collider2D>();
        transform.localScale = Vector2.zero;
        transform.DOScale(250f, 12).OnComplete(()=> 
        {
            transform.DOScale(0, 1).OnComplete(()=> 
            {
                Destroy(gameObject);
            });
        });

        // Passing true makes the delay ignore time scale, and -1 loops it forever. SetLink kills
        // the tween along with this object, so the callback never touches a destroyed collider.
        DOVirtual.DelayedCall(1, () => { m_Coll.enabled = !m_Coll.enabled; }, true).SetLoops(-1).SetLink(gameObject);
        
    }
}
