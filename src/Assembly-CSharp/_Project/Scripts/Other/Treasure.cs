/*
 * Handles a spinning treasure pickup. On start it spawns a green weapon-sensor marker under the
 * voyage sensor parent. It spins while its collider is enabled. On the first qualifying trigger it
 * awards score, spawns enemies, plays a squash tween, scatters money, and destroys itself and its
 * marker.
 */
using UnityEngine;
using DG.Tweening;

public class Treasure : MonoBehaviour {

	[SerializeField]
	private float m_RotateSpeed = 10f;

	private Transform m_Transf;
	private Collider2D m_Coll;
	private GameObject m_WeaponSensor;



	void Start() {
		m_Transf = transform;
		m_Coll = GetComponent<Collider2D>();

		m_WeaponSensor = Instantiate(MainBinder.I.m_WeaponSensorPrefab,
										MainBinder.I.m_VoyageSensorTransf,
										false);
		WeaponSensorEffect sensor = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
		sensor.SetSensor(transform, Color.green, 120f);
	}


	
	void Update() {
		// The enabled collider also serves as the "not yet collected" flag, so spinning stops once
		// OnTriggerEnter2D disables it.
		if (m_Coll.enabled) {
			transform.Rotate(Vector3.up*10f * m_RotateSpeed * SelnobexTime.GetWorldSpeed());
		}
	}


	void OnTriggerEnter2D(Collider2D _coll) {
		// Only a collider named PlayerWeak is ignored; any other collider collects the treasure.
		if (_coll.name == "PlayerWeak") {
			return;
		}

		// Disabling the collider first stops further trigger events from collecting twice, and it
		// also halts the spin in Update.
		m_Coll.enabled = false;
		transform.localRotation = Quaternion.Euler(0f, 0f, 0f);

		StageMgr.I.SpawnVoyageEnemyGroup();
		MainManager.I.DirectAddMainScore(CommonDefine.VOYAGE_TREASURE_SCORE);
		SoundMgr.I.PlaySe(SeType.Rescue, 1f, 1f, 0f);
		UiMainPlayerLog.I.SetLog("Find Treasure!\nSCORE +" + CommonDefine.VOYAGE_TREASURE_SCORE);

		m_Transf.DOScaleX(0f, 0.3f).SetEase(Ease.InBack);
		m_Transf.DOScaleY(10f, 0.3f).SetEase(Ease.InBack)
			.OnComplete(() =>
			{
                // お宝でお金
                for (int i = 0; i < 25; i++) {
                    // Money is spawned as 25 pieces, each worth a 25th of the reward, at random
                    // offsets within ±10 on each axis around the treasure.
                    Vector2 pos = new Vector2(m_Transf.position.x + Random.Range(-10f, 10f),
                                                m_Transf.position.y + Random.Range(-10f, 10f));
                    MainManager.I.SpawnMoney(EnemyNo.None,
                                                pos,
                                                CommonDefine.VOYAGE_TREASURE_REWARD / 25);
                }

                // Unity's bool check skips the Destroy call if the marker is already gone.
                if (m_WeaponSensor) {
					Destroy(m_WeaponSensor);
				}
				Destroy(gameObject);
			});
	}

}
