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

		var ray1=cam.ScreenPointToRay(Input.mousePosition);

		mousePos=ray1.origin;

		dis=new Vector2(mousePos.x-Data.blockGroup[Data.blockGroup.Count-1].transform.position.x,mousePos.y-Data.blockGroup[Data.blockGroup.Count-1].transform.position.y);

		if(dis.x>0)

		{

			RaycastHit hit1;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(1,0),out hit1,dis.x))

			{

				Transform tran=hit1.collider.transform;

				ConnectCheck.Inst.AddBlock(tran);

			}

		}

		else

		{

			RaycastHit hit2;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(-1,0),out hit2,Mathf.Abs(dis.x)))

			{

				Transform tran=hit2.collider.transform;

				ConnectCheck.Inst.AddBlock(tran);

			}

		}

		

		

		if(dis.y>0)

		{

			RaycastHit hit3;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(0,1),out hit3,dis.y))

			{

				Transform tran=hit3.collider.transform;

				ConnectCheck.Inst.AddBlock(tran);

			}

		}

		else

		{

			RaycastHit hit4;

			if(Physics.Raycast(Data.blockGroup[Data.blockGroup.Count-1].transform.position,new Vector2(0,-1),out hit4,Mathf.Abs(dis.y)))

			{

				Transform tran=hit4.collider.transform;

				ConnectCheck.Inst.AddBlock(tran);

			}

		}

	}

}
