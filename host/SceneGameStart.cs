using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Scene_GameStart: the managers that keep themselves across scenes (each calls DontDestroyOnLoad in its
// Awake), then on to the Dock. Loaded again by the Dock's "delete all data": the new copies see the kept
// ones and destroy themselves, as in Unity.
public static partial class Scenes
{
    static void BuildGameStart()
    {
        // GameArchive: the palettes (LocalDataMgr's m_CurrentPaletteNo and StageData.m_PaletteNo index them)
        // and one weapon sprite per WEAPON_TYPE
        PaletteData Palette(Color _ground, Color _player, Color _enemy)
        {
            return new PaletteData { m_GroundColor = _ground, m_PlayerColor = _player, m_EnemyColor = _enemy };
        }

        GameArchive archive = Build.Add<GameArchive>(Build.Obj("GameArchive"));
        archive.m_PaletteArray = new[]
        {
            Palette(new Color(0.10f, 0.12f, 0.20f), new Color(0.40f, 0.90f, 1.00f), new Color(1.00f, 0.35f, 0.35f)),
            Palette(new Color(0.16f, 0.08f, 0.20f), new Color(1.00f, 0.85f, 0.30f), new Color(0.55f, 1.00f, 0.45f)),
            Palette(new Color(0.05f, 0.18f, 0.12f), new Color(0.95f, 0.95f, 0.95f), new Color(1.00f, 0.50f, 0.10f)),
            Palette(new Color(0.22f, 0.10f, 0.08f), new Color(0.45f, 1.00f, 0.60f), new Color(0.70f, 0.50f, 1.00f)),
            Palette(new Color(0.02f, 0.02f, 0.06f), new Color(1.00f, 0.45f, 0.80f), new Color(0.30f, 0.75f, 1.00f)),
        };
        string[] weapons = Enum.GetNames(typeof(WEAPON_TYPE));
        archive.m_WeaponSprite = new Sprite[weapons.Length];
        for (int i = 0; i < weapons.Length; i++)
        {
            archive.m_WeaponSprite[i] = Build.Sprite("Weapon/" + weapons[i]);
        }

        Build.Add<LocalDataMgr>(Build.Obj("LocalDataMgr"));

        // SoundMgr: a BGM source, a few SE sources used in turn, and one clip per SeType
        GameObject sound = Build.Obj("SoundMgr");
        SoundMgr soundMgr = Build.Add<SoundMgr>(sound);
        Build.Set(soundMgr, "m_BgmSource", Build.Add<AudioSource>(Build.Obj("Bgm", sound.transform)));
        AudioSource[] seSources = new AudioSource[8];
        for (int i = 0; i < seSources.Length; i++)
        {
            seSources[i] = Build.Add<AudioSource>(Build.Obj("Se" + i, sound.transform));
        }
        Build.Set(soundMgr, "m_SeSources", seSources);
        string[] ses = Enum.GetNames(typeof(SeType));
        AudioClip[] seClips = new AudioClip[ses.Length];
        for (int i = 0; i < ses.Length; i++)
        {
            seClips[i] = Resources.Load<AudioClip>("Sound/Se/" + ses[i]);
        }
        Build.Set(soundMgr, "m_SeClips", seClips);

        // SceneSelecter: a full-screen fade, clear at the start
        GameObject selecter = Build.Obj("SceneSelecter");
        CanvasGroup fade = Build.Add<CanvasGroup>(Build.Image("Fade", selecter.transform).gameObject);
        fade.alpha = 0f;
        Build.Set(Build.Add<SceneSelecter>(selecter), "m_FadeGroup", fade);

        // CommonDialog: its message line, hidden until AddText
        GameObject dialog = Build.Obj("CommonDialog");
        Text message = Build.Text("Message", dialog.transform);
        message.gameObject.SetActive(false);
        Build.Set(Build.Add<CommonDialog>(dialog), "m_MessageText", message);

        Build.Add<AdMobReward>(Build.Obj("AdMobReward"));
        Build.Add<AdMobInterstitial>(Build.Obj("AdMobInterstitial"));

        // No script of the game loads the Dock from here: Unity's first scene goes on to it at its end.
        SceneManager.LoadScene(CommonDefine.GetSceneString(SCENE.Dock));
    }
}
