/*
 * Scene singleton that spawns effect prefabs chosen by MAIN_EFFECT or EnemyNo value and destroys
 * each after m_EffectLifeTime, doing nothing while effects are switched off in GameArchive.
 */
using UnityEngine;

public class EffectMgr : MonoBehaviour
{
    // MAIN_EFFECTの順に一つずつ
    [SerializeField] private GameObject[] m_EffectPrefabs;
    // EnemyNoの順に一つずつ
    [SerializeField] private GameObject[] m_EnemyDeathPrefabs;
    [SerializeField] private float m_EffectLifeTime = 2f;

    public static EffectMgr I { get; private set; }

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public void PlayEffect(MAIN_EFFECT _type, Vector2 _pos)
    {
        // An enum value beyond the array's length throws IndexOutOfRangeException.
        Play(m_EffectPrefabs[(int)_type], _pos);
    }

    public void PlayEffectEnemyDeath(EnemyNo _enemyNo, Vector2 _pos)
    {
        Play(m_EnemyDeathPrefabs[(int)_enemyNo], _pos);
    }

    void Play(GameObject _prefab, Vector2 _pos)
    {
        if (!GameArchive.I.VisibleEffect)
        {
            return;
        }
        Destroy(Instantiate(_prefab, _pos, Quaternion.identity), m_EffectLifeTime);
    }
}
