/*
 * Declares an empty MonoBehaviour that holds no data and defines no behaviour.
 */
using UnityEngine;

public class SpecialEventData : MonoBehaviour {

}
