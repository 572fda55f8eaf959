/*
 * UpdateInfo sets up the tile, the static RouletteController.OnUpdateSpeed event sets its speed,
 * and Update moves it each frame and raises the static events. Because these events are static,
 * each subscriber hears every tile, and the left and right edge events pass the tile itself so the
 * listener can tell which one to recycle.
 */
using UnityEngine;

// A roulette tile: shows its prize, moves with the wheel speed and reports reaching an edge or, as winner, the centre.
public class GUIWdRouletteInfo : MonoBehaviour
{
	public delegate void RouletteLimitedReachedCallBack(GUIWdRouletteInfo info);
	public delegate void RouletteCenterPrizeReachedCallBack();

	public static event RouletteLimitedReachedCallBack OnRouletteLimitedReachedLeft;
	public static event RouletteLimitedReachedCallBack OnRouletteLimitedReachedRight;
	public static event RouletteCenterPrizeReachedCallBack OnRouletteCenterPrizeReached;

	public UISprite spIcon;
	public UILabel lbAmount;
	public UIWidget spPieceBorderWin;

	[Header("Margins")]
	public GameObject separationMarginRight;
	public GameObject separationMarginLeft;

	private bool isWinner;
	private UIWidget center;
	private float speed;

	void OnEnable()
	{
		// The subscription is paired with OnDisable, so a disabled tile gets no speed changes. A
		// tile enabled again keeps the last speed it received until a new one arrives.
		RouletteController.OnUpdateSpeed += OnUpdateSpeed;
	}

	void OnDisable()
	{
		RouletteController.OnUpdateSpeed -= OnUpdateSpeed;
	}

	public void UpdateInfo(RoulettePrize prize, bool isWinner, UIWidget center)
	{
		this.isWinner = isWinner;
		this.center = center;
		spIcon.spriteName = prize.sprite;
		// A tickets-refill prize shows the localized label instead of a count; any other prize
		// with amount 5 shows "x5".
		lbAmount.text = prize.prizeType == RoulettePrizeType.TICKETS_REFILL ? Localization.Get("tickets_refill") : "x" + prize.amount;
		NGUITools.SetActive(spPieceBorderWin.gameObject, isWinner);
	}

	void OnUpdateSpeed(float speed, bool forceSpeed)
	{
		this.speed = speed;
	}

	// Speed is in tiles per second, leftwards; a tile past two and a half tiles from the centre is recycled.
	void Update()
	{
		if (speed == 0 || center == null)
			return;
		// The tile width is measured each frame from the tile to its right margin object. It
		// converts tiles per second into world units.
		float width = separationMarginRight.transform.position.x - transform.position.x;
		float x = transform.position.x;
		// For example, speed 2, width 100 and a 0.02 s frame move the tile 4 units left. Unscaled
		// time keeps it moving while Time.timeScale is 0.
		transform.position += Vector3.left * speed * width * Time.unscaledDeltaTime;
		float cx = center.transform.position.x;
		// x is the position before this frame's move, so the check catches the frame in which the
		// winner crosses the centre from right to left.
		if (isWinner && x > cx && transform.position.x <= cx)
		{
			// Clearing the flag makes the centre event fire once per UpdateInfo.
			isWinner = false;
			if (OnRouletteCenterPrizeReached != null)
				OnRouletteCenterPrizeReached();
		}
		else if (speed > 0 && transform.position.x < cx - 2.5f * width)
		{
			// With width 100 the left limit is the centre minus 250 units.
			if (OnRouletteLimitedReachedLeft != null)
				OnRouletteLimitedReachedLeft(this);
		}
		else if (speed < 0 && transform.position.x > cx + 2.5f * width)
		{
			if (OnRouletteLimitedReachedRight != null)
				OnRouletteLimitedReachedRight(this);
		}
	}
}
