/*
 * Serializable holder for one float array, which starts empty.
 */
using UnityEngine;

[System.Serializable]
public class BufferOfBuffers {
	public float[] Buffer;

	public BufferOfBuffers () {
		Buffer = new float[0];
	}
}
