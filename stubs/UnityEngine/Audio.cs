// Stand-in for Unity's AudioSource and AudioListener: no sound; a source remembers its clip and whether it plays.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
