/*
 * Empty component that imports the advertisements namespace but defines no behavior.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class showtest : MonoBehaviour
{

}
