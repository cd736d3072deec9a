// Stand-in for the WelbeVel common library, its more-games screen and its rate-me prompt: the
// screens are ad and store pages, so each only prints that it was shown.
using UnityEngine;

namespace WelbeVel.Common
{
    public class Singleton<T> where T : class, new()
    {
        static T instance;

        public static T Instance { get { return instance ?? (instance = new T()); } }
    }
}

namespace WelbeVel.MoreGames
{
    public class MoreGamesManager
    {
        public void Show() { Debug.Log("More games: the other games are shown"); }
    }
}

namespace WelbeVel.Rateme
{
    public class RatemeHandler
    {
        public static RatemeHandler Instance { get; } = new RatemeHandler();

        public void SecureShowNow() { Debug.Log("Rate me: the rating prompt is shown"); }
    }
}
