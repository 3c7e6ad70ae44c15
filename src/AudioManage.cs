/*
 * Singleton that plays looping background music and one-shot sound effects. It resolves IDs
 * through DataCenter's music table and loads the clips from Resources. The music and sound on/off
 * flags are saved with SaveGameFree under "music_play" and "sound_status", and both default to
 * true when nothing is saved. playBgMusic remembers the last ID, so play() and setPlayStatus(true)
 * can restart that track, while setPlayStatus(false) stops it.
 */
using UnityEngine;
/// <summary>  
/// 声音播放类
/// </summary>  
public class AudioManage : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Awake; it is null before that.
    /// </summary>
    private static AudioManage _instance;
    public static AudioManage Instance {
        get {
            return _instance;
        }
    }
    private bool playStatus;
    //音效开关是否打开
    private bool soundStatus;
    //播放器
    public AudioSource audiosource;
    private string bgMusicId;

    void Awake() {
        // A later copy destroys itself and returns before touching saved state, so the first
        // instance stays in place.
        if (_instance != null) {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        initPlayStatus();//初始化音乐播放状态
    }

    /// <summary>  
    /// 初始化音乐播放状态
    /// </summary>  
    public void initPlayStatus() {
        //如果存储有音乐状态的数据 则取出来
        if (BayatGames.SaveGameFree.SaveGame.Exists("music_play")) {
            playStatus = BayatGames.SaveGameFree.SaveGame.Load<bool>("music_play");
        } else {//如果没有存储过 则默认开启
            playStatus = true;
            // bgMusicId is still null here, so this only saves the value.
            setPlayStatus(playStatus);
        }
    }

    /// <summary>  
    /// 播放背景音乐
    /// </summary>  
    /// <param name="_mid">音乐ID</param>  
    public void playBgMusic(string _mid) {
        // The ID is kept even when music is off, so switching music on later starts this track.
        if(bgMusicId != _mid) {
            bgMusicId = _mid;
        }
        //检测音乐播放开关是否是打开的
        if (getPlayStatus()) {
            // Url is "music/" plus the row's res, a Resources path, and the clip is loaded again
            // on every call.
            AudioClip mclip = Resources.Load<AudioClip>(DataCenter.dataCenter.getMusicObj()[bgMusicId].Url);
            if (audiosource.isPlaying) {
                audiosource.Stop();
            }

            audiosource.clip = mclip;
            audiosource.loop = true;
            audiosource.Play();
        }

    }
    /// <summary>  
    /// 停止背景音乐
    /// </summary>  
    public void stopBgMusic() {

        if (audiosource) {
            audiosource.Stop();
        }

    }
    //继续播放
    public void play() {
        playBgMusic(bgMusicId);
    }
    //停止播放
    public void stopSound() {

    }

    /// <summary>  
    /// 播放点击音效
    /// </summary>  
    public void playSound(string _playID) {

        if (getSoundStatus()) {
            // PlayClipAtPoint uses its own temporary source at the main camera, so effects play
            // regardless of audiosource and the music flag.
            AudioSource.PlayClipAtPoint(Resources.Load<AudioClip>(DataCenter.dataCenter.getMusicObj()[_playID].Url), Camera.main.transform.position);
        }
    }

    /// <summary>  
    /// 设置音乐播放状态
    /// </summary>  
    public void setPlayStatus(bool _play) {
        playStatus = _play;
        BayatGames.SaveGameFree.SaveGame.Save<bool>("music_play", playStatus);

        if (playStatus) {
            if (bgMusicId != null) {
                playBgMusic(bgMusicId);
            }
        } else {
            stopBgMusic();
        }
    }
    /// <summary>  
    /// /设置音效播放状态
    /// </summary>  
    public void setSoundStatus(bool _play) {
        soundStatus = _play;
        BayatGames.SaveGameFree.SaveGame.Save<bool>("sound_status", soundStatus);
    }
    /// <summary>  
    /// 检测音乐播放状态
    /// </summary>  
    public bool getPlayStatus() {
        return playStatus;
    }
    /// <summary>  
    /// 检测音效播放状态
    /// </summary>  
    public bool getSoundStatus() {
        // Storage is read on every call; when nothing is saved, true is stored, so the default is
        // written only once.
        if (BayatGames.SaveGameFree.SaveGame.Exists("sound_status")) {
            soundStatus = BayatGames.SaveGameFree.SaveGame.Load<bool>("sound_status");
        } else {
            soundStatus = true;
            setSoundStatus(soundStatus);
        }

        return soundStatus;
    }


}
