/*
 * Reads the WeaponParam text asset from Resources once, when the shared instance is built, and
 * maps each weapon type to its damage and move speed. The first line is skipped as a header, and
 * lines with fewer than three columns are dropped. A repeated type keeps its last line. An unknown
 * type name or an unparsable number throws from the constructor.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Resources/WeaponParam.csv : 1行1兵器 (WEAPON_TYPE, Damage, MoveSpeed)
public class MasterData
{
    public static MasterData I { get; private set; } = new MasterData();

    Dictionary<WEAPON_TYPE, WeaponParam> m_WeaponParams = new Dictionary<WEAPON_TYPE, WeaponParam>();

    MasterData()
    {
        string[] lines = Resources.Load<TextAsset>("WeaponParam").text.Split('\n');
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cols = lines[i].Trim().Split(',');
            if (cols.Length < 3)
            {
                continue;
            }
            WeaponParam param = new WeaponParam();
            param.Damage = int.Parse(cols[1]);
            param.MoveSpeed = float.Parse(cols[2], CultureInfo.InvariantCulture);
            m_WeaponParams[Enum.Parse<WEAPON_TYPE>(cols[0])] = param;
        }
    }

    // 行のない兵器は null
    public WeaponParam GetWeaponParam(WEAPON_TYPE _type)
    {
        WeaponParam param;
        m_WeaponParams.TryGetValue(_type, out param);
        return param;
    }
}
