// Stand-in for the MobileBloom image effect (Unity mobile sample assets): only switched on and off
// (enabled); nothing is rendered.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
}
