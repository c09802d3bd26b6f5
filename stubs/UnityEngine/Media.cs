// Stands in for the Unity engine: animator bools, particles and sound, written from what src/ calls.
// Nothing is drawn or heard; each keeps the state that scripts and the host read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }

        /// <summary>
        /// For the host: the names of the bools that are true.
        /// </summary>
        public IEnumerable<string> TrueBools()
        {
            return bools.Where(b => b.Value).Select(b => b.Key);
        }
    }

    /// <summary>
    /// Plays for one second of scaled time.
    /// </summary>
    public class ParticleSystem : Component
    {
        double playedAt = double.NegativeInfinity;

        public bool isPlaying
        {
            get { return Engine.now - playedAt < 1.0; }
        }

        public void Play()
        {
            playedAt = Engine.now;
        }
    }

    /// <summary>
    /// There is no clip: a sound plays for one second of scaled time.
    /// </summary>
    public class AudioSource : Behaviour
    {
        double playedAt = double.NegativeInfinity;

        public float volume = 1f;

        public bool isPlaying
        {
            get { return Engine.now - playedAt < 1.0; }
        }

        public void Play()
        {
            playedAt = Engine.now;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
