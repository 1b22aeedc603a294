/*
 * Each frame the code checks four things: one touch is down, the puzzle is unfinished, a start
 * block is held, and the pointer has not been released. When all hold, it casts rays from the last
 * block in Data.blockGroup toward the pointer and passes every block hit to ConnectCheck.AddBlock.
 */
using UnityEngine;

 

public class RayCast : MonoBehaviour {

	

	Vector3 mousePos;

	public Camera cam;

	Vector2 dis;

	

	void Update () 

	{

		if(Input.touchCount==1)

		{

			if(!Data.isWin)

			{

				if(StartBlock.isdown)

				{

					if(!ConnectCheck.isMouseUp)

					{

						RayCollider();

					}

				}

			}

		}

	}

	

	public void RayCollider()

	{

		mousePos=cam.ScreenPointToRay(Input.mousePosition).origin;

		// Data.blockGroup must hold at least one block here, because its last entry is read.
		dis=new Vector2(mousePos.x-Data.blockGroup[Data.blockGroup.Count-1].transform.position.x,mousePos.y-Data.blockGroup[Data.blockGroup.Count-1].transform.position.y);

		// The x and y axes are tested separately, and each ray is as long as the pointer's offset
		// on that axis. For example, with the block at (0,0) and the pointer at (1.5,-0.4), the
		// code casts +x for 1.5 and -y for 0.4, so both rays may add a block.
		if(dis.x>0)

		{

			RaycastHit hit;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(1,0),out hit,dis.x))

			{

				ConnectCheck.Inst.AddBlock(hit.collider.transform);

			}

		}

		else

		{

			RaycastHit hit;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(-1,0),out hit,Mathf.Abs(dis.x)))

			{

				ConnectCheck.Inst.AddBlock(hit.collider.transform);

			}

		}

		

		

		if(dis.y>0)

		{

			RaycastHit hit;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(0,1),out hit,dis.y))

			{

				ConnectCheck.Inst.AddBlock(hit.collider.transform);

			}

		}

		else

		{

			RaycastHit hit;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(0,-1),out hit,Mathf.Abs(dis.y)))

			{

				ConnectCheck.Inst.AddBlock(hit.collider.transform);

			}

		}

	}

}
