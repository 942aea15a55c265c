/*
 * Provides names of emotion animation clips grouped by EmotionKind, through a lazily created
 * singleton. EmotionName builds the lookup table through Init when m_emotionList is empty, then
 * returns one name chosen at random from the requested kind. Pet and Player pass that name to
 * their legacy Animation to play.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitEmotion
{
    private List<string> m_emotionList = new List<string>();

    private Dictionary<EmotionKind, List<string>> m_emotion = new Dictionary<EmotionKind, List<string>>();

#region static
    static UnitEmotion m_uniqueInstance = null;
    private UnitEmotion() { }
    public static UnitEmotion Instance
    {
        get
        {
            if (m_uniqueInstance == null)
            {
                m_uniqueInstance = new UnitEmotion();
            }
            return m_uniqueInstance;
        }
    }

    #endregion

    //感情リストデータを初期化
    private void Init()
    {

        // Cleared first because Dictionary.Add throws if a kind is added a second time.
        m_emotion.Clear();
        
        List<string> pet        = new List<string>();
        List<string> greeting   = new List<string>();
        List<string> prepare    = new List<string>();
        List<string> emotion    = new List<string>();
        List<string> dance      = new List<string>(); 
        List<string> finish     = new List<string>();

    // Pet, Greeting, Prepare and Emotion get four clips each, Dance gets three and Finish gets
    // six.
    pet.Add("don_iupet_bark_001");
    pet.Add("don_iupet_jump_001");
    pet.Add("don_iupet_roundturn_001");
    pet.Add("don_iupet_waterdusting_001");
    m_emotion.Add(EmotionKind.Pet, pet);

    //挨拶リストを作成
    greeting.Add("iu_player_emotion_001");
	greeting.Add("iu_player_emotion_004");
	greeting.Add("iu_player_emotion_011");
    greeting.Add("iu_player_emotion_021");
    m_emotion.Add(EmotionKind.Greeting, greeting);

    //準備リストを作成
    prepare.Add("iu_player_emotion_009");
	prepare.Add("iu_player_emotion_016");
	prepare.Add("iu_player_emotion_018");
    prepare.Add("iu_player_emotion_019");
    m_emotion.Add(EmotionKind.Prepare, prepare);

    //ちゃかしリストを作成
    emotion.Add("iu_player_emotion_005");
    emotion.Add("iu_player_emotion_006");
    emotion.Add("iu_player_emotion_007");
    emotion.Add("iu_player_emotion_008");
    m_emotion.Add(EmotionKind.Emotion, emotion);

    //ダンスリストを作成＞
    dance.Add("iu_player_emotion_010");
    dance.Add("iu_player_emotion_013");
    dance.Add("iu_player_emotion_020");
    m_emotion.Add(EmotionKind.Dance, dance);

    //勝利ポーズリストを作成
    finish.Add("iu_player_emotion_002");
    finish.Add("iu_player_emotion_003");
    finish.Add("iu_player_emotion_012");
    finish.Add("iu_player_emotion_014");
    finish.Add("iu_player_emotion_015");
    finish.Add("iu_player_emotion_017");
    m_emotion.Add(EmotionKind.Finish, finish);

    }

    //任意の感情モーションをランダムで取得する
    public string EmotionName(EmotionKind kind)
    {
        if (m_emotionList.Count == 0)
            Init();

        // Random.Range with integers excludes the upper bound, so the index runs from 0 to Count −
        // 1; for Dance that is 0, 1 or 2. A kind missing from the table throws
        // KeyNotFoundException.
        return m_emotion[kind][Random.Range(0, m_emotion[kind].Count)];
    }
}
