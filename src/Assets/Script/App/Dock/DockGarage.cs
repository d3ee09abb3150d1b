/*
 * Runs the dock's ship garage, a paid trigger that rolls a random ship type for the player.
 * SetGarage prices the roll from the saved unlock level. If no ship type is set yet, it also
 * builds one preview per unlocked type under m_ShipsParent and cycles them with a coroutine.
 * GenerateShipObj turns a type's weapon grid into sprite children; both the previews and
 * SetShipTypeForPlayerShip use it, and the latter mounts the chosen ship on the player. Once a
 * type is set, whether by purchase or already at start, the showcase is hidden and its trigger
 * disabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DockGarage : MonoBehaviour
{
    [SerializeField]
    Transform m_ShipsParent = null;

    [SerializeField]
    Collider2D m_Coll = null;

    [SerializeField]
    TextMesh m_ValueText = null;

    public Sprite m_ShipsBody = null;

    [SerializeField]
    Transform m_PlayerWeaponParent = null;

    [SerializeField]
    Text m_ShipNameText = null;

    /// <summary>
    /// Index into ShipObjArray of the preview now shown; the cycle keeps it between 1 and the
    /// array's last index.
    /// </summary>
    int m_VisibleCount = 0;

    int m_UnlockLv = 0;

    GameObject[] ShipObjArray = null;

    int m_Cost = 0;

    Coroutine m_visibleCycle = null;

    // Start is called before the first frame update
    void Start()
    {
        SetGarage();
        ChangeShipName();
    }



    public void SetGarage()
    {
        foreach (Transform _trans in m_ShipsParent)
        {
            Destroy(_trans.gameObject);
        }

        if (m_visibleCycle != null)
        {
            StopCoroutine(m_visibleCycle);
        }

        // The price is 50 per unlock level, kept within 100..500: level 1 gives 50, which is
        // raised to 100; level 4 gives 200; level 12 gives 600, which is capped at 500.
        m_Cost = 50 * LocalDataMgr.I.m_GameData.m_ShipUnlockLv;
        m_Cost = Mathf.Clamp(m_Cost, 100, 500);
        m_ValueText.text = m_Cost.ToString();


        // With a ship type other than None already chosen, the garage only rebuilds that ship on
        // the player. No previews are made and the trigger stays off, so no purchase is possible.
        if (GameArchive.I.CurrentShipType != SHIP_TYPE.None)
        {
            // 現在の戦闘艇がShip_01じゃない
            m_ShipsParent.gameObject.SetActive(false);
            m_Coll.enabled = false;
            SetShipTypeForPlayerShip(GameArchive.I.CurrentShipType);
            ChangeShipName();
            return;
        }

        // 現在の戦闘艇がShip_01の時
        m_UnlockLv = LocalDataMgr.I.m_GameData.m_ShipUnlockLv;

        if (m_UnlockLv <= 0)
        {// Ship_01しか使ってない場合は、ぬける
            m_Coll.enabled = false;
            return;
        }

        // クランプ
        m_UnlockLv = Mathf.Clamp(m_UnlockLv, 1, System.Enum.GetValues(typeof(SHIP_TYPE)).Length -1);

        // Slot 0 is built too, but the cycle never shows it. With unlock level 3 the array has 4
        // slots, and after the first half second the shown slot runs 2, 3, 1, 2, 3, ...
        ShipObjArray = new GameObject[m_UnlockLv + 1];

        for (int _i = 0; _i <= m_UnlockLv; _i++)
        {
            GameObject _obj = GenerateShipObj((SHIP_TYPE)_i);

            _obj.transform.SetParent(m_ShipsParent);
            _obj.transform.localPosition = Vector2.zero;
            ShipObjArray[_i] = _obj;
            _obj.SetActive(false);
        }

        m_VisibleCount = 1;
        m_visibleCycle = StartCoroutine(VisibleCyCle());
    }


    /// <summary>
    /// Swaps the visible preview every half second until m_ShipsParent is destroyed; Unity's null
    /// check on the destroyed Transform ends the loop.
    /// </summary>
    IEnumerator VisibleCyCle()
    {
        while (m_ShipsParent)
        {
            yield return new WaitForSeconds(0.5f);
            ShipObjArray[m_VisibleCount].SetActive(false);

            m_VisibleCount++;

            if (m_VisibleCount >= ShipObjArray.Length)
            {
                m_VisibleCount = 1;
            }
            ShipObjArray[m_VisibleCount].SetActive(true);
        }
    }



    GameObject GenerateShipObj(SHIP_TYPE _type)
    {
        int[,] _shipArray = CommonDefine.GetWeaponArray(_type);

        GameObject _newObj = new GameObject();

        // Centering uses the row count for both axes, so the body cell is the one at [rows/2,
        // rows/2].
        int _centerIndex = _shipArray.GetLength(0) / 2;

        int _length = _shipArray.GetLength(0);
        int _width = _shipArray.GetLength(1);

        for (int _m = 0; _m < _length; _m++)
        {
            for(int _w = 0; _w < _width; _w++)
            {
                if (_shipArray[_m, _w] != 0)
                {
                    int _posX = _w;
                    int _posY = _m;

                    GameObject _partsObj = new GameObject();
                    _partsObj.transform.SetParent(_newObj.transform);



                    SpriteRenderer _renderer = _partsObj.AddComponent<SpriteRenderer>();

                    if (_m == _centerIndex && _w == _centerIndex)
                    {// 戦闘艇本体
                        _renderer.sprite = m_ShipsBody;
                    }
                    else
                    {// その他
                        _renderer.sprite = CommonDefine.LoadWeaponSprite((WEAPON_TYPE)_shipArray[_m, _w]);
                    }

                    _renderer.color = GameArchive.I.m_PaletteArray[LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_PlayerColor;

                    // Column maps to x and row to y, both shifted by rows/2. In a 5x5 grid the
                    // cell at row 0, column 4 lands at (2, -2).
                    _partsObj.transform.localPosition = new Vector2(_posX - (_shipArray.GetLength(0)/2), _posY - (_shipArray.GetLength(0) / 2));
                }
            }
        }

        return _newObj;
    }


    void ChangeShipName()
    {
        m_ShipNameText.text = CommonDefine.GetShipTypeName(GameArchive.I.CurrentShipType);
    }


    private void OnTriggerEnter2D(Collider2D _coll)
    {
        if (LocalDataMgr.I.m_GameData.m_Cash < m_Cost)
        {// 金足りない
            SoundMgr.I.PlaySe(SeType.Button_NoAct);
            return;
        }

        SoundMgr.I.PlaySe(SeType.BuyUpgrade);
        GameArchive.I.GetLostCash(-m_Cost);
        DockFlow.I.UpdateCashText();
        UiUpgrade.I.SetAllSetter();

        // Random.Range with ints excludes the upper bound, so this picks 1..m_UnlockLv.
        int _next = Random.Range(1, m_UnlockLv + 1);

        // どのくらいの確率でレアをあたえるか
        int _max = System.Enum.GetValues(typeof(SHIP_TYPE)).Length - 1;
        // A rare roll happens only while some types remain locked. With 5 enum values the max is
        // 4, so at unlock level 2 a normal roll gives 1..2 and a rare one gives 3..4.
        if (m_UnlockLv < _max && Random.Range(0f, 100f) <= CommonDefine.RATE_GET_NO_UNLOCK_SHIP)
        {
            SoundMgr.I.PlaySe(SeType.Rescue);
            _next = Random.Range(m_UnlockLv + 1, _max + 1);

            if(GameArchive.I.RegionIsJapan())
            {
                UiMainPlayerLog.I.SetLog("ロックされたレア戦闘艇を獲得！");
            }
            else
            {
                UiMainPlayerLog.I.SetLog("Got the Rare Ship locked!!");
            }
        }

        SetShipTypeForPlayerShip((SHIP_TYPE)_next);



        GameArchive.I.SetShipType((SHIP_TYPE)_next);
        m_ShipsParent.gameObject.SetActive(false);
        // Disabling the trigger stops any further purchase until SetGarage runs again with no ship
        // type set.
        m_Coll.enabled = false;
        ChangeShipName();
    }



    void SetShipTypeForPlayerShip(SHIP_TYPE _type)
    {
        GameObject _newObj = GenerateShipObj(_type);

        _newObj.transform.SetParent(m_PlayerWeaponParent);
        _newObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
        _newObj.transform.localPosition = Vector2.zero;
    }


}
