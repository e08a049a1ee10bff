/*
 * Picks the quiz category once the roulette stops, using the roulette's started and stopped
 * events. While spinning, the trigger remembers the last segment it overlapped. On the first frame
 * after a stop, a raycast down from the pointer reads the segment beneath it, falling back to the
 * remembered one. The chosen category is stored and its icon animated, then a question window
 * opens, or for the wildcard category the category choice window. A start event clears the
 * selection so the next stop chooses again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnionAssets.FLE;



public class CategorySelector : Singleton<CategorySelector> {

	[SerializeField] private Transform pointer;
	[SerializeField] private int wildcardCategory = 6;
	[SerializeField] private List<UICategoryObject> icons;

	private int currentCategory = 6;
	/// <summary>
	/// Fallback category when the raycast finds no segment, kept current by OnTriggerStay2D.
	/// </summary>
	private int tempCategory = 1;
	private bool rouletteStopped = false;
	private bool categorySelected = false;

	public int CurrentCategory
	{
		get { return currentCategory;}
		set { currentCategory = value;}
	}

	#region events forwarding
	public virtual void Awake(){}
	public virtual void OnEnable(){
		Roulette.dispatcher.addEventListener(Roulette.ROULETTE_STOPPED, OnRouletteStopped);
		Roulette.dispatcher.addEventListener(Roulette.ROULETTE_STARTED, OnRouletteStarted);
	}
	public virtual void OnDisable(){
		Roulette.dispatcher.removeEventListener(Roulette.ROULETTE_STOPPED, OnRouletteStopped);
		Roulette.dispatcher.removeEventListener(Roulette.ROULETTE_STARTED, OnRouletteStarted);
	}
	public virtual void OnDestroy(){
		Roulette.dispatcher.removeEventListener(Roulette.ROULETTE_STOPPED, OnRouletteStopped);
		Roulette.dispatcher.removeEventListener(Roulette.ROULETTE_STARTED, OnRouletteStarted);
	}
	#endregion events forwarding

	
	public virtual void OnTriggerEnter2D(Collider2D other)
	{
		RouletePart rp = other.GetComponent<RouletePart>();
		if(rp != null)
		{
			BaseSoundManager.Instance.play(TSoundsIds.ROULETTE_COLLIDES_SEL);
		}
	}
	
	public virtual void Update()
	{
		// categorySelected limits this to one selection per stop; without it startGame would run
		// every frame.
		if(pointer && rouletteStopped && !categorySelected)
		{
			// No layer mask is given, so the first collider hit below the pointer decides the
			// outcome.
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(pointer.position.x, pointer.position.y), -Vector2.up);
			if(hit.collider != null){
				RouletePart rp = hit.collider.GetComponent<RouletePart>();
				if(rp != null){
					startGame(rp.CategoryID);
				}else{
					startGame(tempCategory);
				}
			}else{
				startGame(tempCategory);
			}
		}
	}
	
	public virtual void OnTriggerStay2D(Collider2D other)
	{
		RouletePart rp = other.GetComponent<RouletePart>();
		if(rp != null){
			tempCategory = rp.CategoryID;
		}
	}

	private void startGame(int cat){
		if(GameSettings.Instance.showTestLogs)
			Debug.Log("cat: "+cat);

		currentCategory = cat;
		categorySelected = true;
		
		animateCategorySelectedIcon();
		
		// The wildcard skips the question, raises consecutive successes to the maximum and lets
		// the player choose a category.
		if(currentCategory != wildcardCategory){
			BaseSoundManager.Instance.play(TSoundsIds.CATEGORY_SELECTED);
			QuestionsManager.Instance.chooseAQuestion(currentCategory);
			(UIController.Instance.Manager as TUIManager).openQuestionWin(true);
		}else{
			BaseSoundManager.Instance.play(TSoundsIds.WILDCARD_SELECTED);
			(GameController.Instance.Manager as TGameManager).upToMaxConsecutiveSuccess();
			(UIController.Instance.Manager as TUIManager).openSelectCategoryWin();
		}
	}

	private void animateCategorySelectedIcon(){

		foreach(UICategoryObject ico in icons){
			if(ico.Category == currentCategory){
				Animator anim = ico.GetComponent<Animator>();
				if(anim != null){
					if(GameSettings.Instance.showTestLogs)
						Debug.Log("animating");

					anim.SetTrigger("select");
					StartCoroutine(resetTrigger(anim));				
				}
				// Only the first icon whose category matches is animated.
				break;
			}
		}
	}

	/// <summary>
	/// Clears the trigger after one second so a leftover trigger cannot replay the animation later.
	/// </summary>
	private IEnumerator resetTrigger(Animator anim){
		yield return new WaitForSeconds(1);

		anim.ResetTrigger("select");
	} 


	#region events handling
	public void OnRouletteStopped(CEvent e){
		rouletteStopped = true;
	}
	public void OnRouletteStarted(CEvent e){
		rouletteStopped = false;
		categorySelected = false;
	}
	#endregion events handling




}
