using UnityEngine;

//TASK CRANE ROPE, DRIVEN BY THE ROPE BAR OF Crane5 OR CraneSingle5

public class RopeController : MonoBehaviour
{
	public Transform Rope;//LENGTH ALONG ITS LOCAL Y SCALE
	public float RopeSpeed = 1;
	public float ItsMinLimit = 0.5f;
	public float ItsMaxLimit = 10;
	
	private float RopeDir;//POSITIVE LENGTHENS, NEGATIVE SHORTENS, 0 STOPS
	
	public virtual void myrope (float Direction)
	{
		RopeDir = Direction;
	}
	
	public virtual void FixedUpdate ()
	{
		if (RopeDir == 0)
		{
			return;
		}
		Vector3 newScale = Rope.localScale;
		newScale.y = Mathf.Clamp(newScale.y + (RopeDir * RopeSpeed * Time.deltaTime), ItsMinLimit, ItsMaxLimit);
		Rope.localScale = newScale;
	}
}
