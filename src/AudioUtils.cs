/*
 * Plays audio clips through AudioSource components, gated by two static switches that any caller
 * can flip at runtime. Sound effects go either to a given source or to the source on the object
 * tagged "Sound". Background music goes to the object tagged "Music", and that music can also be
 * stopped. Each play call replaces the source's current clip and restarts playback.
 */
using UnityEngine;

/// <summary>
/// Audio脚本
/// 播放背景音乐
/// 播放音频片段
/// </summary>
public static class AudioUtils {

    /// <summary>
    /// Checked only when music starts, so turning it off leaves already playing music running until
    /// stopBackGroundMusic is called.
    /// </summary>
    public static bool isBackGroundMusic = true;//是否播放背景音乐
    /// <summary>
    /// Gates both PlayAudio and playSoundEffect.
    /// </summary>
    public static bool isSoundEffect = true;//是否播放音效

    /// <summary>
    /// 播放指定的音频片段
    /// </summary>
    /// <param name="clip"></param>
    public static  void PlayAudio(this AudioSource audioSource,AudioClip clip)
    {
        if (!isSoundEffect)
            return;
        if (audioSource != null)
        {
            audioSource.clip = clip;
            audioSource.Play();
        }
    }

    

    /// <summary>
    /// 播放指定的效果音--语音（攻击音，死亡音）
    /// </summary>
    /// <param name="clip"></param>
    public static  void playSoundEffect(AudioClip clip)
    {
        if (!isSoundEffect)
            return;
        // The tagged object is looked up on every call; if none exists, the effect is skipped
        // without error.
        GameObject go = GameObject.FindGameObjectWithTag("Sound");
        if (go != null)
        {
            AudioSource source = go.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>
    /// 播放背景音乐
    /// </summary>
    /// <param name="clip"></param>
    public static  void playBackGroundMusic(AudioClip clip)
    {
        if (!isBackGroundMusic)
            return;
        GameObject go = GameObject.FindGameObjectWithTag("Music");
        if (go != null)
        {
            AudioSource source = go.GetComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>
    /// 停止背景音乐
    /// </summary>
    public static void stopBackGroundMusic()
    {
        // Not gated by isBackGroundMusic, so music can always be stopped.
        GameObject go = GameObject.FindGameObjectWithTag("Music");
        if (go != null)
        {
            AudioSource source = go.GetComponent<AudioSource>();
            source.Stop();
        }
    }
}
