/*
 * An empty MonoBehaviour with no fields and no methods.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIPlacement : MonoBehaviour {
}
