using UnityEngine;

/// <summary>
/// Takes control of scroll view
/// </summary>
[RequireComponent (typeof (UIScrollView))]
public class AutoScroll : MonoBehaviour 
{
	private UIScrollView mScrollView;
	public float scrollSpeed = 0.5f;

	private Vector3 scrollDirection = Vector3.zero;

	//control if scroll is moved
	private bool mustMove = true;
	public bool mustBalance = true;
	

	/// <summary>
	/// Control each time that AutoScroll is enabled
	/// </summary>
	void OnEnable()
	{
		mustMove = true;
	}

	/// <summary>
	/// Get UIScrollView component
	/// </summary>
	void Start () 
	{
		mScrollView = GetComponent<UIScrollView> ();

		// Default drag effect to momentum only
        if (mScrollView.dragEffect == UIScrollView.DragEffect.MomentumAndSpring)
		{
			mScrollView.dragEffect = UIScrollView.DragEffect.Momentum;
		}
        
        // Select the direction for moving the scroll
		if (mScrollView.movement == UIScrollView.Movement.Horizontal) 
		{
			scrollDirection = Vector3.right;
		}
		else if (mScrollView.movement == UIScrollView.Movement.Custom) 
		{
			// The custom movement is a 2D vector, so only x and y are used.
			scrollDirection = new Vector3 (mScrollView.customMovement.x, mScrollView.customMovement.y, 0);
		}
		else 
		{
			scrollDirection = Vector3.down;
		}
	}

	/// <summary>
	/// Moves the scroll at every frame
	/// </summary>
	void LateUpdate () 
	{	
		if (mustMove) 
		{
			// StopMovement halts the scrolling until the component is re-enabled, because OnEnable
			// sets it moving again.
			AutoScrollPanel();
		}
	}

    /// <summary>
    /// Moves and balances the scroll if it is necessary
    /// </summary>
    private void AutoScrollPanel()
    {
        if (mustBalance)
        {
            // RestrictWithinBounds returns true when the content was out of bounds, and that
            // result is what flips the direction.
            bool isInBounds = mScrollView.RestrictWithinBounds(false,mScrollView.canMoveHorizontally, mScrollView.canMoveVertically);
            if (isInBounds)
            {
                InvertScrollDirection();
            }
		}

        // Moves the scroll at the corresponding speed
		mScrollView.MoveRelative(scrollSpeed * scrollDirection );
	}

	/// <summary>
	/// Inverts the scroll direction.
	/// </summary>
	void InvertScrollDirection()
	{
		// The sign of the shared speed is flipped, so the direction is also kept across enable and
		// disable.
		scrollSpeed *= -1;
	}

	/// <summary>
	/// Stops the scroll movement.
	/// </summary>
	public void StopMovement()
	{
		mustMove = false;
	}

}
