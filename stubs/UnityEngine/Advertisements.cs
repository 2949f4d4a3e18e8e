// Stand-in for the Unity engine (UnityEngine.Advertisements): the namespace only, which the match
// file imports; nothing in it is called.
namespace UnityEngine.Advertisements {

    public static class Advertisement {
    }
}
