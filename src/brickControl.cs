/*
 * Moves a falling block on a one-unit grid using short raycasts, while handing its source and
 * target cells to the position helpers in xa. Each frame, UpdateRaycasts picks a move only when
 * the brick is idle, and UpdateMove then slides it there. Once the slide finishes, the cells are
 * released. A straight drop is tried first, then a roll down-right, then down-left, and the first
 * one that xa.checkPos accepts wins. Other bricks call checkLeft and checkRight to decide whether
 * a brick on top of this one may roll off. forceMoveLeft and forceMoveRight let outside code push
 * the brick one cell sideways.
 */
using UnityEngine;

public class brickControl : MonoBehaviour {
	public bool isDebug=false;
	private Transform thisTransform;
	/// <summary>
	/// Cell the current move ends in; UpdateMove runs until the transform reaches it exactly.
	/// </summary>
	public Vector3 targetPosition;
	/// <summary>
	/// Cell the current move started from; on arrival it is released unless the move was forced.
	/// </summary>
	private Vector3 prevPosition;
	public bool isMoved;
	/// <summary>
	/// Set by the force-move methods, which pass only the target to xa.addPos, so on arrival only
	/// the target is released.
	/// </summary>
	public bool isForceMove;
    /// <summary>
    /// Stays true across moves while the brick keeps dropping; it decides whether a Player or enemy
    /// below is fallen into rather than treated as ground.
    /// </summary>
    public bool isFalling;
	/// <summary>
	/// Units per second; a one-cell move takes about 1 / 4.1 ≈ 0.24 s.
	/// </summary>
	private float moveSpeed=4.1f;
    private RaycastHit hit;
    private bool rayRes;
    private GameObject goHit;
	// Use this for initialization
	void Start () {
		thisTransform=transform;
        isMoved = false;
        isFalling = false;
        isForceMove=false;
	}
	
	// Update is called once per frame
    void Update()
    {
        // Raycasts come first so a move chosen this frame starts sliding in the same frame.
        UpdateRaycasts();
        UpdateMove();
    }	
	void UpdateRaycasts () {
       
		
		// No new move is chosen until the current slide ends; UpdateMove clears isMoved on
		// arrival.
		if(!isMoved)
	    {
            Vector3 newPosition;
            // Rays start at z = -3 with the brick's x and y, and each ray is one unit long, so
            // only the next cell is probed.
            newPosition = new Vector3(thisTransform.position.x, thisTransform.position.y, -3);

			rayRes=Physics.Raycast(newPosition, Vector3.down,out hit, 1);
			if(rayRes)
				{
                    // A brick that is already falling keeps going down onto a Player or enemy,
                    // provided xa.checkPos accepts the cell below.
                    if (isFalling)
                    {
                        if ((hit.collider.gameObject.tag == "Player") || (hit.collider.gameObject.tag == "enemy"))
                        {
                            targetPosition = thisTransform.position + Vector3.down;
                            if (xa.checkPos(targetPosition))
                            {
                                prevPosition = thisTransform.position;
                                // Both the source cell and the target cell under the player or
                                // enemy are reserved, as on the free-fall path.
                                xa.addPos(prevPosition);
                                xa.addPos(targetPosition);

                                isMoved = true;
                                isFalling = true;
                                return;
                            }
                        }
                    }
					if(isDebug)
					Debug.DrawLine(thisTransform.position, hit.point , Color.green);
					// Anything else below, or a Player or enemy under a brick that was resting,
					// stops the fall.
					isFalling=false;
				}
			else
                {
                // Nothing below: drop straight down one cell.
                targetPosition=thisTransform.position + Vector3.down;
                if(xa.checkPos(targetPosition)){
                    prevPosition = thisTransform.position;
                    xa.addPos(prevPosition);
                    xa.addPos(targetPosition);

                    isMoved = true;
                    isFalling = true;
                    return;
                }
            }
            // Right roll: the side cell must be empty to the ray and accepted by xa.checkPos. The
            // object below must be a brick whose own checkRight is false, and the diagonal cell
            // must be accepted. This ray overwrites hit, so hit no longer holds the result of the
            // downward ray.
            rayRes = Physics.Raycast(newPosition, Vector3.right, out hit, 1);
			if(rayRes){
				if(isDebug)
				Debug.DrawLine(thisTransform.position, hit.point, Color.green);
			}
			else
			{
                if(xa.checkPos(newPosition+ Vector3.right))
				if(Physics.Raycast(newPosition, Vector3.down, out hit, 1))
				if((hit.collider.gameObject.tag=="brick") &&(!hit.collider.gameObject.GetComponent<brickControl>().checkRight()))
				{
					targetPosition=thisTransform.position + Vector3.right + Vector3.down;
                    if (xa.checkPos(targetPosition))
                    {
                        prevPosition = thisTransform.position;
                        xa.addPos(prevPosition);
                        xa.addPos(targetPosition);

                        isMoved = true;
                        isFalling = true;
                        return;
                    }
				}
			}
            // Same test mirrored for the left. It is reached only when no right roll was started,
            // so right wins when both are possible.
            rayRes = Physics.Raycast(newPosition, Vector3.left, out hit, 1);
			if(rayRes){
				
				if(isDebug)
				Debug.DrawLine(thisTransform.position, hit.point, Color.green);
			}
			else
			{
                
				
                if (xa.checkPos(newPosition + Vector3.left))
				if(Physics.Raycast(newPosition, Vector3.down, out hit, 1))
				if((hit.collider.gameObject.tag=="brick") &&(!hit.collider.gameObject.GetComponent<brickControl>().checkLeft()))
				{
					targetPosition=thisTransform.position + Vector3.left + Vector3.down;
                    if (xa.checkPos(targetPosition))
                    {
                        prevPosition = thisTransform.position;
                        xa.addPos(prevPosition);
                        xa.addPos(targetPosition);

                        isMoved = true;
                        isFalling = true;

                        return;
                    }
                }
            }
		}
	}

    void UpdateMove()
    {
        if (isMoved)
        {
            
            // MoveTowards never overshoots, so the position lands exactly on targetPosition and
            // the equality check below ends the slide.
            thisTransform.position = Vector3.MoveTowards(thisTransform.position, targetPosition,  Time.deltaTime*moveSpeed);
            if (thisTransform.position == targetPosition)
            {
                xa.removePos(targetPosition);
                // A forced move never passed prevPosition to xa.addPos, so it is not released
                // here.
                if(!isForceMove)
                xa.removePos(prevPosition);

                isMoved = false;
                isForceMove = false;
            }
        }
    }
	/// <summary>
	/// Pushes the brick one cell left by starting a slide at once; it does not call checkPos first.
	/// </summary>
	public void forceMoveLeft(){
		targetPosition=transform.position + Vector3.left;
        xa.addPos(targetPosition);
		isForceMove=true;
		isMoved=true;
	}

	public void forceMoveRight(){
		targetPosition=transform.position + Vector3.right;
        xa.addPos(targetPosition);
		isForceMove=true;
		isMoved=true;
	}
	/// <summary>
	/// Returns true only when xa.checkPos accepts the cell to the left and the ray hits dirt, wall,
	/// Player, coin or brick. An enemy hit, a miss, or any other tag gives false.
	/// </summary>
	public bool checkLeft(){
		Vector3 newPosition = new Vector3 (thisTransform.position.x, thisTransform.position.y , -3);
        if(xa.checkPos(newPosition + Vector3.left))
		{	
			if(isDebug)
			Debug.Log("move left");
			bool rayRes=Physics.Raycast(newPosition, Vector3.left,out hit, 1);
			if(rayRes)
				if(hit.collider.gameObject.tag=="enemy"){
					return false;
				}
				else
				if((hit.collider.gameObject.tag=="dirt")||
					(hit.collider.gameObject.tag=="wall")||
					(hit.collider.gameObject.tag=="Player")||
					(hit.collider.gameObject.tag=="coin")||
					(hit.collider.gameObject.tag=="brick"))
					{		
						return true;
					}
		}
		return false;
	}
	public bool checkRight(){
		Vector3 newPosition = new Vector3 (thisTransform.position.x, thisTransform.position.y , -3);
        if (xa.checkPos(newPosition + Vector3.right))
		
		{
			if(isDebug)
			Debug.Log("move right");
			bool rayRes=Physics.Raycast(newPosition, Vector3.right,out hit, 1);
			
			if(rayRes)
				if(hit.collider.gameObject.tag=="enemy"){
					return false;
				}
				else
				if((hit.collider.gameObject.tag=="dirt")||
					(hit.collider.gameObject.tag=="wall")||
					(hit.collider.gameObject.tag=="Player")||
					(hit.collider.gameObject.tag=="coin")||
					(hit.collider.gameObject.tag=="brick"))
					{		
						return true;
					}
		}
		return false;
	}
}
