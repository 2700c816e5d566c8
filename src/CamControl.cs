/*
 * Orbits the camera around the world origin in the XZ plane while always turning it to face
 * center. Holding the left button, when buttonInterface allows it, turns horizontal drag into
 * angular speed and vertical drag into height movement. Both decay each frame. Two curves built in
 * Start slow height movement near the limits and shrink the orbit near the top, and y is clamped
 * to [minHeight, maxHeight].
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class CamControl : MonoBehaviour
{
	public ButtonInterface buttonInterface;

	public Vector3 center;

	public float radius;

	private float angle;

	private float angleSpeed;

	public float maxHeight;

	private AnimationCurve crvHeight;

	public float minHeight;

	private AnimationCurve crvLower;

	private float heightRate;

	private Vector3 posMove;

	private bool disableOtherClicks;

	public CamControl()
	{
		radius = 3f;
		angle = 80f;
		maxHeight = 3f;
		minHeight = 0.5f;
	}

	public virtual void Start()
	{
		// With the defaults 0.5 and 3, heightRate is 1.75. crvHeight stays 1 up to y 1.25 and
		// falls to 0 at 3, while crvLower rises from 0 at 0.5 to 1 at 2.25.
		heightRate = (maxHeight + minHeight) * 0.5f;
		crvHeight = new AnimationCurve(new Keyframe[3]
		{
			new Keyframe(minHeight, 1f),
			new Keyframe(maxHeight - heightRate, 1f),
			new Keyframe(maxHeight, 0f)
		});
		crvLower = new AnimationCurve(new Keyframe[3]
		{
			new Keyframe(minHeight, 0f),
			new Keyframe(minHeight + heightRate, 1f),
			new Keyframe(maxHeight, 1f)
		});
	}

	public virtual void Update()
	{
		float heightFactor = crvHeight.Evaluate(transform.position.y);
		float lowerFactor = crvLower.Evaluate(transform.position.y);
		if (Input.GetMouseButton(0) && buttonInterface.CanIClick())
		{
			disableOtherClicks = true;
			// Dragging down raises the camera, scaled by heightFactor so it slows to zero near
			// maxHeight. Dragging up lowers it, scaled by lowerFactor so it slows near minHeight.
			if (!(Input.GetAxis("Mouse Y") < 0f))
			{
				posMove.y -= Input.GetAxis("Mouse Y") * lowerFactor;
			}
			else
			{
				posMove.y -= Input.GetAxis("Mouse Y") * heightFactor;
			}
			// Abs(Pow(x, 1)) times Sign(x) is just x, so a Mouse X of 0.2 subtracts 10 degrees per
			// second.
			angleSpeed -= Mathf.Abs(Mathf.Pow(Input.GetAxis("Mouse X"), 1f)) * Mathf.Sign(Input.GetAxis("Mouse X")) * 50f;
		}
		if (Input.GetMouseButtonUp(0))
		{
			disableOtherClicks = false;
		}
		angleSpeed = Mathf.Lerp(angleSpeed, 0f, Time.deltaTime * 5f);
		angle += angleSpeed * Time.deltaTime;
		// As heightFactor falls toward 0 near maxHeight, the orbit radius shrinks to half of radius.
		float orbitRadius = Mathf.Lerp(radius * 0.5f, radius, heightFactor);
		Vector2 orbit = default(Vector2);
		orbit.x = Mathf.Cos(angle * Mathf.Deg2Rad) * orbitRadius;
		orbit.y = Mathf.Sin(angle * Mathf.Deg2Rad) * orbitRadius;
		Vector3 position = transform.position;
		position.x = orbit.x;
		position.z = orbit.y;
		transform.position = position;
		posMove = Vector3.Lerp(posMove, Vector3.zero, Time.deltaTime * 5f);
		// Above maxHeight minus heightRate (1.25 by default), upward motion is damped harder as
		// heightFactor nears 0.
		if (posMove.y > 0f && transform.position.y > maxHeight - heightRate)
		{
			posMove.y = Mathf.Lerp(posMove.y, 0f, 1f - heightFactor);
		}
		transform.Translate(posMove * Time.deltaTime, Space.World);
		position = transform.position;
		position.y = Mathf.Clamp(position.y, minHeight, maxHeight);
		transform.position = position;
		transform.LookAt(center);
	}

	/// <summary>
	/// Returns false while a drag is held, so other input can wait until the button is released.
	/// </summary>
	public virtual bool CanIClick()
	{
		return !disableOtherClicks;
	}

	public virtual void Main()
	{
	}
}
