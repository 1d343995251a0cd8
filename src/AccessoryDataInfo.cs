/*
 * Holds one accessory placement record: character and accessory types, position, rotation and
 * scale vectors, and a location string, all set once by the constructor and read through
 * getter-only properties, so an instance cannot change after construction.
 */
using UnityEngine;

public class AccessoryDataInfo
{
	private CharacterManager.AcccessoryType accType;

	public CharacterManager.AcccessoryType AccType {
		get {
			return accType;
		}
	}

	private CharacterManager.CharacterType charType;

	public CharacterManager.CharacterType CharType {
		get {
			return charType;
		}
	}

	private Vector3 scale;

	public Vector3 Scale {
		get {
			return scale;
		}
	}

	private Vector3 position;

	public Vector3 Position {
		get {
			return position;
		}
	}

	private Vector3 rotation;

	public Vector3 Rotation {
		get {
			return rotation;
		}
	}

	private string location;

	public string Location {
		get {
			return location;
		}
	}

	/// <summary>
	/// Argument order differs from field order: character type comes before accessory type, and
	/// rotation before scale.
	/// </summary>
	public AccessoryDataInfo (CharacterManager.CharacterType _charType, CharacterManager.AcccessoryType _accType, Vector3 _position, Vector3 _rotation, Vector3 _scale, string _location)
	{
		charType = _charType;
		accType = _accType;
		position = _position;
		rotation = _rotation;
		scale = _scale;
		location = _location;
	}
}
