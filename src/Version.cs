/*
 * Adds no behaviour, since its Start method is empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class Version : MonoBehaviour {
	void Start () {
	}
}
