// Stand-in for iTween: MoveTo and RotateTo put the object at the end of the tween at once, rather than over
// "time", then send "onComplete". The stand-in's transforms have local coordinates only.
using System;
using System.Collections;
using UnityEngine;

public static class iTween
{
	public enum EaseType { linear }

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		target.transform.localPosition = End(args);
		Complete(target, args);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		target.transform.localEulerAngles = End(args);
		Complete(target, args);
	}

	private static Vector3 End(Hashtable args)
	{
		return new Vector3((float)args["x"], (float)args["y"], (float)args["z"]);
	}

	private static void Complete(GameObject target, Hashtable args)
	{
		if (args["onComplete"] is string method) ((args["onCompleteTarget"] as GameObject) ?? target).SendMessage(method);
	}
}
