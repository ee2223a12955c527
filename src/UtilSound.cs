/*
 * Acts as a table-driven sound helper that maps BGM, SE and voice ids to file names and base
 * volumes. It multiplies each base volume by the player's saved percentage from PlayerPrefs and
 * passes the result to the SoundManager singleton. The static bgmID tracks the current track, so a
 * repeat request for it is ignored and updateVolumeBGM can reapply a changed setting. Voice
 * playback builds a per-character path and loads the clip from an asset bundle chosen by the
 * character's version. It registers the clip and then plays it under a channel key made from the
 * character id.
 */
using UnityEngine;
using System.Collections.Generic;
using BGM;
using SE;
using VOICE;
using ZalroTec.BELTEVEX.Sound;

// 音条件を保持するデータ
public class BGMData
{
  public string fileName;
  public float volume;

  // コンストラクタ
  public BGMData(string fileName_ , float volume_)
  {
    fileName = fileName_;
    volume   = volume_;
  }
}

// 効果音条件を保持するデータ
public class SEData
{
  public string fileName;
  public float volume;

  // コンストラクタ
  public SEData(string fileName_ , float volume_)
  {
    fileName = fileName_;
    volume   = volume_;
  }
}

// ボイス条件を保持するデータ
public class VoiceData
{
  public string fileName;
  public float volume;

  // コンストラクタ
  public VoiceData(string fileName_ , float volume_)
  {
    fileName = fileName_;
    volume   = volume_;
  }
}

public class UtilSound
{
  public const int CHARA_SAYO_ID  = 28;   // 化粧サヨちゃんのID
  public const int CHARA_HAKASE_ID = 7;  // 博士のID

  // BGM を管理するテーブル
  public static Dictionary<BGMConst ,BGMData> BGMDataTable= new Dictionary<BGMConst, BGMData>(){
    // BGMは原則ロードして使う
    {BGMConst.BGM_TITLE          , new BGMData("01_bgm_title"     , 0.55f)},
    {BGMConst.BGM_HOME           , new BGMData("02_bgm_home"      , 0.50f)},
    {BGMConst.BGM_BATTLE         , new BGMData("03_bgm_battle"    , 0.70f)},
    {BGMConst.BGM_BOSS_POP       , new BGMData("04_bgm_boss_A"    , 0.50f)},
    {BGMConst.BGM_BOSS_COOL      , new BGMData("05_bgm_boss_B"    , 0.65f)},
    {BGMConst.BGM_SUPER_NADE_TIME, new BGMData("06_bgm_nade"      , 0.50f)},
    {BGMConst.BGM_BATTLE_WIN_LOOP, new BGMData("07_bgm_win_loop"  , 0.70f)},
    {BGMConst.BGM_STORY          , new BGMData("08_bgm_story_A"   , 0.50f)},
    {BGMConst.BGM_STORY_BOSS     , new BGMData("09_bgm_story_B"   , 0.60f)},
    {BGMConst.BGM_WIN_START      , new BGMData("10_win_start"     , 0.80f)},   
  };

  /// <summary>
  /// Holds BGM_NONE after stopBGM, so the next playVolumeBGM plays even a track that was playing
  /// before.
  /// </summary>
  public static BGMConst bgmID = BGMConst.BGM_NONE;       // 現在再生中の BGM ID

  // SE を管理するテーブル
  public static Dictionary<SEConst ,SEData> SEDataTable= new Dictionary<SEConst, SEData>(){
    {SEConst.SE_BUTTON_LONG, new SEData("01_button_long" , 0.70f)},
    {SEConst.SE_BUTTON_SHORT, new SEData("02_button_short" , 0.50f)},
    {SEConst.SE_OPEN_WINDOW, new SEData("03_window" , 0.45f)},
    {SEConst.SE_BUTTON_CANCEL, new SEData("04_button_cancel" , 0.55f)},
    {SEConst.SE_CAT_BIRTH, new SEData("05_cat_birth" , 0.50f)},
    {SEConst.SE_CAT_GROW, new SEData("06_cat_grow" , 0.40f)},
    {SEConst.SE_CAM_SHUTTER, new SEData("07_shutter" , 0.80f)},
    {SEConst.SE_CASH, new SEData("08_cash" , 0.70f)},
    {SEConst.SE_ROOM_MOVE, new SEData("09_room_move" , 0.80f)},
    {SEConst.SE_ITEM_USE, new SEData("10_item_use" , 0.50f)},
    {SEConst.SE_NADENADE, new SEData("11_nadenade" , 0.20f)},
    {SEConst.SE_DOG, new SEData("12_dog" , 0.60f)},
    {SEConst.SE_CAT_DROP, new SEData("13_cat_drop" , 0.70f)},
    {SEConst.SE_HIT_SLASH, new SEData("14_hit_slash" , 0.70f)},
    {SEConst.SE_HIT_STRIKE, new SEData("15_hit_strike" , 0.60f)},
    {SEConst.SE_HIT_SHOOT, new SEData("16_hit_shoot" , 0.80f)},
    {SEConst.SE_HIT_MAGIC, new SEData("17_hit_magic" , 0.60f)},
    {SEConst.SE_START_SKILL, new SEData("18_start_skill" , 0.70f)},
    {SEConst.SE_STATUS_UP, new SEData("19_status_up" , 0.45f)},
    {SEConst.SE_STATUS_DOWN, new SEData("20_status_down" , 0.55f)},
    {SEConst.SE_BOMB, new SEData("21_bomb" , 0.60f)},
    {SEConst.SE_RESULT_TEXT, new SEData("22_result_text" , 0.50f)},
    {SEConst.SE_RESULT_RANK, new SEData("23_result_runk" , 0.70f)},
    {SEConst.SE_RESULT_EXP, new SEData("24_result_exp" , 0.15f)},
    {SEConst.SE_SMOKE, new SEData("25_smoke" , 0.60f)},
    {SEConst.SE_MOVE, new SEData("26_move" , 0.60f)},
    {SEConst.SE_ATK_GAUGE, new SEData("27_atk_gauge" , 0.40f)},
    {SEConst.SE_MINI_FANFARE, new SEData("28_mini_fanfare" , 0.80f)},
    {SEConst.SE_WHISTLE, new SEData("29_whistle" , 0.50f)},
    {SEConst.SE_HEAL, new SEData("30_heal" , 0.60f)},
    {SEConst.SE_LOSE, new SEData("31_lose" , 0.80f)},
    {SEConst.SE_HEART_POP, new SEData("32_heart_pop" , 0.40f)},
    {SEConst.SE_STAR_POP, new SEData("33_star_pop" , 0.45f)},
    {SEConst.SE_STAR_BOMB, new SEData("34_star_bomb" , 0.65f)},
    {SEConst.SE_ADD_ATTACK_1, new SEData("101_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_2, new SEData("102_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_3, new SEData("103_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_4, new SEData("104_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_5, new SEData("105_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_6, new SEData("106_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_7, new SEData("107_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_8, new SEData("108_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_9, new SEData("109_add_attack" , 0.80f)},
    {SEConst.SE_ADD_ATTACK_10, new SEData("110_add_attack" , 0.80f)},
 };


  // ボイスを管理するテーブル
  public static float VOICE_DEFAULT_VOLUME = 0.6f;
  /// <summary>
  /// Static initializers run in textual order, so VOICE_DEFAULT_VOLUME must stay declared above
  /// this table, or the entries using it would be built with 0.
  /// </summary>
  public static Dictionary<VoiceConst ,VoiceData> VoiceDataTable= new Dictionary<VoiceConst, VoiceData>(){
    {VoiceConst.VOICE_TITLE    , new VoiceData("今は未使用" , VOICE_DEFAULT_VOLUME)},
    {VoiceConst.VOICE_COMPANY  , new VoiceData("今は未使用" , VOICE_DEFAULT_VOLUME)},
    {VoiceConst.VOICE_HOME     , new VoiceData("今は未使用" , 0.50f)},
    {VoiceConst.VOICE_SLEEP    , new VoiceData("今は未使用" , VOICE_DEFAULT_VOLUME)},
  };

  // 進化のみで使われる猫のIDリスト
  static private int[] evoOnlyCharaIDList = new []
  {
    14,  // ハロウィンクロ（進化）
    36,  // モノクロサバラ（進化）
    58,  // 前半期スター久留実（進化）
  };

  // BGMの再生は必ずここを呼ぶこと
  public static void playVolumeBGM(BGMConst id ,bool fade = true)
  {
    // Requesting the track already recorded in bgmID does nothing, so it neither restarts nor
    // changes volume; use updateVolumeBGM for that.
    if(bgmID != id)
    {
      bgmID = id;
      // Saved settings are integer percentages, so 80 gives 0.8, and BGM_HOME then plays at 0.50 ×
      // 0.8 = 0.4.
      float vol = PlayerPrefs.GetInt("bgmVolume", OptionMain.DEFAULT_BGM_VOLUME) / 100f;

      // 再生
      if(fade)
      {
        // FADE_TIME (0.3) is passed for both fade arguments.
        SoundManager.GetInstance().FadePlayBGM("sound/bgm/" + BGMDataTable[id].fileName , FADE_TIME , FADE_TIME, BGMDataTable[id].volume * vol);
      }
      else
      {
        SoundManager.GetInstance().PlayBGM("sound/bgm/" + BGMDataTable[id].fileName , BGMDataTable[id].volume * vol);
      }
    }
  }

  // BGMの音量だけ更新（設定の変更を即時反映させる場合に利用）
  public static void updateVolumeBGM()
  {
    // With no track recorded there is nothing to adjust, and the table lookup would have no key.
    if(bgmID == BGMConst.BGM_NONE) return;
    float vol = PlayerPrefs.GetInt("bgmVolume", OptionMain.DEFAULT_BGM_VOLUME) / 100f;
    SoundManager.GetInstance().SetVolumeBGM(BGMDataTable[bgmID].volume * vol);
  }

  // BGMを停止
  public static void stopBGM()
  {
    bgmID = BGMConst.BGM_NONE;
    SoundManager.GetInstance().StopBGM();
  }

  // BGM再生用メソッド
  public static void updateBGM()
  {
    SoundManager.GetInstance().Update();
  }

  // SE再生
  private const float FADE_TIME = 0.3f;
  /// <summary>
  /// SE calls are not tracked, so every call plays, and the id must be a key of SEDataTable.
  /// </summary>
  public static void playVolumeSE(SEConst id)
  {
    float vol = PlayerPrefs.GetInt("seVolume", OptionMain.DEFAULT_SE_VOLUME) / 100f;
    SoundManager.GetInstance().PlaySE("sound/se/" + SEDataTable[id].fileName , SEDataTable[id].volume * vol);
  }

  // バトル開始までの時間
  public const float BATTLE_START_SE_TIME = 4.8f;





  // ボイス再生
  private const int VOICE_ID_ZERO_NUM = 3;  // IDを数値からテキストの数値に変換
  /// <summary>
  /// Returns the chosen voice number so a caller can tell which home or sleep line was picked.
  /// </summary>
  public static int playVolumeVoice(VoiceConst id, int catCharaID, bool duplicateFlg = false)
  {
    string tempCatCharaID = Util.fillZero(catCharaID, VOICE_ID_ZERO_NUM);
    string voiceIDText = string.Empty;

    int voiceID = 1;
    switch (id)
    {
    case VoiceConst.VOICE_TITLE:
      voiceID = 1;
      voiceIDText = Util.fillZero(voiceID, VOICE_ID_ZERO_NUM);
      break;

    case VoiceConst.VOICE_COMPANY:
      voiceID = 2;
      voiceIDText = Util.fillZero(voiceID, VOICE_ID_ZERO_NUM);
      break;

    case VoiceConst.VOICE_HOME:
      // A uniformly random index from 0 to 7 picks one of these eight line numbers.
      int[] voiceIDHomeList = new int[]{
        34,  // 「基本」
          35,  // 「うん」
          36,  // 「なにしてたのにゃ？」
          37,  // 「ぼーっとしてるにゃ」
          38,  // 「－－おしゃべり 基本２－－」
          39,  // 「呼んだのにゃ？」
          43,  // 「ふむぅ」
          44,  // 「わーい」
      };
      int index = UnityEngine.Random.Range(0, voiceIDHomeList.Length);
      voiceID = voiceIDHomeList[index];
      voiceIDText = Util.fillZero(voiceID, VOICE_ID_ZERO_NUM);
      break;

    case VoiceConst.VOICE_SLEEP:
      // The integer overload of Random.Range excludes its upper bound, so this yields 108 or 109.
      voiceID = UnityEngine.Random.Range(108,110);
      voiceIDText = Util.fillZero(voiceID, VOICE_ID_ZERO_NUM);
      break;

    default:
      voiceID = 1;
      voiceIDText = Util.fillZero(voiceID, VOICE_ID_ZERO_NUM);
      break;
    }

    // The same padded character id names both the folder and the file prefix, followed by the
    // padded voice number.
    string path = tempCatCharaID + "/" + tempCatCharaID + "_" + voiceIDText;

    float vol = PlayerPrefs.GetInt("voiceVolume", OptionMain.DEFAULT_VOICE_VOLUME) / 100f;

    // The base volume comes from VoiceDataTable by voice kind, so id must be a key there, for
    // example 0.50 for VOICE_HOME.
    playVoice(path, catCharaID, VoiceDataTable[id].volume * vol, duplicateFlg);

    return voiceID;
  }

  // キャラIDを指定して鳴らす
  public static void playVoiceByID(int voiceID, int catCharaID, bool duplicateFlg = false)
  {
    string tempCatCharaID = Util.fillZero(catCharaID, VOICE_ID_ZERO_NUM);
    string tempVoiceID = Util.fillZero(voiceID, VOICE_ID_ZERO_NUM);
    string path = tempCatCharaID + "/" + tempCatCharaID + "_" + tempVoiceID;

    float vol = PlayerPrefs.GetInt("voiceVolume", OptionMain.DEFAULT_VOICE_VOLUME) / 100f;

    // Unlike playVolumeVoice, this always uses VOICE_DEFAULT_VOLUME as the base, whichever line is
    // played.
    playVoice(path, catCharaID, VOICE_DEFAULT_VOLUME * vol, duplicateFlg);
  }

  // ボイス再生
  static void playVoice(string path, int catCharaID, float volume, bool duplicateFlg = false)
  {
    int ver = LoadAssetBundle.getVerByCharaID(catCharaID);
    // Offsets the enum by the character's version, so version 1 uses SOUND_CAT_VOICE_SCRIPT itself
    // and version 2 uses the next member.
    LoadAssetBundle.AssetBundleType type = LoadAssetBundle.AssetBundleType.SOUND_CAT_VOICE_SCRIPT + (ver - 1);

    SceneBase.loadAssetbundle.loadAsset(type , path, delegate (UnityEngine.Object obj) 
        {
          // The loaded clip is registered under its path before PlayVoice refers to that path.
          SoundManager.GetInstance().RegisterAssetBundleVoice(path, obj);

          // By default the channel key is the character id, so each character's voices share one
          // channel; with duplicateFlg a random 1–9999 suffix gives a separate key.
          if(!duplicateFlg)
            SoundManager.GetInstance().PlayVoice(catCharaID.ToString(), path, volume);
          else
            SoundManager.GetInstance().PlayVoice(catCharaID.ToString() + UnityEngine.Random.Range(1,10000), path, volume);
        },true);
  }

  // Utageのサウンドを変更し直す
  public static void setUtageVolume()
  {
    // SE
    float seVol = PlayerPrefs.GetInt("seVolume", OptionMain.DEFAULT_SE_VOLUME) / 100f;
    float seUtageVol = SEDataTable[SEConst.SE_BUTTON_LONG].volume * seVol;

    // Voice
    float voiceVol = PlayerPrefs.GetInt("voiceVolume", OptionMain.DEFAULT_VOICE_VOLUME) / 100f;
    float voiceUtageVol = VoiceDataTable[VoiceConst.VOICE_TITLE].volume * voiceVol;
  }

  public static AudioSource getVoiceAudioSource(int catCharaID)
  {
    // Looks up the plain character-id key, so a voice started with duplicateFlg is not found here;
    // returns whatever the manager gives, including null.
    AudioSource audioSource = SoundManager.GetInstance().GetVoiceAudioSource(catCharaID.ToString());

    if (audioSource != null)
    {
      return audioSource;
    }
    else
    {
      return null;
    }
  }

  public static bool isPlayVoice(int catCharaID)
  {
    // Uses the same plain character-id key as getVoiceAudioSource.
    bool ret = SoundManager.GetInstance().IsPlayVoice(catCharaID.ToString());
    Debug.Log("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++isPlay:" + ret);
    return ret;
  }
}
