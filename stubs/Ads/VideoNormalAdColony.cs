// Stand-in for the video ad service: no video is played, each call only says what would be.
using UnityEngine;

public class VideoNormalAdColony : MonoBehaviour {

    public void Initialize() {
        Debug.Log("[ads] video ad prepared");
    }

    public void LLamarVideoStandard() {
        Debug.Log("[ads] video ad would be played");
    }
}
