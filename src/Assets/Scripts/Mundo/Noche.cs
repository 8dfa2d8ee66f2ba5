/*
 * Dims the object named Light to lightMin, and a coroutine restores lightMax after m_segundos.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Noche : MonoBehaviour {
	private Light m_Luz;
	public float lightMin = 0.3f;
	public float lightMax = 2.2f;
	public float m_segundos = 3.0f;

	// Use this for initialization
	void Start () {
		m_Luz = GameObject.Find ("Light").light;
		m_Luz.intensity = lightMax;
	}
	
	/// <summary>
	/// Overlapping calls each start their own coroutine, so the first to finish restores full
	/// light.
	/// </summary>
	public void startNoche () {
	    m_Luz.intensity = lightMin;
		StartCoroutine (endNoche ());
	}

	IEnumerator endNoche(){
		yield return new WaitForSeconds (m_segundos);
		m_Luz.intensity = lightMax;
	}
}
