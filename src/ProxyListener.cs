/*
 * Keeps one persistent component that builds a Proxy from the Key and Host fields in Awake, then
 * forwards method calls and field reads to it.
 */
using UnityEngine;
using ProxyLibrary;

/// <summary>
/// Simple singleton listener which manages ProxyLibrary calls
/// </summary>
public class ProxyListener : MonoBehaviour {
	public static ProxyListener SharedListener;
	public string Key;
	public string Host;
	Proxy _proxy;

	void Awake() {
		// A later instance removes only its own component and creates no proxy.
		if (SharedListener != null) {
			Destroy(this);
			return;
		}
		DontDestroyOnLoad(this);
		SharedListener = this;
		_proxy = new Proxy(Key, Host);
	}

	public object CallMethod(string type, string method, params object[] parameters) {
		return _proxy.CallMethod(type, method, parameters);
	}

	public object GetField(string typeName, string fieldName)
	{
		return _proxy.GetField(typeName, fieldName);
	}
}
