// Stand-in for the Facebook SDK (not the real one): prints what would be posted; nothing is sent anywhere.
using System;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
        {
            IsInitialized = true;
            Console.WriteLine("Facebook SDK initialised");
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Console.WriteLine("Facebook app activated");

        public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null)
        {
            Console.WriteLine("Facebook share: title \"" + contentTitle + "\", description \"" + contentDescription + "\", link " + contentURL + ", picture " + photoURL);
        }

        // Host-facing, for tests.
        public static void Reset() => IsInitialized = false;
    }
}
