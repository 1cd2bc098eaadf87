/*
 * Scrolls the track textures in step with the vehicle's forward speed, and while steering it
 * advances only one side's pair of inner and outer materials.
 */
using UnityEngine;

public class ExcavatorChain5 : MonoBehaviour 
{
	public Renderer[] BothInnerTextures;
	public Renderer[] BothOuterTextures;
	Material[] BothInnerTexturesMat;
	Material[] BothOuterTexturesMat;

	Vector2 ChainSpeed;

	public Rigidbody CarRigidBody;
	public Transform CarTransform;
	
	public WheelCollider AnyWheel;
	
	void Start()
	{
		// Takes per-renderer material instances so offsets change only these tracks; each array
		// needs at least two renderers.
		BothInnerTexturesMat = new Material[]{BothInnerTextures[0].material,BothInnerTextures[1].material};
		BothOuterTexturesMat = new Material[]{BothOuterTextures[0].material,BothOuterTextures[1].material};
	}
	
	void FixedUpdate () 
	{
		int i = 0;
		int j = 0;
		
		Vector3 localVelocity = CarTransform.InverseTransformDirection(Vector3.Normalize(CarRigidBody.velocity));
		// ChainSpeed.y accumulates distance along local forward: 4 m/s straight ahead for 0.02 s
		// adds 0.08, and reversing subtracts.
		ChainSpeed.y = ChainSpeed.y + CarRigidBody.velocity.magnitude * localVelocity.z * Time.deltaTime;
		
		// Positive steer updates only index 0 and negative steer only index 1, so the other side
		// keeps its last offset.
		if(AnyWheel.steerAngle > 0)
		{
			BothInnerTexturesMat[0].SetTextureOffset ("_MainTex", ChainSpeed);
			// Outer textures scroll the opposite way to inner ones.
			BothOuterTexturesMat[0].SetTextureOffset ("_MainTex", -ChainSpeed);
		}else if(AnyWheel.steerAngle < 0)
		{
			BothInnerTexturesMat[1].SetTextureOffset ("_MainTex", ChainSpeed);
			BothOuterTexturesMat[1].SetTextureOffset ("_MainTex", -ChainSpeed);
		}else if(AnyWheel.steerAngle == 0)
		{
			for(i = 0; i < BothInnerTexturesMat.Length; i++)
				BothInnerTexturesMat[i].SetTextureOffset ("_MainTex", ChainSpeed);
			
			for(j = 0; j < BothOuterTexturesMat.Length; j++)
				BothOuterTexturesMat[j].SetTextureOffset ("_MainTex", -ChainSpeed);
		}
	}
}
