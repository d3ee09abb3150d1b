/*
 * Holds the state of one weapon piece: whether it is mounted, its grid slot and its durability.
 * Start sets durability from MainManager.GetValue02 for Armor and from
 * CommonDefine.WeaponsDurability for every other type. In voyage mode, a loose non-drone piece
 * gets a range indicator and is removed after a delay unless it is mounted first. While loose,
 * touching a WeaponSetter mounts the piece and reports its slot to MainManager. Once mounted,
 * enemy weapon hits lower durability, fade the sprite and destroy the piece at zero, and RestoreHp
 * refills durability or adds to it.
 */
using UnityEngine;

public class WeaponData : MonoBehaviour
{
    public WEAPON_TYPE  m_WeaponType;
    public Collider2D m_MoneySensor;

    public Transform m_Transf;
    public SpriteRenderer m_SpriteR;

    private GameObject  m_WeaponSensor;

    public bool m_IsSet;

    public int m_SettingIndexX;
    public int m_SettingIndexY;

    public int m_Hp = 3;

    public float m_NoDamageRemain;

    [SerializeField]
    private bool	m_IsDrone;


	void Start ()
    {
        m_Transf = transform;

        // ドローンの場合
        if(m_IsDrone)
        {
            m_MoneySensor.enabled = false;
            gameObject.layer = 0;
        }

        if(m_WeaponType == WEAPON_TYPE.Armor)
        {
            // Armor durability is GetValue02 truncated to an int, so 4.7 becomes 4.
            m_Hp = (int)MainManager.I.GetValue02(m_WeaponType);            
        }
        else
        {
            m_Hp = CommonDefine.WeaponsDurability;
        }

        m_SpriteR = GetComponent<SpriteRenderer>();

        // Only loose pieces in voyage mode get the indicator and the timed removal; m_IsSet is
        // already true here only if SetWeapon ran before Start.
        if(!m_IsDrone && !m_IsSet && GameArchive.I.IsModeVoyage)
        {
            // 射程表示
            m_WeaponSensor = Instantiate(MainBinder.I.m_WeaponSensorPrefab, MainBinder.I.m_VoyageSensorTransf, false);
            WeaponSensorEffect weaponSensor = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
            weaponSensor.SetSensor(transform, Color.white);
            // DeleteWeapon is called by name after the delay and does nothing if the piece has
            // been mounted by then.
            Invoke("DeleteWeapon", CommonDefine.TIME_DELETE_VOYAGE_WEAPON);
        }
    }

    /// <summary>
    /// Removes an unclaimed voyage piece. The indicator is destroyed separately because it was
    /// instantiated under m_VoyageSensorTransf rather than under this object.
    /// </summary>
    void DeleteWeapon()
    {
        if(m_IsSet)
        {
            return;
        }

        if(m_WeaponSensor)
        {
            Destroy(m_WeaponSensor);
        }
        Destroy(gameObject);
    }

    /// <summary>
    /// With the default -1, durability is refilled to its maximum and the sprite returns to full
    /// opacity. Any other value is added to the current durability and opacity is set to the new
    /// fraction of the maximum.
    /// </summary>
    public void RestoreHp(int _repairValue = -1)
    {
        if (_repairValue == -1)
        {
            if (m_WeaponType == WEAPON_TYPE.Armor)
            {
                m_Hp = (int)MainManager.I.GetValue02(m_WeaponType);
            }
            else
            {
                m_Hp = CommonDefine.WeaponsDurability;
            }

            m_SpriteR.color = Color.white;
        }
        else
        {
            // A piece already at full durability is left unchanged.
            if (m_WeaponType == WEAPON_TYPE.Armor)
            {
                if (m_Hp == (int)MainManager.I.GetValue02(m_WeaponType)) return;
            }
            else
            {
                if (m_Hp == CommonDefine.WeaponsDurability) return;
            }

            m_Hp += _repairValue;

            float alpha = 1f;
            if (m_WeaponType == WEAPON_TYPE.Armor)
            {
                // Dividing by the float from GetValue02 gives a fractional alpha, so 2 of a 4
                // maximum gives 0.5.
                alpha = m_Hp / MainManager.I.GetValue02(m_WeaponType);
            }
            else
            {
                // The cast keeps the division fractional: with a durability of 3, hp 1 plus 1
                // gives alpha 2/3.
                alpha = (float)m_Hp / CommonDefine.WeaponsDurability;
            }

            m_SpriteR.color = new Vector4(1f, 1f, 1f, alpha);
        }
    }

	/// <summary>
	/// Acts in two modes: a mounted piece takes damage from enemy weapons, while a loose piece
	/// tries to mount on a WeaponSetter it touches.
	/// </summary>
	void OnTriggerEnter2D(Collider2D _coll)
	{
	    if(m_IsSet)
        {
            // While MainManager reports IsNoDamage, a mounted piece ignores every contact.
            if (MainManager.I.IsNoDamage) return;

            if(_coll.gameObject.CompareTag("EnemyWeapon"))
            {
                // A broken piece and the m_NoWeaponDamage flag both skip damage; otherwise each
                // enemy weapon contact removes exactly one point.
                if(m_Hp > 0 && !MainManager.I.m_NoWeaponDamage)
                {
                    SoundMgr.I.PlaySe(SeType.WeaponDamage, 1f, 1f, 0f);

                    m_Hp--;

                    EffectMgr.I.PlayEffect(MAIN_EFFECT.HitDamageWeapon, transform.position);

                    // アーマーの特殊処理
                    if(m_WeaponType == WEAPON_TYPE.Armor)
                    {
                        // An Armor piece also passes the colliding enemy's collider to its child
                        // PlayerAttackColl, if it has one.
                        PlayerAttackColl attackColl = GetComponentInChildren<PlayerAttackColl>();
                        if(attackColl)
                        {
                            attackColl.GetEnemyParamAndDamage(_coll);
                        }
                    }
                        
                    if (m_Hp <= 0)
                    {
                        // MainManager receives the piece before Destroy, which Unity carries out
                        // only at the end of the frame.
                        MainManager.I.RcvBreakWeapon(this);
                        Destroy(gameObject);
                    }
                    else
                    {
                        // The remaining durability sets the sprite's opacity, e.g. 2 of 3 gives an
                        // alpha of about 0.67.
                        float alpha = 1f;
                        if (m_WeaponType == WEAPON_TYPE.Armor)
                        {
                            alpha = m_Hp / MainManager.I.GetValue02(m_WeaponType);
                        }
                        else
                        {
                            alpha = (float)m_Hp / CommonDefine.WeaponsDurability;
                        }
                        m_SpriteR.color = new Vector4(1f, 1f, 1f, alpha);
                    }
                }
            }
            return;
        }

	    // Loose pieces ignore enemy weapons entirely.
	    if(_coll.gameObject.CompareTag("EnemyWeapon")) return;
	
		if(!MainManager.I.CanEquip)	return;

        // Only colliders that carry a WeaponSetter mount the piece; any other contact is ignored.
        WeaponSetter setter = _coll.GetComponent<WeaponSetter>();
        if(!setter)         return;

        m_IsSet = true;

        // Turning off the setter's collider stops it from producing further trigger contacts, so
        // no second piece mounts through it.
        setter.SetColl(false);

        // マネーセンサーを付ける
        m_MoneySensor.enabled = true;

        // The slot indices are stored before MainManager is notified.
        m_SettingIndexX = setter.m_IndexX;
        m_SettingIndexY = setter.m_IndexY;

        MainManager.I.RcvSetWeapon(this, setter.m_IndexX, setter.m_IndexY);

        // Mounting a piece removes its voyage range indicator.
        if(GameArchive.I.IsModeVoyage && m_WeaponSensor)
        {
            Destroy(m_WeaponSensor);
        }
    }

    /// <summary>
    /// Mounts the piece at a given slot without going through a setter. Unlike the trigger path, it
    /// does not notify MainManager or touch any setter collider or range indicator.
    /// </summary>
    public void SetWeapon(int _indexX, int _indexY)
    {
        m_IsSet = true;

        // マネーセンサーを付ける
        m_MoneySensor.enabled = true;

        m_SettingIndexX = _indexX;
        m_SettingIndexY = _indexY;
    }
}
