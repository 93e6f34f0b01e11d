/*
 * Keeps an inspector-filled list of enemy entries, each pairing a name and type with a prefab. It
 * sets itself as the static Instance and survives scene loads.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TheEvilConfigManager : MonoBehaviour {

	public static TheEvilConfigManager Instance;

	[Serializable]
	public struct EVIL_INFOR
	{
		public string _Name;
		public EVIL_TYPE eEvilType;
		public GameObject ePrefab;
		
	}

	
	public List<EVIL_INFOR> LIST_EVIL_IN_GAME;


	
	public enum EVIL_TYPE
	{
		Evil_1,
		Evil_2,
		Evil_3,
		Evil_4,	
		
		Evil_5,
		Evil_6,
		Evil_7,
		Evil_8,
		
		Evil_9,
		Evil_10,
		Evil_11,
		Evil_12,
		
		Evil_13,
		Evil_14,
		Evil_15,
		Evil_16,
		
		Evil_17,
		Evil_18,
		


	}




	void Awake()
	{
		Instance = this;

		// Keeps this object alive across scene loads, so the same list stays reachable through
		// Instance.
		DontDestroyOnLoad (gameObject);
	}





}
