using Newtonsoft.Json.Linq;

namespace Talrafen.GameState.Chat
{
    /// <summary>
    /// Chat progress of a save. Nothing here changes it, so a restored save writes back what it held.
    /// </summary>
    public static class GameStateChat
    {
        internal class SaveData : GameStateProvider
        {
            internal static JToken _chat;

            public SaveData() : base("Chat") { }

            protected internal override void Save(JObject jObject)
            {
                if (_chat == null)
                {
                    return;
                }
                jObject[Name] = _chat.DeepClone();
            }

            public void Restore(JObject input)
            {
                var token = input[Name];
                _chat = token?.DeepClone();
            }

            protected internal override void Clear()
            {
                _chat = null;
            }
        }
    }
}
