/*
 * Rotates this object about the Y axis: two methods snap it to a fixed facing, and two step the
 * stored angle by 10 degrees.
 */
using UnityEngine;

public class CharacterMove : MonoBehaviour
{
	Vector3 playerEulerAngles = new Vector3 (0f, 0f, 0f);
	Vector3 originalPlayerEulerAngles = new Vector3 (0f, 180f, 0f);
	Vector3 dojoPlayerEulerAngles = new Vector3 (0f, 120f, 0f);

	public void UpdatePositionDojo ()
	{
		this.transform.eulerAngles = playerEulerAngles = dojoPlayerEulerAngles;
	}

	public void UpdatePositionOriginal ()
	{
		this.transform.eulerAngles = playerEulerAngles = originalPlayerEulerAngles;
	}

	/// <summary>
	/// Steps from the cached angle rather than the transform's. The cache starts at 0, so a first
	/// call made before any snap gives 10; after UpdatePositionOriginal it gives 190.
	/// </summary>
	public void UpdatePositionLeft ()
	{
		playerEulerAngles.y += 10f;
		this.transform.eulerAngles = playerEulerAngles;
	}

	public void UpdatePositionRight ()
	{
		playerEulerAngles.y -= 10f;
		this.transform.eulerAngles = playerEulerAngles;
	}
}
