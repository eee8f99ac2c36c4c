// Stand-in for the Camera Filter Pack's two blood filters that the player's camera carries:
// camera effects that are switched on and off (nothing is drawn).
using UnityEngine;

public class CameraFilterPack_Vision_Blood : MonoBehaviour
{
}

public class CameraFilterPack_AAA_Blood : MonoBehaviour
{
}
