// Stand-in for Photon PUN classic: Photon.MonoBehaviour, PhotonView and its RPCs, PunRPC, PhotonTargets,
// PhotonMessageInfo and PhotonStream. One client owns every view; an RPC to all runs on this client only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute {
}

public enum PhotonTargets {
	All = 0,
	Others = 1
}

public struct PhotonMessageInfo {
	public readonly PhotonView photonView;

	internal PhotonMessageInfo(PhotonView view) {
		photonView = view;
	}
}

public class PhotonStream {
	private readonly List<object> data = new List<object>();
	private int readIndex;

	internal PhotonStream(bool write) {
		isWriting = write;
	}

	public bool isWriting { get; private set; }

	public void SendNext(object obj) {
		data.Add(obj);
	}

	public object ReceiveNext() {
		return data[readIndex++];
	}
}

public class PhotonView : UnityEngine.MonoBehaviour {
	public int viewID;
	public object[] instantiationData;

	/// <summary>The only client in reach owns every view.</summary>
	public bool isMine { get { return true; } }

	/// <summary>
	/// Runs the [PunRPC] method of that name on the scripts of this view's object when this client is among the
	/// targets. As in PUN, each argument's type must fit its parameter (an int does not fit a float); a last
	/// PhotonMessageInfo parameter is supplied.
	/// </summary>
	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		// No other player is ever in reach.
		if (target == PhotonTargets.Others) return;
		if (parameters == null) parameters = new object[0];
		bool named = false;
		bool called = false;
		foreach (UnityEngine.MonoBehaviour script in GetComponents<UnityEngine.MonoBehaviour>()) {
			foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (method.Name != methodName || !Attribute.IsDefined(method, typeof(PunRPC), true)) continue;
				named = true;
				object[] args = Arguments(method.GetParameters(), parameters);
				if (args == null) continue;
				method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
				called = true;
				break;
			}
		}
		if (!called) {
			string types = string.Join(", ", parameters.Select(p => p == null ? "null" : p.GetType().Name));
			Debug.LogError("RPC \"" + methodName + "\" on PhotonView " + viewID + (named
				? ": parameters do not match, no [PunRPC] method of that name takes (" + types + ")"
				: ": method not found, no [PunRPC] method of that name on " + gameObject.name));
		}
	}

	private object[] Arguments(ParameterInfo[] parameters, object[] given) {
		bool withInfo = parameters.Length == given.Length + 1 && parameters[given.Length].ParameterType == typeof(PhotonMessageInfo);
		if (parameters.Length != given.Length && !withInfo) return null;
		for (int i = 0; i < given.Length; i++) {
			Type type = parameters[i].ParameterType;
			if (given[i] == null) continue;
			Type argType = given[i].GetType();
			if (!type.IsAssignableFrom(argType) && !(type.IsEnum && Enum.GetUnderlyingType(type) == argType)) return null;
		}
		if (!withInfo) return given;
		object[] args = new object[parameters.Length];
		Array.Copy(given, args, given.Length);
		args[given.Length] = new PhotonMessageInfo(this);
		return args;
	}
}
