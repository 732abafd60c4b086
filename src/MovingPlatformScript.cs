/*
 * Each physics step while Active, it first flips an axis's direction pair when the position has
 * reached that bound. It then builds a direction of ±1 per axis and applies Speed through MoveM.
 * MoveM sets the rigidbody velocity when there is one and otherwise translates the transform. The
 * Moving flag makes the velocity get zeroed only once after Active goes false.
 */
using UnityEngine;

public class MovingPlatformScript : MonoBehaviour {
	//While Active, moves the platform in the directions set, turning back at MinX..MaxX and MinY..MaxY
	
	public bool Active;
	public bool MoveUp;
	public bool MoveDown;
	public bool MoveLeft;
	public bool MoveRight;
	
	public float MinX;
	public float MaxX;
	public float MinY;
	public float MaxY;
	
	public float Speed = 1f;
	
	private bool Moving;
	
	void FixedUpdate () {
		if(!Active){
			if(Moving){
				MoveM(Vector3.zero);
				Moving = false;
			}
			return;
		}
		Moving = true;
		
		Vector3 Pos = transform.position;
		if(MoveRight && Pos.x >= MaxX){MoveRight = false; MoveLeft = true;}
		else if(MoveLeft && Pos.x <= MinX){MoveLeft = false; MoveRight = true;}
		if(MoveUp && Pos.y >= MaxY){MoveUp = false; MoveDown = true;}
		else if(MoveDown && Pos.y <= MinY){MoveDown = false; MoveUp = true;}
		
		Vector3 Direction = Vector3.zero;
		if(MoveRight){Direction.x = 1;}
		// If both flags of one axis are set, the later line wins: left over right, and down over
		// up.
		if(MoveLeft){Direction.x = -1;}
		if(MoveUp){Direction.y = 1;}
		if(MoveDown){Direction.y = -1;}
		MoveM(Direction * Speed);
	}
	
	void OnDisable () {
		MoveM(Vector3.zero);
		Moving = false;
	}
	
	void MoveM (Vector3 Velocity) {
		if(rigidbody != null){
			rigidbody.velocity = Velocity;
		}else if(Velocity != Vector3.zero){
			transform.Translate(Velocity * Time.deltaTime, Space.World);
		}
	}
}
