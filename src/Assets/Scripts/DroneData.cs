/*
 * Drone that eases toward the player plus an offset, registers with MainManager on start and
 * unregisters on destroy, whether its timer or a scene change destroys it.
 */
using System.Collections;
using UnityEngine;

public class DroneData : MonoBehaviour
{
    public DRONE_TYPE m_DroneType;

    //  効果1の時の稼働時間
    [SerializeField]
    private float m_Time = 10f;

    //  プレイヤーからの位置
    [SerializeField]
    private Vector2 m_Offset = new Vector2(0f, -2f);

    public void StartDrone(float _effect)
    {
        MainManager.I.FuncDrone(this);
        // Lifetime is m_Time × _effect in scaled seconds: 10 × 1.5 gives 15.
        StartCoroutine(DroneCycle(m_Time * _effect));
    }

    IEnumerator DroneCycle(float _time)
    {
        yield return new WaitForSeconds(_time);
        Destroy(gameObject);
    }

    void LateUpdate()
    {
        Vector2 _targetPos = (Vector2)PlayerControler.I.GetPlayerTransf.position + m_Offset;
        transform.position = Vector2.Lerp(transform.position, _targetPos, 5f * SelnobexTime.GetWorldSpeed());
    }

    //  ステージ移動で消された時も効果を終わらせる
    void OnDestroy()
    {
        MainManager.I.FuncEndDrone(this);
    }
}
