using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoSingleton<AudioManager>
{
    private BGMTrack CurrentTrack = BGMTrack.NONE;
    private int CurrentTrackPart = 0;
    /// <summary>
    /// These values index BGMClips, so its entries must be ordered TITLE, BATTLE, ENDING. NONE (-1)
    /// is never used as an index.
    /// </summary>
    public enum BGMTrack{NONE=-1, TITLE, BATTLE, ENDING};

    [Header("Audio Collections")]
    public List<AudioClipCollection> BGMClips = new List<AudioClipCollection>();
    public List<AudioClipCollection> AudioCollections = new List<AudioClipCollection>();

    [Header("Required Components (Read-Only)")]
    public AudioSource OneShotSource;
    public AudioSource MusicSource;
    public AudioSource AmbienceSource;

    /// <summary>Plays AudioClipd on OneShotSource</summary>
    public void PlayOneShot(AudioClip _clip)
    {
        OneShotSource.PlayOneShot(_clip);
    }

    /// <summary>
    /// A track is a sequence of parts. When a part ends the next one plays, and the last part
    /// loops. With 3 clips, parts 0 and 1 play once and part 2 repeats. Nothing advances while
    /// the old track's clip is still on the source during a change of track.
    /// </summary>
    public void Update()
    {
        if(CurrentTrack == BGMTrack.NONE || MusicSource.clip != BGMClips[(int)CurrentTrack].Clips[CurrentTrackPart]) return;

        int _maxClipIndex = BGMClips[(int)CurrentTrack].Clips.Count - 1;

        if (CurrentTrackPart < _maxClipIndex)
        {
            if(!MusicSource.isPlaying)
            {
                MusicSource.clip = BGMClips[(int)CurrentTrack].Clips[++CurrentTrackPart];
                MusicSource.loop = CurrentTrackPart == _maxClipIndex;

                MusicSource.Play();
            }
        }
    }

    /// <summary>Selects an AudioClip from an identifier before playing it on the OneShotSource</summary>
    public void PlayOneShotFromCollection(string _name)
    {
        // Plays one random clip from every collection with this name, so duplicate names play
        // several clips. An unknown name plays nothing.
        foreach(AudioClipCollection _collection in AudioCollections)
        {
            if(_collection.Name == _name) PlayOneShot(_collection.Clips.GetRandomElement());
            else continue;
        }
    }

    /// <summary>Transitions to another BGM Clip over given transitionTime (in secs)</summary>
    public void TransitionMusicSource(BGMTrack bgmTrack, float _transitionTime)
    {
        // Requesting the current track does nothing, so that track is not restarted.
        if(bgmTrack == CurrentTrack) return;

        float _currentVolume = MusicSource.volume;
        AudioClip _endClip;
        if(bgmTrack == BGMTrack.NONE) { _endClip = null; MusicSource.loop = false; }
        else { _endClip = BGMClips[(int)bgmTrack].Clips[0]; MusicSource.loop = BGMClips[(int)bgmTrack].Clips.Count == 1; }
        CurrentTrackPart = 0;


        // From silence, the new clip starts at volume 0 and fades in. Otherwise the current clip
        // fades out first, then the clip is swapped and faded in, so a change takes twice
        // _transitionTime. The fade-in always ends at volume 1.
        if(CurrentTrack == BGMTrack.NONE)
        {
            CurrentTrack = bgmTrack;
            MusicSource.clip = _endClip;
            MusicSource.volume = 0f;
            MusicSource.Play();

            LeanTween.value(MusicSource.gameObject, 0f, 1f, _transitionTime)
                .setOnUpdate((float _volume) => {MusicSource.volume = _volume;})
                .setEase(LeanTweenType.easeInQuart);
        }
        else
        {
            CurrentTrack = bgmTrack;

            LeanTween.value(MusicSource.gameObject, _currentVolume, 0f, _transitionTime)
                .setOnUpdate((float _volume) => {MusicSource.volume = _volume;})
                .setEase(LeanTweenType.easeOutQuart)
                .setOnComplete(() => {
                    MusicSource.clip = _endClip;
                    MusicSource.Play();

                    LeanTween.value(MusicSource.gameObject, 0f, 1f, _transitionTime)
                        .setOnUpdate((float _volume) => {MusicSource.volume = _volume;})
                        .setEase(LeanTweenType.easeInQuart);
                });
        }
    }
}

// =============
//     DATA
// =============
[System.Serializable]
public class AudioClipCollection
{
    public string Name;
    public List<AudioClip> Clips;
}
