using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Small helpers shared by the scripts: logging, zero padding, control resizing and the back
/// systems' stack pop.
/// </summary>
public static class Utils
{
	/// <summary>
	/// Logs to the console and, when a DebugLogUI is in the scene, to its on-screen log.
	/// </summary>
	public static void DebugLog(string _text)
	{
		Debug.Log(_text);

		if(DebugLogUI.Instance)
		{
			DebugLogUI.Instance.writeLog(_text);
		}
	}

	/// <summary>
	/// The zeros that pad the value to the given number of digits: 42 and 4 give "00". A value
	/// already that long or longer gives an empty string.
	/// </summary>
	public static string fillZerosLabel(int _value, int _digits)
	{
		int _missing = _digits - _value.ToString().Length;

		if(_missing <= 0)
		{
			return string.Empty;
		}

		return new string('0', _missing);
	}

	/// <summary>
	/// Scales the pixel inset of every GUITexture in the group by Screen.height / refHeight, so
	/// controls drawn for the reference height keep their share of the screen. On a 720 screen with
	/// a reference of 480, a 100 px button becomes 150 px.
	/// </summary>
	public static void ResizeGUITexturesInGroup(GameObject _group, float _refHeight)
	{
		float _scale = Screen.height / _refHeight;

		foreach(GUITexture _tex in _group.GetComponentsInChildren<GUITexture>())
		{
			Rect _inset = _tex.pixelInset;
			_tex.pixelInset = new Rect(_inset.x * _scale, _inset.y * _scale,
				_inset.width * _scale, _inset.height * _scale);
		}
	}

	/// <summary>
	/// Removes the last entry of the list and returns it.
	/// </summary>
	public static T PopLast<T>(this List<T> _list)
	{
		int _last = _list.Count - 1;
		T _item = _list[_last];
		_list.RemoveAt(_last);
		return _item;
	}
}
