/*
 * Base for prop buttons. It holds the stock count, the magic cost and the UI references, reaches
 * game state through Auxfun, and lets subclasses override both usingGameProps forms and Tips.
 * NumChange redraws the background, hides the effect, shows a count and saves through pm.PropSave.
 */
using UnityEngine;

public abstract class props : MonoBehaviour {
	//  数量
	public int num;
	//  消耗
	public int attrition;
	public bool defStage;

	public UILabel numText;
	public UISprite icon;
	public UISprite backGrond;
	public int[,] ladderPrice;
	public string instructions;
	public int id;
	public PropsName propsName;
	public GameObject effect;
	public bool immediately = true;
	

	
	[HideInInspector]
	public GameManager gm
	{
		get{return Auxfun.gm;}
	}
	
	public propsManger pm
	{
		get {
			return Auxfun.pm;
		}
	}

	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// 是否可以使用.
	/// </summary>
	public virtual bool CanUse()
	{
		// Usable with stock, or with a positive cost that pm.magical covers; num 0, attrition 3
		// and magical 2 is refused.
		if(num > 0 || (attrition > 0 && attrition <= pm.magical))
		{
			return true;
		}
		return false;
	}

	/// <param name="arrayRef">Array reference.</param>
	public virtual bool usingGameProps(int[] arrayRef)
	{
		return false;
	}

	public virtual bool usingGameProps()
	{
		return true;
	}

	/// <summary>
	/// 道具使用提示.
	/// </summary>
	public virtual void Tips()
	{

	}

	//  数量改变
	public void NumChange(){
		if(backGrond != null){
			// Since && binds before ||, this repeats CanUse's test.
			if(num > 0 || attrition > 0 && attrition <= pm.magical)
			{
				backGrond.spriteName = "daoju_01";
			}
			else
			{
				backGrond.spriteName = "daoju_00";
			}
		}
		if(effect != null)
		{
			effect.SetActive(false);
		}
		if(numText != null){
			// Props without a cost show their own count, while costed props show the shared
			// magical pool.
			if(attrition < 1){
				numText.text = num.ToString();
			}else{
				numText.text = pm.magical.ToString();
			}
		}
		pm.PropSave();
	}
}
