/*
 * Serializable record of an event system's UID, name, drag and world offsets and world scale.
 */
using UnityEngine;

[System.Serializable]
public class KZ_EventSystemData {
	public int UID;
	public string Name = "New";
	public Vector2 DragOffset = Vector2.zero;
	public Vector2 WorldOffset = Vector2.zero;
	public float WorldScale = 1;
}
