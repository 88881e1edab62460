/*
 * Lazily creates one persistent GameObject carrying this component and keeps a string-keyed object
 * store on it. RemoveInstance destroys that object and clears the static reference, so the next
 * Instance access builds a fresh, empty store.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using UnityEngine;
#endregion

#region User Defined Types
public class CRegister : MonoBehaviour {
#region Public/protected/private/global Variables/Array
	private static CRegister _Instance = null;
	public static CRegister Instance 
	{	
		get 
		{
			
			if( _Instance == null )
			{
				GameObject tmpObj  = new GameObject();
				tmpObj.name = "CRegister";
				_Instance = tmpObj.AddComponent<CRegister>();
				DontDestroyOnLoad (tmpObj);
			}
			return _Instance;
		}
	}
	
	public Dictionary<string, object> _Dictionary = new Dictionary<string, object>();
	
#endregion
	
#region Static Type Functions
	public void AddToDictionary(string pKeyString, object pValueObject)
	{
		// Add throws if the key is already present, so a second add under the same key fails
		// rather than overwriting.
		_Dictionary.Add(pKeyString, pValueObject);
	}
	
	public object GetFromDictionary(string pKeyString)
	{
		object tResult = null;
		
		// A missing key leaves tResult null, so callers get null instead of an exception.
		_Dictionary.TryGetValue(pKeyString, out tResult);
		
		return tResult;
	}
	
	public void RemoveFromDictionary(string pKeyString)
	{
		_Dictionary.Remove(pKeyString);
	}
	
	public void ClearDictionary()
	{
		_Dictionary.Clear();
	}
	
	public static void RemoveInstance()
	{
		if( _Instance != null )
		{
			Destroy(_Instance.gameObject);
			_Instance = null;
		}
	}
#endregion
}
#endregion
