/*
 * Asks the sound service to play the music its layers now hold: the old music fades out for
 * FadeOutDuration seconds, then the new one fades in for FadeInDuration. It is a class because a
 * refresh may be published as null, which keeps the service's default durations.
 */
using uFrame.Json;
using uFrame.MVVM;

namespace Welravia
{
    public class RefreshMusicCommand : IJSonSerializable
    {
        private float _FadeOutDuration;
        private float _FadeInDuration;

        public RefreshMusicCommand()
        {
        }

        public RefreshMusicCommand(float fadeOutDuration, float fadeInDuration)
        {
            _FadeOutDuration = fadeOutDuration;
            _FadeInDuration = fadeInDuration;
        }

        public float FadeOutDuration { get { return _FadeOutDuration; } set { _FadeOutDuration = value; } }

        public float FadeInDuration { get { return _FadeInDuration; } set { _FadeInDuration = value; } }

        public virtual string Serialize()
        {
            var json = new JSONClass();
            json.Add("FadeOutDuration", new JSONData(FadeOutDuration));
            json.Add("FadeInDuration", new JSONData(FadeInDuration));
            return json.ToString();
        }

        public virtual void Deserialize(string json)
        {
            var node = JSON.Parse(json);
            if (node["FadeOutDuration"] != null) FadeOutDuration = node["FadeOutDuration"].AsFloat;
            if (node["FadeInDuration"] != null) FadeInDuration = node["FadeInDuration"].AsFloat;
        }
    }
}
