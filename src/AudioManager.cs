/*
 * Loads sound clips from Resources into enum-keyed dictionaries and plays them all through the
 * single MainAudio source. Start fills the effect, voice and area-effect tables through ReadClip,
 * then records the source's starting volume as the fade ceiling. Background tracks go through
 * FeedPlayBGM, which fades the current track out, swaps in SelectClip and fades back in. Effects
 * and voices are layered on the same source with PlayOneShot. Lookups use the dictionary indexer,
 * so asking for a key that was never loaded throws KeyNotFoundException.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : SingletonMonoBehaviour<AudioManager> {

    // BGMで使うやつ
    public AudioSource MainAudio;

    // いまかしてるやつ
    AudioClip SelectClip = new AudioClip();

    // フェードの最大音量
    float m_vMaxVolume = 1.0f;

    // BGM
    public Dictionary<eAUDIOBGM, AudioClip> BGMDic = new Dictionary<eAUDIOBGM, AudioClip>();

    // AreaBGM
    public Dictionary<eAREATYPE, AudioClip> AreaBGMDic = new Dictionary<eAREATYPE, AudioClip>();

    // SE
    Dictionary<eAUDIOSE, AudioClip> SEDic = new Dictionary<eAUDIOSE, AudioClip>();

    // Voice
    Dictionary<eAUDIOVOICE, AudioClip> VoiceDic = new Dictionary<eAUDIOVOICE, AudioClip>();

    // AreaSE
    Dictionary<eAREATYPE, AudioClip> AreaSEDic = new Dictionary<eAREATYPE, AudioClip>();

    void Start()
    {
        ReadClip();
        // Read after ReadClip, this inspector volume becomes the level every fade-in climbs back
        // to; e.g. a source set to 0.8 fades in to 0.8, not 1.
        m_vMaxVolume = MainAudio.volume;
    }

    /// <summary>
    /// Dictionary.Add throws ArgumentException on a repeated key, so calling this public method
    /// again after Start fails on the first entry already loaded. Resources.Load gives null for a
    /// missing asset, and that null is stored without complaint.
    /// </summary>
    public void ReadClip()
    {
        // ここで読み込むクリップをきめてます！
        // SE読み込み
        SetAudioSE( eAUDIOSE.START, "Opening_Start_05");
        SetAudioSE( eAUDIOSE.CONTROLTAP, "World_Controller_Tap_02_04");
        SetAudioSE( eAUDIOSE.COLLISION, "World_Bilmo_Clash_02");
        SetAudioSE( eAUDIOSE.REC_START, "World_Rec_Start_03");
        SetAudioSE( eAUDIOSE.REC_END, "World_Rec_Stop_03");
        SetAudioSE( eAUDIOSE.TAP, "Zengamen_Button_Tap_04_01");
        SetAudioSE( eAUDIOSE.MODELING, "Create_Action_Settings_06");
        SetAudioSE( eAUDIOSE.MODELING_COMPLETE, "Zengamen_Kansei_13_fix_04");
        SetAudioSE( eAUDIOSE.JOINT, "Create_Kuttuku_06");
        SetAudioSE( eAUDIOSE.PARTSDELETE, "Create_Hanareru_04");
        SetAudioSE( eAUDIOSE.RANKUP, "Zengamen_Rank_Up_06");
        SetAudioSE( eAUDIOSE.POINTGET, "World_GameCheck");
        SetAudioSE( eAUDIOSE.CONGRATULATION, "Zengamen_Medetai_05");
        SetAudioSE( eAUDIOSE.FAILD, "Zengamen_Zannenn_01");
        SetAudioSE( eAUDIOSE.IN_WATER , "川_02");
        SetAudioSE( eAUDIOSE.IN_SWAMP, "沼_01");


        // ボイス読み込み
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_N1, "Tutorial_Voice_Fix_Normal");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_N2, "Tutorial_Voice_Fix_Normal2");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_N3, "Tutorial_Voice_Fix_Normal3");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_JOY, "Tutorial_Voice_Fix_Joy");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_JOY2, "Tutorial_Voice_Fix_Joy2");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_QUESTION, "Tutorial_Voice_Fix_Question");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_SURPRIZE, "Tutorial_Voice_Fix_Surprize");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_ANGER, "Tutorial_Voice_Fix_Anger");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_ANGER2, "Tutorial_Voice_Fix_Anger2");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_ANGER3, "Tutorial_Voice_Fix_Anger3");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_CONFUSE, "Tutorial_Voice_Fix_Confuse");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_CONFUSE2, "Tutorial_Voice_Fix_Confuse2");
        SetAudioVoice( eAUDIOVOICE.NAVIVOISE_MOBI, "Tutorial_Voice_Fix_Mobi");

        //エリア音読み込み
        SetAudioAreaSE( eAREATYPE.DONUTS_PLAIN, "夏山_03");
        // Several area types load the same file path; each still gets its own entry in AreaSEDic.
        SetAudioAreaSE( eAREATYPE.PENGUIN_MOUNTAIN, "岩場_01");
        SetAudioAreaSE( eAREATYPE.RUNNY_NOSE_SEA, "岩場_01");
        SetAudioAreaSE( eAREATYPE.FRUITS_ICEBERG, "雪山_01");
        SetAudioAreaSE( eAREATYPE.LUMBER_ROCK, "岩場_01");
        SetAudioAreaSE( eAREATYPE.CANDY_DESERT, "砂漠_01");
        SetAudioAreaSE( eAREATYPE.CRYSTAL_CAVE, "洞窟_02");
        SetAudioAreaSE( eAREATYPE.FLOWER_CANAL, "岩場_01");
        SetAudioAreaSE( eAREATYPE.WHALE_ROCK, "岩場_01");
    }

    //BGM入れる用
    void SetAudioBGM(eAUDIOBGM bgm, string name)
    {
        AudioClip AudioC = Resources.Load<AudioClip>("Sounds/BGM/" + name);
        BGMDic.Add(bgm, AudioC);
    }

    //BGM入れる用 Mini
    void SetAudioMiniGame(eAUDIOBGM bgm, string name)
    {
        AudioClip AudioC = Resources.Load<AudioClip>("Sounds/BGM_MINIGAME/" + name);
        BGMDic.Add(bgm, AudioC);
    }

    // エリアBGM入れる用
    void SetAudioArea(eAREATYPE areaType, string name)
    {
        AudioClip AudioC = Resources.Load<AudioClip>("Sounds/BGM_AREA/" + name);
        AreaBGMDic.Add(areaType, AudioC);
    }

    //SE入れる用
    void SetAudioSE(eAUDIOSE seType, string name)
    {
        AudioClip AudioC = Resources.Load<AudioClip>("Sounds/SE/" + name);
        SEDic.Add(seType, AudioC);
    }

    //Voice入れる用
    void SetAudioVoice(eAUDIOVOICE seType, string name)
    {
        AudioClip AudioC = Resources.Load<AudioClip>("Sounds/VOICE/" + name);
        VoiceDic.Add(seType, AudioC);
    }

    //エリア音入れる用
    void SetAudioAreaSE(eAREATYPE seType, string name)
    {
        // Area sounds come from the same Sounds/SE folder as ordinary effects but are kept in
        // their own table keyed by area, which the eAREATYPE overload of PlaySE reads.
        AudioClip AudioC = Resources.Load<AudioClip>("Sounds/SE/" + name);
        AreaSEDic.Add(seType, AudioC);
    }

    // しゅーってなるやつ
    IEnumerator FeedPlayBGM(AudioClip clip)
    {
        // With no clip assigned, as on first play or after StopBGM, the fade-out is skipped. Each
        // frame lowers the volume by 1/25 = 0.04, so a track at full volume takes 25 frames to
        // fall silent and one interrupted at 0.6 takes 15.
        if(MainAudio.clip != null)
        {
            while (MainAudio.volume > 0)
            {
                MainAudio.volume -= (1.0f / 25.0f);
                yield return null;
            }
        }

        // Forced to exactly 0 because the fixed 0.04 steps need not land on 0.
        MainAudio.volume = 0;
        // The clip comes from SelectClip, which PlayBGM and AreaBGMPlay set just before starting
        // this coroutine.
        MainAudio.clip = SelectClip;
        MainAudio.loop = true;
        MainAudio.Play();
        while (MainAudio.volume < m_vMaxVolume)
        {
            MainAudio.volume += (1.0f / 25.0f);
            yield return null;
        }
        // Snaps to the ceiling, since the 0.04 steps overshoot any maximum that is not a multiple
        // of 0.04; e.g. with a maximum of 0.9 the loop ends at 0.92.
        MainAudio.volume = m_vMaxVolume;
    }

    // Playing BGM
    public void PlayBGM(eAUDIOBGM bgm)
    {
        //曲が流れていたら流さない　APKでNullチェック入らず処理止まった
        if(MainAudio.clip != null && SelectClip.name == BGMDic[bgm].name) {
            // Returning here keeps the current track playing from where it is instead of fading it
            // out and back in.
            return;
        }

        SelectClip = BGMDic[bgm];
        // Stopping by name cancels only a fade that was started with the string overload, which is
        // why StartCoroutine also passes the name. The new fade then starts from whatever volume
        // the cancelled one reached.
        StopCoroutine("FeedPlayBGM");
        StartCoroutine("FeedPlayBGM", BGMDic[bgm]);
    }

    // Playing SE
    public void PlaySE(eAUDIOSE se)
    {
        // PlayOneShot layers the clip over the background track on the same source, so effects are
        // scaled by MainAudio.volume and dip along with a BGM fade.
        MainAudio.PlayOneShot(SEDic[se]);
    }

    // Playing SE
    public void PlaySE(eAREATYPE se)
    {
        MainAudio.PlayOneShot(AreaSEDic[se]);
    }

    // Playing Voice
    public void PlayVoice(eAUDIOVOICE voice)
    {
        MainAudio.PlayOneShot(VoiceDic[voice]);
    }

    // ランダムでつけるだけじゃあれなんで、指定したらそのボイス流ふぁるようにしました
    public void PlayAxelVoice(int num)
    {
        // Maps 1 to 13 onto the navigator voices in the order ReadClip loads them; any other
        // number plays nothing.
        switch(num)
        {
            case 1:// 通常
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_N1]);
                break;

            case 2:
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_N2]);
                break;

            case 3:
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_N3]);
                break;

            case 4:// ウキウキ
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_JOY]);
                break;

            case 5:
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_JOY2]);
                break;

            case 6:// 疑問
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_QUESTION]);
                break;

            case 7:// 驚き
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_SURPRIZE]);
                break;

            case 8:// 怒り
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_ANGER]);
                break;

            case 9:
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_ANGER2]);
                break;

            case 10:
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_ANGER3]);
                break;

            case 11:// 困る
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_CONFUSE]);
                break;

            case 12:
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_CONFUSE2]);
                break;

            case 13:// もびはか
                MainAudio.PlayOneShot(VoiceDic[eAUDIOVOICE.NAVIVOISE_MOBI]);
                break;
        }

    }

    public void AreaBGMPlay(eAREATYPE areaType)
    {
        //　名前が一緒だったらAreaBGMの途中からにならないようにしました
        Debug.LogError(SelectClip.name + "////" + AreaBGMDic[areaType].name);

        // Compares names only, so two enum entries that load the same file never restart the
        // track; like PlayBGM, the check applies only while MainAudio.clip is set.
        if (MainAudio.clip != null && SelectClip.name == AreaBGMDic[areaType].name)
        {
            return;
        }
        // SelectClip is swapped before the fade starts because FeedPlayBGM reads it once the old
        // track has faded out.
        SelectClip = AreaBGMDic[areaType];
        StopCoroutine("FeedPlayBGM");
        StartCoroutine("FeedPlayBGM", AreaBGMDic[areaType]);
    }

    public void StopBGM()
    {
        // Stops the source and clears its clip, so asking for the same track again starts it
        // afresh.
        StopCoroutine("FeedPlayBGM");
        // An unfinished fade is cancelled first, so it cannot restart playback or keep changing
        // the volume after the stop. The volume stays wherever that fade left it.
        MainAudio.Stop();
        MainAudio.clip = null;
    }
}
