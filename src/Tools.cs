/*
 * Provides static helpers that place objects under a parent and measure how a chain of blocks
 * turns. The angle and dot helpers compare a step along a Transform list, or from its last entry
 * to a hit block, with a block's right or up axis. Any string other than "right" or "up" yields 0.
 */
using System.Collections.Generic;

using UnityEngine;

 

public class Tools : MonoBehaviour {

	

	public static float GetDis(Transform a,Transform b)

	{

		// The distance uses local positions, so it is in a shared space only when both transforms
		// have the same parent.
		return Vector3.Distance(a.localPosition,b.localPosition);//获取两点距离

	}

	

	public static GameObject AddChild(GameObject go,Transform parent)

	{

		// Returns the same object it was given, after moving it under the new parent and resetting
		// its local position and scale.
		go.transform.parent=parent;

		go.transform.localPosition=Vector3.zero;

		go.transform.localScale=Vector3.one;

		return go;

	}

	public static void ResetPos(GameObject go)

	{

		go.transform.localPosition=Vector3.zero;

		go.transform.localScale=Vector3.one;

	}

	

	//## 角度计算，传入list列表，若count小于2则返回-1，return出来x代表前列表-2的transform构成向量与列表-1的Position构成的向量夹角

	public static float GetAngle(List<Transform> group,string str)

	{

		

		if(group.Count>=2)

		{

			float angle=0;

			switch(str)

			{

				case "right":

					// Unsigned angle from 0 to 180 degrees. For example, if the second-to-last
					// block's right axis is +x and the last block sits directly above it, "right"
					// gives 90.
					angle=Vector3.Angle(group[group.Count-2].right,group[group.Count-1].position-group[group.Count-2].position);

				break;

				case "up":

					angle=Vector3.Angle(group[group.Count-2].up,group[group.Count-1].position-group[group.Count-2].position);

				break;

			}

			return angle;

		}

		else

		{

			return -1;

		}

	}

	

	//## 计算列表-1（队尾）到射线击中块的向量与列表-1的right或up方向的夹角，若count小于1则返回-1

	public static float GetAngleToHit(List<Transform> group,Transform hit,string str)

	{

		if(group.Count>=1)

		{

			float angle=0;

			switch(str)

			{

				case "right":

					// Needs only one entry, because the step runs from the last block to hit.
					angle=Vector3.Angle(group[group.Count-1].right,hit.position-group[group.Count-1].position);

				break;

				case "up":

					angle=Vector3.Angle(group[group.Count-1].up,hit.position-group[group.Count-1].position);

				break;

			}

			return angle;

		}

		else

		{

			return -1;

		}

	}

	

	//## 对位运算，传入list列表，若count小于2则返回0，通过1列表-2与列表-1的position构成向量(思考一下向量概念即可明了向量原理)与列表-2的up做对位运算。总的来说就是看列表-2所构成的方向与移动方向是否成180度。

	public static float GetDot(List<Transform> group,string str)

	{

		if(group.Count>=2)

		{

			float dot=0;

			switch(str)

			{

				case "right":

					// The step vector is not normalized, so the result scales with block spacing.
					// A right axis of (1,0,0) and a step of (-2,0,0) give -2, which marks a
					// reversal.
					dot=Vector3.Dot(group[group.Count-2].right,group[group.Count-1].position-group[group.Count-2].position);

				break;

				case "up":

					dot=Vector3.Dot(group[group.Count-2].up,group[group.Count-1].position-group[group.Count-2].position);

				break;

			}

			return dot;

		}

		else

		{

			return 0;

		}

	}

	

	//## 对位计算列表-1与射线击中块的坐标与总列表-1的up做向位运算,计算列表-1队尾与射线击中块与列表-1(transform,旋转角度)的对位角度

	public static float GetDotToHit(List<Transform> group,Transform hit,string str)

	{

		// Returns 0 unless the list has two entries, even though the product uses only the last
		// entry and hit.
		if(group.Count>=2)

		{

			float dot=0;

			switch(str)

			{

				case "right":

					dot=Vector3.Dot(group[group.Count-1].right,hit.position-group[group.Count-1].position);

				break;

				case "up":

					dot=Vector3.Dot(group[group.Count-1].up,hit.position-group[group.Count-1].position);

				break;

			}

			return dot;

		}

		else

		{

			return 0;

		}

	}

}
