// Stand-in for the Unity engine: sound, particles and sprites. A sound prints a line on Play and
// Stop, so a run can be heard; particles and sprites are blank placeholders.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("[sound] " + name + " plays");
        }

        public void Stop()
        {
            isPlaying = false;
            Console.WriteLine("[sound] " + name + " stops");
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
    }
}
