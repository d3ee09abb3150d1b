/*
 * Loads the UpgradeMaster text asset from Resources once into the shared instance, keyed by
 * upgrade, weapon type, element number, ship upgrade and bomb upgrade. The header line and lines
 * with fewer than seven columns are skipped, a repeated key keeps its last line, and a bad enum
 * name or number throws. GetMaxLv counts the costs, and GetCost and GetValue index the lists by
 * level.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Resources/UpgradeMaster.csv : 1行1項目 (UPGRADE, WEAPON_TYPE, 要素番号, UPGRADE_SHIP, UPGRADE_BOMB)
// Costs は Lv1～最大Lv の価格、Values は Lv0～最大Lv の値 (空白区切り)
public class UpgradeMaster
{
    public static UpgradeMaster I { get; private set; } = new UpgradeMaster();

    class Row
    {
        public int[] m_Costs;
        public float[] m_Values;
    }

    Dictionary<(UPGRADE, WEAPON_TYPE, int, UPGRADE_SHIP, UPGRADE_BOMB), Row> m_Rows = new Dictionary<(UPGRADE, WEAPON_TYPE, int, UPGRADE_SHIP, UPGRADE_BOMB), Row>();

    UpgradeMaster()
    {
        string[] lines = Resources.Load<TextAsset>("UpgradeMaster").text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cols = lines[i].Trim().Split(',');
            if (cols.Length < 7)
            {
                continue;
            }
            var key = (Enum.Parse<UPGRADE>(cols[0]), Enum.Parse<WEAPON_TYPE>(cols[1]), int.Parse(cols[2]), Enum.Parse<UPGRADE_SHIP>(cols[3]), Enum.Parse<UPGRADE_BOMB>(cols[4]));
            Row row = new Row();
            // With costs "100 250 600" the maximum level is 3, GetCost(1) returns 100 and
            // GetCost(3) returns 600.
            row.m_Costs = Array.ConvertAll(cols[5].Split(' '), int.Parse);
            row.m_Values = Array.ConvertAll(cols[6].Split(' '), _v => float.Parse(_v, CultureInfo.InvariantCulture));
            m_Rows[key] = row;
        }
    }

    public int GetMaxLv(UPGRADE _type, WEAPON_TYPE _weaponType, int _element, UPGRADE_SHIP _ship, UPGRADE_BOMB _bomb)
    {
        Row row;
        if (!m_Rows.TryGetValue((_type, _weaponType, _element, _ship, _bomb), out row))
        {
            // An unlisted combination reads as maximum level 0.
            return 0;
        }
        return row.m_Costs.Length;
    }

    // _lv に上げるための価格
    public int GetCost(int _lv, UPGRADE _type, WEAPON_TYPE _weaponType, int _element, UPGRADE_SHIP _ship, UPGRADE_BOMB _bomb)
    {
        // There is no lookup guard here: an unlisted key throws KeyNotFoundException, and a _lv
        // outside 1 to the maximum level throws IndexOutOfRangeException.
        return m_Rows[(_type, _weaponType, _element, _ship, _bomb)].m_Costs[_lv - 1];
    }

    public float GetValue(int _lv, UPGRADE _type, WEAPON_TYPE _weaponType, int _element, UPGRADE_SHIP _ship, UPGRADE_BOMB _bomb)
    {
        Row row;
        if (!m_Rows.TryGetValue((_type, _weaponType, _element, _ship, _bomb), out row))
        {
            return 0f;
        }
        // The level is used as the index itself, so level 0 reads the first value; an unlisted key
        // gives 0.
        return row.m_Values[_lv];
    }
}
