/*
 * Keeps one persistent object whose OnGUI calls every registered delegate, creating that object on
 * first use. AddDelegate enables the component once any delegate exists and RemoveDelegate
 * disables it when none remain, so OnGUI stops running while the list is empty.
 */
using UnityEngine;
/// <summary>
/// On GUI triggers the OnGUI method.
/// </summary>
public class OnGuiTrigger : MonoBehaviour_CustomBase
{
	public delegate void OnGuiMethod();
	
	protected static OnGuiTrigger _instance = null;
	protected event OnGuiTrigger.OnGuiMethod OnGuiEvent;
	
	protected static OnGuiTrigger instance
	{
		get
		{
			// AddComponent runs Awake at once, which assigns _instance before it is returned.
			if(_instance == null)
			{
				GameObject go = new GameObject();
				go.name = "OnGuiTrigger (AutoInstantiated)";
				go.AddComponent<OnGuiTrigger>();
			}
			return _instance;
		}
	}
	
	void Awake()
	{
		if(!_instance)
		{
			_instance = this;
			//dominate the scene it owns
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// Only the extra component is destroyed; its GameObject stays.
			Destroy(this);
			return;
		}
	}
	
	protected void OnGUI()
	{
		if(instance.OnGuiEvent != null)
			instance.OnGuiEvent();
	}
	
	public static void AddDelegate(OnGuiTrigger.OnGuiMethod onGuiMethod)
	{
		instance.OnGuiEvent += onGuiMethod;
		if(instance.OnGuiEvent != null)
			instance.enabled = true;
	}
	
	public static void RemoveDelegate(OnGuiTrigger.OnGuiMethod onGuiMethod)
	{
		instance.OnGuiEvent -= onGuiMethod;
		if(instance.OnGuiEvent == null)
			instance.enabled = false;	
	}
}
