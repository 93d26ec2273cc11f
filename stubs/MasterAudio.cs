// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio): sounds are logged, not played; the
// volumes are kept in PlayerPrefs and are null until first set.
namespace DarkTonic.MasterAudio
{
    using UnityEngine;

    public class MasterAudio
    {
        public static void PlaySound(string sType) { Debug.Log("Sound: " + sType); }
    }

    public static class PersistentAudioSettings
    {
        public static float? MixerVolume { get { return Get("MA_mixerVolume"); } set { Set("MA_mixerVolume", value); } }
        public static float? MusicVolume { get { return Get("MA_musicVolume"); } set { Set("MA_musicVolume", value); } }

        static float? Get(string key) { return PlayerPrefs.HasKey(key) ? PlayerPrefs.GetFloat(key) : (float?)null; }

        static void Set(string key, float? value)
        {
            if (value.HasValue) PlayerPrefs.SetFloat(key, value.Value);
        }
    }

    public class AudioEventGroup { }
}
