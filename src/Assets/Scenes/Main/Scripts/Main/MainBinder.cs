/*
 * Gathers scene object references in one singleton so that other scripts can reach them through
 * MainBinder.I instead of searching the scene: the player transform, camera, stage bounds, UI
 * texts and effects. Nothing here reads or changes them; they are filled in the Inspector, and the
 * instance must exist before others use I.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainBinder : MonoBehaviour
{
    public static MainBinder I { get; private set; }

    public RectFollowTransform m_StageItemFollowText;
    //  ステージの背景
    public RythmParticle m_BackGroundEffect;
    //  プレイヤー
    public Transform m_PlayerTransf;
    //  ワープ時にスプライト消す
    public GameObject m_PlayerSpriteObj;
    public Text m_PlayerHp;
    //  全てのスパイクを管理しているオブジェクト
    public Transform m_SpikeParentTranf;
    //  カメラ
    public Transform m_MainCameraTransf;
    public Transform m_StageTransf;
    public Transform m_CameraFollowObj;
    public Transform m_WallObj;
    public Transform m_WarpGroundMaskTransf;
    //  ステージに入っている時にワープできる表示
    public Text m_ZoneText;
    public Text m_StageItemText;
    //  スターを飛ばすエフェクト用
    public GameObject m_VoyageStarEffect;
    public GameObject m_MainStarEffect;
    public ParticleSystem m_WarpEffect;
    public Transform m_StageMinMaxTransf;
    //  スコア表示
    public GameObject m_StageScoreObj;
    public GameObject m_TimeBarObj;
    public GameObject m_MainScoreObj;

    public GameObject m_WeaponSensorPrefab;
    public Transform m_VoyageSensorTransf;
    //  スキルの装備数表示用
    public UiWeaponStats m_WeaponStats;
    public FollowPos m_BackGroundEffectFollow;

    void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }
}
