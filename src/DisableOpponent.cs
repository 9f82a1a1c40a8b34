/*
 * Empty component, listed under Networking in the Add Component menu.
 */
using UnityEngine;

[AddComponentMenu("Networking/DisableOpponent.cs")]
public class DisableOpponent : MonoBehaviour 
{

}
