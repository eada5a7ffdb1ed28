/*
 * Pans the main camera along x while the pointer is dragged over empty space (no 3D collider under
 * it). Origin holds the pointer's world point at drag start, and each frame the camera x becomes
 * Origin.x minus the pointer's current offset from the camera.
 */
using UnityEngine;

public class CameraSelectMapController : MonoBehaviour
{
	private Vector3 Origin;

	private Vector3 Diference;

	private bool Move;

	public void SetPos(Vector3 posStage)
	{
		base.transform.position = new Vector3(posStage.x, 0f, -10f);
	}

	private void Update()
	{
		RaycastHit raycastHit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Touch counts only in the Moved phase; the mouse counts for as long as the left button is
		// held.
		if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
		{
			if (!Physics.Raycast(ray, out raycastHit))
			{
				this.Diference = (Camera.main.ScreenToWorldPoint(Input.mousePosition) - Camera.main.transform.position) * 1f;
				if (!this.Move)
				{
					this.Move = true;
					this.Origin = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				}
			}
			else
			{
				this.Move = false;
			}
		}
		else
		{
			this.Move = false;
		}
		if (this.Move)
		{
			// Example: Origin.x 10 and Diference.x 2 put the camera at x 8; any result is clamped
			// to -0.2..64.3.
			Camera.main.transform.position = new Vector3(Mathf.Clamp(this.Origin.x - this.Diference.x, -0.2f, 64.3f), 0f, -10f);
		}
	}
}
