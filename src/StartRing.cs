/*
 * Over 2 s the widget grows from 57 to 110 pixels while its alpha rises from 0 to 0.6 and falls
 * back. The object destroys itself at 2.5 s.
 */
using UnityEngine;

using DG.Tweening;

 

public class StartRing : MonoBehaviour {

	UIWidget widget;

	

	UISprite sprite;

	

	int size=57;

	

	float alpha;

	

	float scaleTime=2;

	

	float lifeTime=2.5f;

	

	void Awake()

	{

		widget=this.GetComponent<UIWidget>();

		sprite=this.GetComponent<UISprite>();

		DoPlayScale();

		Destroy(this.gameObject,lifeTime);

	}

	

	public void DoPlayScale()

	{

		DOTween.To(()=> size,x=>size=x,110,scaleTime).SetEase(Ease.OutQuad).OnUpdate(()=>{widget.width=size;widget.height=size;});

		DOTween.To(()=> alpha,x=>alpha=x,0.6f,1).SetLoops(2,LoopType.Yoyo).OnUpdate(()=>{sprite.color=new Color(1,1,1,alpha);});

	}

}
