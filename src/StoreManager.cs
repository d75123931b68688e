/*
 * MonoBehaviour whose constructor, Start and Update all have empty bodies.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour
{
	public StoreManager()
	{
	}

	void Start()
	{
	}

	void Update()
	{
	}
}
