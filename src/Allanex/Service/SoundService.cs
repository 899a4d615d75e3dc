using System.Collections.Generic;

namespace Allanex.Service
{
    /// <summary>
    /// The game's sounds. Fx plays effects by group and key, and keeps what it played.
    /// </summary>
    public class SoundService
    {
        public class FxPlayer
        {
            public List<string> Played { get; private set; }

            public FxPlayer()
            {
                Played = new List<string>();
            }

            public void Play(eSFXType type, string key)
            {
                Played.Add(key);
            }
        }

        public FxPlayer Fx { get; private set; }

        public SoundService()
        {
            Fx = new FxPlayer();
        }
    }
}
