/*
 * Shows a splash picture, then hands over to the first level. After a 1 s wait the picture fades
 * in over 1 s. Three seconds after that fade starts, it fades out. When the fade-out completes,
 * saved progress is loaded, the level scene loads, background music starts and the black
 * background fades away before the start animation.
 */
using UnityEngine;

using System.Collections;

using DG.Tweening;



public class StartMenu : MonoBehaviour {

	Tween tween;

	

	public UISprite background;

	

	public UISprite picture;

	

	float beginWait=1f;

	

	float fadeInGradual=1;

	

	float duration=3f;

	

	float fadeOutBG=1.5f;

	

	void Awake () 

	{

		DontDestroyOnLoad(this.gameObject);

		StartCoroutine(DoPlayFadeIn(0,1,fadeInGradual));

	}

	

	IEnumerator DoPlayFadeIn(float fadeIn,float fadeOut,float time)

	{

		yield return new WaitForSeconds(beginWait);

		tween=DOTween.To(()=> fadeIn,x=>fadeIn=x,1,time).SetEase(Ease.InOutQuad).OnUpdate(()=>{picture.color=new Color(1,1,1,fadeIn);});

		// Tweens do not block the coroutine, so this wait counts from the start of the fade-in and
		// leaves the picture fully shown for 2 s.
		yield return new WaitForSeconds(duration);

		tween=DOTween.To(()=> fadeOut,x=>fadeOut=x,0,time).SetEase(Ease.InOutQuad).OnUpdate(()=>{picture.color=new Color(1,1,1,fadeOut);});

		tween.OnComplete(LoadScene);

		

	}

	

	public void LoadScene()

	{

		GetFile();

		Data.PlayBGMusic=true;

		Global.Inst.LoadLevelScene();

		SoundManager.Inst.startBg=true;

		StartCoroutine(BackGroundFadeOut(1,fadeOutBG));

	}

	IEnumerator BackGroundFadeOut(float start,float time)

		{

			MainUI.Inst.setUp.GetComponent<Collider>().enabled=true;

			tween=DOTween.To(()=> start,x=>start=x,0,time).SetEase(Ease.InOutQuad).OnUpdate(()=>{background.color=new Color(0,0,0,start);});

			yield return new WaitForSeconds(1.2f);

			ConnectCheck.Inst.PlayStartAnim();

			// Scheduled 1.2 s into the coroutine, so the object is destroyed 3.2 s after
			// LoadScene.
			Destroy(this.gameObject,2f);

		}

		

	public void GetFile()

	{

		Data.highLevel=PlayerPrefs.GetInt("higtLevel");

		// GetInt returns 0 for a missing key, so a fresh save starts with level 1 unlocked. A
		// saved current level of 0 or -1 also maps to level 1.
		if(Data.highLevel==0)

		{

			Data.highLevel=1;

		}

		Data.Levelvalue=PlayerPrefs.GetInt("save");

		if(Data.Levelvalue==0||Data.Levelvalue==-1)

		{

			Data.currentID=1;

		}

		else

		{

			Data.currentID=Data.Levelvalue;

		}

	}

	

}
