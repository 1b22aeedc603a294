/*
 * Plays sounds through the static Inst. Block-connection sounds vary pitch and volume with the
 * length of Data.blockGroup, and flop sounds are delayed by an order value. Separate sources carry
 * background music, the start tip and button clicks, so MainUI can mute them one by one.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;

 

public class SoundManager : MonoBehaviour {

	public static SoundManager Inst;

	public AudioSource sound;

	public AudioSource backGround;

	public AudioSource startSound;

	public AudioSource button;

	public AudioClip bgClip;

	public List<AudioClip> flop;

	public List<AudioClip> add;

	public List<AudioClip> win;

	public AudioClip btnClip;

	public AudioClip start;

	public AudioClip remove;

	public AudioClip tip;

	public AnimationCurve ac;

	public static float volume=1.0f;

	public static float pitch=1.0f;

	

	private int count;

	

	private int index;

	

	public List<float> orders=new List<float>();

	public bool startBg;

	

	public bool first;

	

	public bool switchSound;

	

	/// <summary>
	/// Starts at 1, so PutUp sounds on its 2nd, 4th and later even calls.
	/// </summary>
	int putUpCount=1;

	

	void Awake () 

	{

		Inst=this;

		count=Random.Range(0,2);

	}

	

	void Update()

	{

		if(startBg)

		{

			// Loops the background music by replaying the clip whenever the source falls silent.
			if(!backGround.isPlaying)

			{

				backGround.PlayOneShot(bgClip);

			}

		}

	}

	

	public IEnumerator DoPlayFlop(float order)

	{

		// The flop clip is picked once and reused until first is cleared.
		if(!first)

		{

			index=Random.Range(0,flop.Count);

			first=true;

		}

		// Each order value plays once while it stays in orders. For example, order 5 waits 0.5 s,
		// then plays at pitch 1.5 with volume ac(0.875).
		if(!orders.Contains(order))

		{

			orders.Add(order);

			float time= order/10;

			yield return new WaitForSeconds(time);

			sound.pitch=1+order/10;

			sound.volume=ac.Evaluate(1-order/40);

			sound.PlayOneShot(flop[index]);						

		}

	}

	

	public void AddBlock()

	{

		sound.pitch=1.0f;

		sound.volume=1;

		// Below 30 blocks, the clip index is Count/3, so 29 blocks need add[9]. Pitch cycles
		// through 1.05, 1.1 and 1.15 by Count%3; 4 blocks give add[1] at 1.05.
		int num=Data.blockGroup.Count/3;

		if(Data.blockGroup.Count<30)

		{

			pitch=Data.blockGroup.Count%3;

			if(pitch==1)

			{

				pitch=1.05f;

			}

			else if(pitch==2)

			{

				pitch=1.1f;

			}

			else if(pitch==0)

			{

				pitch=1.15f;

			}

		}

		

		if(Data.blockGroup.Count>=30)

		{

			num=add.Count-1;

			// The static pitch persists between calls, so from 30 blocks on it rises by 0.05 on
			// every call.
			pitch+=0.05f;

		}

		if(Data.blockGroup.Count==1)

		{

			sound.PlayOneShot(start);

		}

		else

		{

			sound.PlayOneShot(add[num]);

		}

		

		sound.pitch=pitch;

		// Pitch and volume are set after the clip starts. Volume drops 0.01 per block before the
		// curve is applied, so 20 blocks evaluate ac at 0.8.
		volume=1-Data.blockGroup.Count*0.01f;

		sound.volume=ac.Evaluate(volume);

	}

	

	public void RemoveBlock()

	{

		sound.pitch=1.0f;

		sound.volume=1;

		sound.PlayOneShot(remove);

	}

	

	public void PlayWin()

	{

		sound.pitch=1.0f;

		sound.volume=1;

		int num=Random.Range(0,win.Count);

		sound.PlayOneShot(win[num]);

	}

	

	public void PutUp()

	{

		if(putUpCount%2==0||Data.blockGroup.Count==1)

		{

			sound.volume=1;

			sound.pitch=1;

			sound.PlayOneShot(remove);

		}

		putUpCount++;

	}

	

	public void StartBlockTip()

	{

		sound.volume=1;

		sound.pitch=1;

		startSound.PlayOneShot(tip);

	}

	

	public void PlayButton()

	{

		button.PlayOneShot(btnClip);

	}

}
