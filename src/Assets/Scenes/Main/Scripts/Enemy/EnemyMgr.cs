/*
 * Spawns pooled enemies at positions worked out from the stage bounds and the player, and runs a
 * two-state rhythm that enemies can read through MoveRhythm. Start builds the pools, one per
 * EnemyData entry, all inactive under m_EnemyParent; Start must have run before any spawn, because
 * InstanceEnemy only reuses those objects round-robin. SpawnCycle releases one enemy group, all at
 * once or at intervals, and SpawnCycleModeVoyage keeps spawning around the moving player without
 * end. Both go through SpawnEnemy, which turns an area kind into a point and hands it to
 * InstanceEnemy. Corner, line, loop-line, quadrant and ring layouts are supported, and
 * m_LatePlayerPos and the loop-line cursors are shared state carried between calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyMgr : MonoBehaviour
{
    public static EnemyMgr I { get; private set; }

    /// <summary>
    /// Only ever 0 or 1. RhythmCycle flips it and MoveRhythm exposes it.
    /// </summary>
    private int m_CurrentRhythm;
    [SerializeField]
    private float m_TimeRhythm = 1f;
    [SerializeField]
    private EnemyData[] m_EnemyData;
    [SerializeField]
    private Transform m_EnemyParent;
    [SerializeField]
    private EnemyNo[] m_RandomEnemyArray;
    [SerializeField]
    private EnemyNo[] m_VoyageEnemyArray;

    /// <summary>
    /// Player position captured when a PlayerAround group starts, so every enemy in that group
    /// rings the same point even if the player moves.
    /// </summary>
    private Vector2 m_LatePlayerPos = Vector2.zero;

    /// <summary>
    /// Next spawn coordinates for LoopLine, moved forward by 2 units per use and wrapped at the
    /// stage edge.
    /// </summary>
    private float m_LineLoopPosX, m_LineLoopPosY;
    /// <summary>
    /// Switches LoopLine between the bottom edge and the left edge on each call.
    /// </summary>
    private bool m_IsLoopLineX;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        // The WaitForSeconds is built once from m_TimeRhythm, so changing that field after Start
        // has no effect on the period.
        StartCoroutine(RhythmCycle());

        //  初期化してから
        m_LineLoopPosX = Mathf.Floor(Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x));
        m_LineLoopPosY = Mathf.Floor(Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y));

        // プールしておく
        Vector2 _pos = Vector2.zero;
        Quaternion _rot = Quaternion.Euler(0f, 0f, 0f);
        int _len = m_EnemyData.Length;
        for (int i = 0; i < _len; i++)
        {
            int _subLen = m_EnemyData[i].m_CanPoolNum;
            for (int j = 0; j < _subLen; j++)
            {
                // Each prefab is instantiated m_CanPoolNum times up front, and InstanceEnemy later
                // cycles through exactly these objects.
                GameObject _spawnObj = Instantiate(m_EnemyData[i].m_EnemyPrefab, _pos, _rot, m_EnemyParent);
                _spawnObj.SetActive(false);
                m_EnemyData[i].m_PoolObjs.Add(_spawnObj);
            }
        }

        System.GC.Collect();
    }

    /// <summary>
    /// 敵の動きが切り替わるリズムを作る
    /// </summary>
    /// <returns></returns>
    IEnumerator RhythmCycle()
    {
        WaitForSeconds _delay = new WaitForSeconds(m_TimeRhythm);
        while (true)
        {
            yield return _delay;
            // Toggles 0 to 1 to 0 each period, so enemies that read MoveRhythm switch behaviour in
            // step.
            if (m_CurrentRhythm == 0)
            {
                m_CurrentRhythm = 1;
            }
            else
            {
                m_CurrentRhythm = 0;
            }
        }
    }

    /// <summary>
    /// 敵の発生サイクル
    /// </summary>
    /// <param name="_data"></param>
    public IEnumerator SpawnCycle(EnemyGroupData _data)
    {
        //  難易度がイージーの時は一部80%
        if (_data.m_EnemyNum >= 10 && GameArchive.I.CurrentDifficulty == DIFFICULTY.Easy)
        {
            // Only groups of 10 or more are reduced on Easy, and the cast truncates: 12 becomes 9
            // and 10 becomes 8.
            _data.m_EnemyNum = (int)(_data.m_EnemyNum * 0.8f);
        }

        if (_data.m_SpawnArea == ENEMY_SPAWN_AREA.PlayerAround)
        {
            //  現在のプレイヤー位置をベースに
            m_LatePlayerPos = new Vector2(MainBinder.I.m_PlayerTransf.position.x, MainBinder.I.m_PlayerTransf.position.y);
        }

        //  インターバル0の場合は最初から全部出現させる
        if (_data.m_Interval <= 0f)
        {
            int _len = _data.m_EnemyNum;
            for (int i = 0; i < _len; i++)
            {
                SpawnEnemy(_data.m_EnemyNo, _data.m_SpawnArea, (_data.m_Count + 1));
                _data.m_Count++;
            }
        }

        WaitForSeconds _delay = new WaitForSeconds(_data.m_Interval);
        while (_data.m_Count < _data.m_EnemyNum)
        {
            yield return _delay;
            SpawnEnemy(_data.m_EnemyNo, _data.m_SpawnArea, (_data.m_Count+1));
            _data.m_Count++;
        }
        yield break;
    }

    public IEnumerator SpawnCycleModeVoyage()
    {
        while (true)
        {
            //  最初待つ
            yield return new WaitForSeconds(StageMgr.I.m_VoyageEnemySpawnTime);
            // A boss or Rotater pick is thrown away without spawning anything, and the loop waits
            // a full spawn period again.
            EnemyNo _no = m_VoyageEnemyArray[Random.Range(0, m_VoyageEnemyArray.Length)];
            if (CommonDefine.IsBoss(_no) || _no == EnemyNo.Rotater)
            {
                //  ボス出さない　ローテーターも出さない
                continue;
            }
            // No index is passed, because the voyage area chooses its own random slot inside
            // SpawnEnemy.
            SpawnEnemy(_no, ENEMY_SPAWN_AREA.PlayerAroundModeVoyage);
            //  時間限界まで増殖
            StageMgr.I.CountUpVoyageEnemy();
        }
    }

    /// <summary>
    /// 敵の発生
    /// </summary>
    /// <param name="_no">敵番号</param>
    /// <param name="_area">発生場所</param>
    /// <param name="_countIndex"> 何機目</param>
    public void SpawnEnemy(EnemyNo _no, ENEMY_SPAWN_AREA _area, int _countIndex = 0)
    {
        if (_no == EnemyNo.RandomEnemy)
        {
            // Resolved before the area is handled, so a random enemy type can still use any spawn
            // area.
            _no = m_RandomEnemyArray[Random.Range(0, m_RandomEnemyArray.Length)];
        }

        Vector2 _spawnPos = Vector2.zero;
       
        //  エリア全域ランダム設定だったら発生地域を限定
        if (_area == ENEMY_SPAWN_AREA.RandomCorner)
        {
            // The integer overload of Random.Range excludes the upper bound, so the result is 0 to
            // 3 and each corner has a 1 in 4 chance.
            switch (Random.Range(0, 4))
            {
                default:
                case 0:
                    _area = ENEMY_SPAWN_AREA.UpLeft;
                    break;
                case 1:
                    _area = ENEMY_SPAWN_AREA.UpRight;
                    break;
                case 2:
                    _area = ENEMY_SPAWN_AREA.BottomLeft;
                    break;
                case 3:
                    _area = ENEMY_SPAWN_AREA.BottomRight;
                    break;
            }
        }
        else if (_area == ENEMY_SPAWN_AREA.RandomLine)
        {
            // Same 1 in 4 choice as the corners, but here each spawn lands at a random point along
            // the chosen edge.
            switch (Random.Range(0, 4))
            {
                default:
                case 0:
                    _area = ENEMY_SPAWN_AREA.UpLine;
                    break;
                case 1:
                    _area = ENEMY_SPAWN_AREA.BottomLine;
                    break;
                case 2:
                    _area = ENEMY_SPAWN_AREA.LeftLine;
                    break;
                case 3:
                    _area = ENEMY_SPAWN_AREA.RightLine;
                    break;
            }
        }

        switch (_area)
        {
            // Areas with no case of their own fall through to a uniform random point anywhere in
            // the stage.
            default:
            case ENEMY_SPAWN_AREA.Free:
                _spawnPos.x = Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x);
                _spawnPos.y = Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y);
                break;

            case ENEMY_SPAWN_AREA.UpLeft:
                _spawnPos.x = StageMgr.I.StageMinPos.x;
                _spawnPos.y = StageMgr.I.StageMaxPos.y;
                break;
            case ENEMY_SPAWN_AREA.UpRight:
                _spawnPos.x = StageMgr.I.StageMaxPos.x;
                _spawnPos.y = StageMgr.I.StageMaxPos.y;
                break;
            case ENEMY_SPAWN_AREA.BottomLeft:
                _spawnPos.x = StageMgr.I.StageMinPos.x;
                _spawnPos.y = StageMgr.I.StageMinPos.y;
                break;
            case ENEMY_SPAWN_AREA.BottomRight:
                _spawnPos.x = StageMgr.I.StageMaxPos.x;
                _spawnPos.y = StageMgr.I.StageMinPos.y;
                break;

            case ENEMY_SPAWN_AREA.UpLine:
                _spawnPos.x = Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x);
                _spawnPos.y = StageMgr.I.StageMaxPos.y;
                break;
            case ENEMY_SPAWN_AREA.BottomLine:
                _spawnPos.x = Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x);
                _spawnPos.y = StageMgr.I.StageMinPos.y;
                break;
            case ENEMY_SPAWN_AREA.LeftLine:
                _spawnPos.x = StageMgr.I.StageMinPos.x;
                _spawnPos.y = Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y);
                break;
            case ENEMY_SPAWN_AREA.RightLine:
                _spawnPos.x = StageMgr.I.StageMaxPos.x;
                _spawnPos.y = Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y);
                break;
            case ENEMY_SPAWN_AREA.Center:
                _spawnPos.x = 0f;
                _spawnPos.y = 0f;
                break;
            case ENEMY_SPAWN_AREA.PlayerPos:
                _spawnPos.x = MainBinder.I.m_PlayerTransf.position.x + Random.Range(-1f, 1f);
                _spawnPos.y = MainBinder.I.m_PlayerTransf.position.y + Random.Range(-1f, 1f);
                break;

            // Alternates between the two edges. Example: with a minimum x of -10, a maximum x of
            // 10 and x = 7, the spawns on the bottom edge go at 7, then 9, then the cursor reaches
            // 11, which is at least 10, so it wraps to -8. Spawns sit 0.1 units outside the
            // bounds.
            case ENEMY_SPAWN_AREA.LoopLine:
                //  端から端までループさせる
                if (m_IsLoopLineX)
                {
                    m_IsLoopLineX = false;
                    _spawnPos.x = m_LineLoopPosX;
                    _spawnPos.y = StageMgr.I.StageMinPos.y - 0.1f;

                    //  次に使う値を作る
                    m_LineLoopPosX += 2f;
                    if (m_LineLoopPosX >= StageMgr.I.StageMaxPos.x)
                    {
                        m_LineLoopPosX = StageMgr.I.StageMinPos.x + 2f;
                    }
                }
                else
                {
                    m_IsLoopLineX = true;
                    _spawnPos.x = StageMgr.I.StageMinPos.x - 0.1f;
                    _spawnPos.y = m_LineLoopPosY;

                    //  次に使う値を作る
                    m_LineLoopPosY += 2f;
                    if (m_LineLoopPosY >= StageMgr.I.StageMaxPos.y)
                    {
                        m_LineLoopPosY = StageMgr.I.StageMinPos.y + 2;
                    }
                }
                break;

            case ENEMY_SPAWN_AREA.LoopBox4:
                // The index picks a quadrant: 0 is bottom-left, 1 bottom-right, 2 top-left and 3
                // top-right. Because SpawnCycle's indexes start at 1, a group begins in the
                // bottom-right and cycles from there.
                switch (_countIndex % 4)
                {
                    case 0:
                        _spawnPos.x = Random.Range(StageMgr.I.StageMinPos.x, 0f);
                        _spawnPos.y = Random.Range(StageMgr.I.StageMinPos.y, 0f);
                        break;
                    case 1:
                        _spawnPos.x = Random.Range(0f, StageMgr.I.StageMaxPos.x);
                        _spawnPos.y = Random.Range(StageMgr.I.StageMinPos.y, 0f);
                        break;
                    case 2:
                        _spawnPos.x = Random.Range(StageMgr.I.StageMinPos.x, 0f);
                        _spawnPos.y = Random.Range(0f, StageMgr.I.StageMaxPos.y);
                        break;
                    case 3:
                        _spawnPos.x = Random.Range(0f, StageMgr.I.StageMaxPos.x);
                        _spawnPos.y = Random.Range(0f, StageMgr.I.StageMaxPos.y);
                        break;
                }
                break;

            case ENEMY_SPAWN_AREA.PlayerAround:
            case ENEMY_SPAWN_AREA.CenterAroundWide:
            case ENEMY_SPAWN_AREA.PlayerAroundModeVoyage:
                // The ring has 20 slots 18 degrees apart, and the angle is 90 minus 18 times the
                // index in degrees. Index 1 gives 72 degrees, index 5 gives 0 (to the right) and
                // index 20 gives -270, which points straight up.
                int _dividendNum = 20;  //　固定値　縮小した時に使われる
                float _distance = 20f;
                _spawnPos = m_LatePlayerPos;
                if (_area == ENEMY_SPAWN_AREA.CenterAroundWide)
                {
                    _distance = 30f;
                    _spawnPos = Vector2.zero;
                }
                else if(_area == ENEMY_SPAWN_AREA.PlayerAroundModeVoyage)
                {
                    _countIndex = Random.Range(1, _dividendNum + 1);
                    _spawnPos = PlayerControler.I.GetPlayerTransf.position;
                    _distance = Random.Range(40f, 50f);
                }
                //  割り算のカウントオーバー対策
                if (_countIndex > _dividendNum)
                {
                    _distance += _countIndex / _dividendNum * 5;
                }
                float _kakudo = 360f / _dividendNum;
                float _hougaku = 0f;
                if (_area == ENEMY_SPAWN_AREA.PlayerAroundModeVoyage)
                {
                    //  航海の時は、プレイヤー進行方向の最後で配置
                    Vector2 _vel = PlayerControler.I.GetVelocity;
                    //  ベクトルが0の場合があり、その時はカウント数で決める
                    if (_vel == Vector2.zero)
                    {
                        _hougaku = (90 - _kakudo * _countIndex) * Mathf.Deg2Rad;
                    }
                    else
                    {
                        Vector2 _dir = _vel.normalized;
                        Vector2 _around = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
                        _spawnPos = (Vector2)PlayerControler.I.GetPlayerTransf.position + _dir * _distance + _around;
                        break;
                    }
                }
                else
                {
                    _hougaku = (90 - _kakudo * _countIndex) * Mathf.Deg2Rad;
                }
                _spawnPos.x = _spawnPos.x + _distance * Mathf.Cos(_hougaku);
                _spawnPos.y = _spawnPos.y + _distance * Mathf.Sin(_hougaku);
                break;
        }

        InstanceEnemy(_no, _spawnPos);
    }

    /// <summary>
    /// 敵の発生
    /// </summary>
    public GameObject InstanceEnemy(EnemyNo _enemyNo, Vector2 _pos)
    {
        // The enum value is used directly as the index into m_EnemyData. Clamping means index 0 is
        // never used and too-large values map to the last entry.
        int _arrayIndex = (int)_enemyNo;
        _arrayIndex = Mathf.Clamp(_arrayIndex, 1, m_EnemyData.Length - 1);

        //  発生エフェクト
        EffectMgr.I.PlayEffect(MAIN_EFFECT.EnemySpawn, _pos);

        //  実際に発生
        GameObject _spawnObj = m_EnemyData[_arrayIndex].m_PoolObjs[m_EnemyData[_arrayIndex].m_Count];
        // Turning the object off and on again makes OnEnable run, so EnemyCommonParam.Init resets
        // HP and replays the spawn even when the object was already active.
        _spawnObj.SetActive(false);
        _spawnObj.transform.position = _pos;
        _spawnObj.SetActive(true);

        // カウント増やして限界超えたら最初に戻す
        m_EnemyData[_arrayIndex].m_Count++;
        // Wraps the cursor: with a pool of 5, the objects are used in the order 0 to 4 and then 0
        // again.
        if (m_EnemyData[_arrayIndex].m_Count >= m_EnemyData[_arrayIndex].m_CanPoolNum)
        {
            m_EnemyData[_arrayIndex].m_Count = 0;
        }

        return _spawnObj;
    }

    /// <summary>
    /// ステージ内の敵を全消失
    /// </summary>
    public void DisableAllEnemy()
    {
        // Only direct children of m_EnemyParent are visited, so anything nested deeper is left as
        // it is.
        foreach (Transform child in m_EnemyParent)
        {
            if (child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 敵用リズム
    /// </summary>
    public int MoveRhythm
    {
        get
        {
            return m_CurrentRhythm;
        }
    }
}
