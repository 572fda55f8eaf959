/*
 * A single gacha card. UpdateInfo binds a prize to the labels and icon, Open plays the flip tween
 * once, and OpenAfterRotate awards the prize when the card is the reward. Three static events are
 * shared by all cards. OnGachaOpen fires when a reward card opens. The left and right limit events
 * fire when the card's trigger touches colliders named LimitLeft or LimitRight, and they pass the
 * card itself.
 */
using UnityEngine;

public class GUIWdGachaItem : MonoBehaviour
{
	//-------------------------------------------------------------------------------------------
	public BoxCollider2D boxCollider;
	//-------------------------------------------------------------------------------------------
	public TweenRotation tweenRotationDown;
	//-------------------------------------------------------------------------------------------
	public TweenScale tweenScale;
	//-------------------------------------------------------------------------------------------
	[Header("Widgets")]
	//-------------------------------------------------------------------------------------------
	public UIWidget wdCardFaceUp;
	public UIWidget wdCardFaceDown;
	public TweenPosition tweenPosition;
	//-------------------------------------------------------------------------------------------
	[Header("Image")]
	//-------------------------------------------------------------------------------------------
	public UISprite spIcon;
	//-------------------------------------------------------------------------------------------
	[Header("Labels - Pueden ser null")]
	//-------------------------------------------------------------------------------------------
	public UILabel lbName;
	public UILabel lblAmount;
	//-------------------------------------------------------------------------------------------
	[Header("Elementos auxiliares")]
	//-------------------------------------------------------------------------------------------
	public UISprite spShadowFaceUp;
	public UISprite spShadowFaceDown;
	public UISprite spFade;
	//-------------------------------------------------------------------------------------------
	[Header("Margins")]
	//-------------------------------------------------------------------------------------------
	public GameObject separationMarginRight;
	public GameObject separationMarginLeft;
	//-------------------------------------------------------------------------------------------
	public UIDragScrollView dragScrollView;
	//-------------------------------------------------------------------------------------------
	private RoulettePrize prize;
	//-------------------------------------------------------------------------------------------

	private bool open;

	/// <summary>
	/// Only a card with this set plays the pick sound, raises OnGachaOpen, gets centered and gives
	/// its prize in OpenAfterRotate.
	/// </summary>
	public bool isReward;

	//-------------------------------------------------------------------------------------------
	private static GachaLimitedReachedCallBack _OnGachaLimitedReachedLeft;

	/// <summary>
	/// The add and remove accessors wrap a private static delegate, so outside code can only
	/// subscribe and unsubscribe while this class alone raises it. Because it is static, handlers
	/// stay attached across all card instances until they are removed.
	/// </summary>
	public static event GachaLimitedReachedCallBack OnGachaLimitedReachedLeft
	{
		add {
			_OnGachaLimitedReachedLeft += value;
		}
		remove {
			_OnGachaLimitedReachedLeft -= value;
		}
	}

	//-------------------------------------------------------------------------------------------
	private static GachaLimitedReachedCallBack _OnGachaLimitedReachedRight;
	
	public static event GachaLimitedReachedCallBack OnGachaLimitedReachedRight
	{
		add {
			_OnGachaLimitedReachedRight += value;
		}
		remove {
			_OnGachaLimitedReachedRight -= value;
		}
	}
	//-------------------------------------------------------------------------------------------
	private static GachaOpenCallBack _OnGachaOpen;
		
	public static event GachaOpenCallBack OnGachaOpen
	{
		add {
			_OnGachaOpen += value;
		}
		remove {
			_OnGachaOpen -= value;
		}
	}
	//-------------------------------------------------------------------------------------------
	public void UpdateInfo(RoulettePrize prize, bool open = false)
	{
		// Passing open as true marks the card as already face up, so a later Open won't play the
		// rotation.
		this.prize = prize;
		this.open = open;
		
		if(lbName)
		{
			lbName.text = prize.name;
		}
		
		if(lblAmount)
		{
			// Concatenating with string.Empty turns the amount into text, so 250 becomes 250.
			lblAmount.text = prize.amount + string.Empty;
		}
		
		spIcon.spriteName = prize.sprite;
	}
	//-------------------------------------------------------------------------------------------
	public void Open()
	{
		// Repeated calls do nothing: the rotation tween plays forward only the first time.
		if(!open)
		{
			tweenRotationDown.PlayForward();

			open = true;
		}
	}
	//-------------------------------------------------------------------------------------------
	public void OpenAfterRotate()
	{
		if (isReward)
		{
			GUIAudioController.instance.PlayAudioClip(GUIAudioClip.cardPick);

			// Raised only when something has subscribed, since invoking a null delegate would
			// throw.
			if (_OnGachaOpen != null)
				_OnGachaOpen();

			GachaController.instance.CenterCard(this);
	
			prize.Give(); 

			// Disabling the collider stops further trigger contacts for a card whose prize was
			// already given.
			GetComponent<BoxCollider2D>().enabled = false;
		}	
	}
	//-------------------------------------------------------------------------------------------
	void OnTriggerEnter2D(Collider2D other)
	{
		// Matching uses the other collider's GameObject name; any other name is ignored.
		if(other.name == "LimitLeft")
		{
			if(_OnGachaLimitedReachedLeft != null)
			{
				_OnGachaLimitedReachedLeft(this);
			}
		}
		else if(other.name == "LimitRight" )
		{
			if(_OnGachaLimitedReachedRight != null)
			{
				_OnGachaLimitedReachedRight(this);
			}
		}
	}
}
