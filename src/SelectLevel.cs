/*
 * Runs a level change as a black fade. Awake fades the background in. LoadLevel then steps
 * Data.currentID, saves it and reloads the level scene, and a coroutine fades back out and
 * re-enables input. Fades of 0.2 s each plus a 0.1 s pause take about 0.5 s, inside the one-second
 * lifetime.
 */
using UnityEngine;

using System.Collections;

using DG.Tweening;



public class SelectLevel : MonoBehaviour {



	public UISprite background;

	

	/// <summary>
	/// Set by MainUI after Instantiate has already run Awake. It is still in time, because it is
	/// read only when the 0.2 s fade-in completes.
	/// </summary>
	public bool loadDirection;

	

	Tween tween;

	

	float time=0.2f;

	

	void Awake() 

	{

		DontDestroyOnLoad(this.gameObject);

		BlackFadeIn(0,time);

		Destroy(this.gameObject,1);

	}

	

	public void BlackFadeIn(float first,float time)

	{

		MainUI.isOpen=false;

		// The tween drives the local copy of first, which both lambdas capture, and each update
		// writes it into the background's alpha.
		tween=DOTween.To(()=> first,x=>first=x,1,time).SetEase(Ease.InOutQuad).OnUpdate(()=>{background.color=new Color(0,0,0,first);});

		tween.OnComplete(LoadLevel);

	}

	

	public void BlackFadeOut(float first,float time)

	{

		tween=DOTween.To(()=> first,x=>first=x,0,time).SetEase(Ease.InOutQuad).OnUpdate(()=>{background.color=new Color(0,0,0,first);});

		tween.OnComplete(CallBackOpen);

	}

	

	public void CallBackOpen()

	{

		MainUI.isOpen=true;

		ConnectCheck.isMouseUp=false;

		for(int i=0;i<Data.aroundNum.Count;i++)

		{

			// Once the new level is visible, each around block reruns its ray check.
			Data.aroundNum[i].GetComponent<AroundBlock>().AroundRayCast();

		}

	}

	

	public void LoadLevel()

	{

		ConnectCheck.Inst.isReturn=true;

		Global.Inst.ResetLevel();

		if(!loadDirection)

		{

			Data.currentID--;

			// IDs wrap within 1 to 80: going back from 1 gives 80, and going forward from 80 gives
			// 1.
			if(Data.currentID==0)

			{

				Data.currentID=80;

			}

			PlayerPrefs.SetInt("save",Data.currentID);

			PlayerPrefs.Save();

			Global.Inst.LoadLevelScene();

		}

		else if(loadDirection)

		{

			Data.currentID++;

			if(Data.currentID==81)

			{

				Data.currentID=1;

			}

			PlayerPrefs.SetInt("save",Data.currentID);

			PlayerPrefs.Save();

			Global.Inst.LoadLevelScene();

		}

		StartCoroutine(BackGroundFadeOut());

	}

	IEnumerator BackGroundFadeOut()

	{

		yield return new WaitForSeconds(0.1f);

		BlackFadeOut(1,time);

		MainUI.Inst.CurrentLevelBar();

		for(int i=0;i<ConnectCheck.Inst.blocks.Count;i++)

		{

			ConnectCheck.Inst.blocks[i].transform.localScale=Vector3.one;

		}

	}

}
