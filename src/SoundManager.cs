using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoSingleton<SoundManager>
{
    public AudioSource defaultAudioSource;
    public AudioSource backGroundAudioSource;
    public AudioSource foreGroundAudioSource;
    public AudioSource fxAudioSource;
    public AudioSource tableChatFxAudioSource;
    public AudioSource tableChatRecordAudioSource;
    public AudioSource roleAudioSource;
    public SoundMode soundMode;
    public AudioSource ClickAudioSource { get; set; }

    private void Awake()
    {
        ClickAudioSource = this.gameObject.AddComponent<AudioSource>();
        defaultAudioSource = this.gameObject.AddComponent<AudioSource>();
        backGroundAudioSource = this.gameObject.AddComponent<AudioSource>();
        foreGroundAudioSource = this.gameObject.AddComponent<AudioSource>();
        fxAudioSource = this.gameObject.AddComponent<AudioSource>();
        tableChatFxAudioSource = this.gameObject.AddComponent<AudioSource>();
        tableChatRecordAudioSource = this.gameObject.AddComponent<AudioSource>();
        roleAudioSource = this.gameObject.AddComponent<AudioSource>();
        tableChatFxAudioSource.volume = 0.6f;
        defaultAudioSource.playOnAwake = false;
        backGroundAudioSource.playOnAwake = false;
        foreGroundAudioSource.loop = true;

        if (PlayerPrefs.HasKey("isOpenMusic"))
        {
            string result = PlayerPrefs.GetString("isOpenMusic");
            isOpenMusic = bool.Parse(result);

            if (isOpenMusic)
            {
                UnMuteMusic();
            }
            else
            {
                MuteMusic();
            }
        }

        if (PlayerPrefs.HasKey("isOpenSound"))
        {
            string result = PlayerPrefs.GetString("isOpenSound");
            isOpenSound = bool.Parse(result);

            if (isOpenSound)
            {
                UnMuteSound();
            }
            else
            {
                MuteSound();
            }
        }
    }

    public void StartDownloadSound()
    {

    }

    /// <summary>
    /// 关闭音乐
    /// </summary>
    public void MuteMusic()
    {
        backGroundAudioSource.mute = true;
    }

    /// <summary>
    /// 打开音乐
    /// </summary>
    public void UnMuteMusic()
    {
        if (isOpenMusic)
        {
            backGroundAudioSource.mute = false;
            SetMusicVolume(1f);
        }
    }
    /// <summary>
    /// 关闭音效
    /// </summary>
    public void MuteSound()
    {
        fxAudioSource.mute = true;
        foreGroundAudioSource.mute = true;
        defaultAudioSource.mute = true;
        ClickAudioSource.mute = true;
        tableChatFxAudioSource.mute = true;
        roleAudioSource.mute = true;
    }
    /// <summary>
    /// 打开音效
    /// </summary>
    public void UnMuteSound()
    {
        if (isOpenSound)
        {
            fxAudioSource.mute = false;
            foreGroundAudioSource.mute = false;
            defaultAudioSource.mute = false;
            ClickAudioSource.mute = false;
            tableChatFxAudioSource.mute = false;
            roleAudioSource.mute = false;
            float tempSoundMode = isOpenSound ? 1 : 0;
            SetSoundVolume(tempSoundMode);
        }
    }

    public void PlayRoleSound(string soundName, bool isLoop = false)
    {
        if (!string.IsNullOrEmpty(soundName))
        {
            string tempSoundName = "Role/" + soundName;
            Play(SoundLoadMode.Hall, tempSoundName, SoundType.Role, isLoop);
        }
    }

    public void PlaySound(SoundName soundName, SoundType soundType = SoundType.HumanPai, bool isSex = false, bool isBoy = true, bool isLoop = false)
    {
        if (isSex)
        {
            List<string> list = null;
            Dictionary<int, List<string>> playDic = null;
            if (isBoy)
            {
                if (soundMode == SoundMode.Normal)
                {
                    playDic = SoundNameDic.BoyPaiSoundDic;
                }
                else if (soundMode == SoundMode.SiChuan)
                {
                    playDic = SoundNameDic.SCBoyPaiSoundDic;
                }
                else
                {
                    playDic = SoundNameDic.BoyPaiSoundDic;
                }
            }
            else
            {
                if (soundMode == SoundMode.Normal)
                {
                    playDic = SoundNameDic.GirlPaiSoundDic;
                }
                else if (soundMode == SoundMode.SiChuan)
                {
                    playDic = SoundNameDic.SCGirlPaiSoundDic;
                }
                else
                {
                    playDic = SoundNameDic.GirlPaiSoundDic;
                }
            }
            if (playDic.ContainsKey((int)soundName))
            {
                list = playDic[(int)soundName];
                if (list == null)
                {
                    Debug.LogError("soundName not found:" + soundName.ToString());
                    return;
                }
                int radomNumber = new System.Random().Next(0, list.Count);
                Play(SoundLoadMode.Game, list[radomNumber], soundType);
            }
            else
            {
                Debug.LogErrorFormat("playDic don't ContainsKey : {0}", soundName);
            }
        }
        else
        {
            if (SoundNameDic.CommondSoundDic.ContainsKey((int)soundName))
            {
                Play(SoundLoadMode.Common, SoundNameDic.CommondSoundDic[(int)soundName], soundType, isLoop);
            }
            else if (SoundNameDic.GameSoundDic.ContainsKey((int)soundName))
            {
                Play(SoundLoadMode.Game, SoundNameDic.GameSoundDic[(int)soundName], soundType, isLoop);
            }
        }
    }

    private void Play(SoundLoadMode mode, string musicName, SoundType soundType = SoundType.HumanPai, bool isLoop = false)
    {
        Dictionary<string, AudioClip> audioClipDictionary = null;
        if (mode == SoundLoadMode.Common)
        {
            audioClipDictionary = ComAudioClipDictionary;
        }
        else if (mode == SoundLoadMode.Hall)
        {
            audioClipDictionary = HallAudioClipDictionary;
        }
        else if (mode == SoundLoadMode.Game)
        {
            audioClipDictionary = GameAudioClipDictionary;
        }

        if (audioClipDictionary != null && !audioClipDictionary.ContainsKey(musicName))
        {
            var tempAudioCLip = Resources.Load<AudioClip>("Sound/" + musicName);
            if (tempAudioCLip != null)
            {
                audioClipDictionary.Add(musicName, tempAudioCLip);
            }
        }


        if (audioClipDictionary != null && audioClipDictionary.ContainsKey(musicName))
        {
            PlayClip(audioClipDictionary[musicName], soundType, isLoop);
        }
    }

    public void PlayClip(AudioClip clip, SoundType soundType = SoundType.HumanPai, bool isLoop = false)
    {
        if (soundType == SoundType.Fx)
        {
            if (fxAudioSource.isPlaying)
            {
                fxAudioSource.Stop();
            }
            fxAudioSource.clip = clip;
            fxAudioSource.Play();
            fxAudioSource.loop = isLoop;
        }
        else if (soundType == SoundType.TableChatFx)
        {
            if (tableChatFxAudioSource.isPlaying)
            {
                tableChatFxAudioSource.Stop();
            }
            tableChatFxAudioSource.clip = clip;
            tableChatFxAudioSource.Play();
            tableChatFxAudioSource.loop = isLoop;
        }
        else if (soundType == SoundType.Click)
        {
            if (ClickAudioSource.isPlaying)
            {
                ClickAudioSource.Stop();
            }
            ClickAudioSource.clip = clip;
            ClickAudioSource.Play();
            ClickAudioSource.loop = isLoop;
        }
        else if (soundType == SoundType.HumanPai)
        {
            if (defaultAudioSource.isPlaying)
            {
                defaultAudioSource.Stop();
            }
            defaultAudioSource.clip = clip;
            defaultAudioSource.Play();
            defaultAudioSource.loop = isLoop;
        }
        else if (soundType == SoundType.BackGround)
        {
            if (backGroundAudioSource.isPlaying)
            {
                backGroundAudioSource.Stop();
            }
            backGroundAudioSource.clip = clip;
            backGroundAudioSource.Play();
            backGroundAudioSource.loop = isLoop;
        }
        else if (soundType == SoundType.ForeGround)
        {
            if (foreGroundAudioSource.isPlaying)
            {
                foreGroundAudioSource.Stop();
            }
            foreGroundAudioSource.clip = clip;
            foreGroundAudioSource.Play();
            foreGroundAudioSource.loop = isLoop;
        }
        else if (soundType == SoundType.Role)
        {
            if (roleAudioSource.isPlaying)
            {
                roleAudioSource.Stop();
            }
            roleAudioSource.clip = clip;
            roleAudioSource.Play();
            roleAudioSource.loop = isLoop;
        }
    }

    private void SetMusicVolume(float volume)
    {
        backGroundAudioSource.volume = volume == 1 ? 0.4f : volume;
    }

    private void SetSoundVolume(float volume)
    {
        defaultAudioSource.volume = volume;
        foreGroundAudioSource.volume = volume;
        ClickAudioSource.volume = volume;
        fxAudioSource.volume = volume;
        tableChatFxAudioSource.volume = volume == 1 ? 0.6f : volume;
        roleAudioSource.volume = volume;
    }

    public void ClearAudios(SoundLoadMode mode)
    {
        Dictionary<string, AudioClip> audioClipDictionary = null;
        if (mode == SoundLoadMode.Common)
        {
            audioClipDictionary = ComAudioClipDictionary;
        }
        else if (mode == SoundLoadMode.Hall)
        {
            audioClipDictionary = HallAudioClipDictionary;
        }
        else if (mode == SoundLoadMode.Game)
        {
            audioClipDictionary = GameAudioClipDictionary;
        }
        if (audioClipDictionary != null)
        {
            foreach (var item in audioClipDictionary)
            {
                Resources.UnloadAsset(item.Value);
            }
            audioClipDictionary.Clear();
        }
    }

    public override void Dispose()
    {

    }

    public Dictionary<string, AudioClip> ComAudioClipDictionary = new Dictionary<string, AudioClip>();
    public Dictionary<string, AudioClip> HallAudioClipDictionary = new Dictionary<string, AudioClip>();
    public Dictionary<string, AudioClip> GameAudioClipDictionary = new Dictionary<string, AudioClip>();

    public bool isOpenMusic = true;

    public bool isOpenSound = true;

    public void Load()
    {
        
    }

#if PLATFORM_ANDROID
    public void PlayClickInAndroid()
    {
        byte[] tmpClickBytes = DataUtils.ConvertClipToBytes(Resources.Load<AudioClip>("Sound/Common/Hall/common_clikc_interface"));
        Debug.LogFormat("PlayClickInAndroid data size = {0}", tmpClickBytes.Length);
        ConvertToAndroidMusicCall("common_clikc_interface", tmpClickBytes);
    }
    int common_clikc_musicid;
    private static AndroidJavaClass SDKJc;
    private static AndroidJavaObject SDKJo;

    public void ConvertToAndroidMusicCall(string audionamem, byte[] audiobyte)
    {
        Debug.Log("ConvertToAndroidMusicCall");
        SDKJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        SDKJo = SDKJc.GetStatic<AndroidJavaObject>("currentActivity");

        int entryssize = audiobyte.Length;
        IntPtr dataptr;
        byte[] tmpdata;
        tmpdata = audiobyte;
        Debug.Log("ConvertToAndroidMusicCall1");
        dataptr = AndroidJNI.NewStringUTF(audionamem);
        jvalue arg1;
        arg1.l = dataptr;

        Debug.Log("ConvertToAndroidMusicCall2");
        dataptr = AndroidJNIHelper.ConvertToJNIArray(tmpdata);
        jvalue arg2;
        arg2.l = dataptr;

        Debug.Log("ConvertToAndroidMusicCall3");
        AndroidJNIHelper.GetMethodID(SDKJo.GetRawClass(), "LoadSoundAudio");
        SDKJo.Call("LoadSoundAudio", audionamem, tmpdata);
    }
#endif
}
