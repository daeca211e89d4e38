// Stand-in for Unity's audio: named clips and sources that know whether they play. No sound is made.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public string name;
        public float length = 1;
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        [System.NonSerialized] bool playing;
        [System.NonSerialized] float startedAt;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.realtimeSinceStartup - startedAt < clip.length); }
        }

        public void Play() { playing = true; startedAt = Time.realtimeSinceStartup; }
        public void Stop() { playing = false; }
        public void Pause() { playing = false; }
    }
}
