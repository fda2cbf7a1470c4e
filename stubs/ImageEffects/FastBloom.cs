// A plain stand-in for the engine's FastBloom image effect, written for this project: renderer code
// that can't run here, so it is only a behaviour that can be on or off.
using UnityEngine;

public class FastBloom : MonoBehaviour
{
}
