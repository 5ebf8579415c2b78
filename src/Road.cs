/*
 * Scrolls a looping strip of road parts toward negative z at the car's speed and moves the part
 * that has fallen behind to the far end. show lays the parts end to end from a start point, and
 * Update moves them and checks the first part against RoadController.bottom. After hide, the parts
 * stop being recycled, and the object deactivates once every part has passed. TimeQueen is a
 * fixed-size ring buffer that keeps a running sum of its values.
 */
using UnityEngine;

public class Road : MonoBehaviour {

	private const int TIME_QUEEN_SCALE = 1 << 16;
	private const float ONE_OVER_TIME_QUEEN_SCALE = 1.0f / TIME_QUEEN_SCALE;

	public class TimeQueen
	{
		private const int MAX_TIME_QUEEN_LENGTH = 64;
		/// <summary>
		/// Masking indices with 0x3F wraps them to 0..63, which works because the capacity, 64, is
		/// a power of two.
		/// </summary>
		public const int BIT_NUMBER = 0x0000003F;
		public const int BIT_NUMBER_COUNT = 6;
		public int[] times = new int[MAX_TIME_QUEEN_LENGTH];
		public int tail;
		public int head;
		public int sum;	

		public void clear()
		{
			sum = tail = head = 0;
		}
		
		public bool empty()
		{
			return (tail == head);
		}
		
		public bool full()
		{
			// One slot always stays unused so that full and empty can be told apart, which leaves
			// 63 usable values.
			return (head == next(tail));
		}
		
		public int next(int index)
		{
			return ( (index+1) & BIT_NUMBER);
		}
		
		public int front(int index)
		{
			return ((index+MAX_TIME_QUEEN_LENGTH-1) & BIT_NUMBER);
		}
		
		public int ave()
		{
			// Divides the sum by the number of stored values, at most 63; an empty queue averages 0.
			return empty() ? 0 : sum / ((tail - head) & BIT_NUMBER);
		}

		public void insert (int time)
		{
			// When the queue is full, the oldest value is taken out of the sum and dropped before
			// the new one is written.
			if (full()) {
				sum -= times[head];
				head = next(head);
			
				times[tail] = time;
				sum += time;
				tail = next(tail);
			} else {
				times[tail] = time;
				sum += time;
				tail = next(tail);
			}
		}
	}

	public TimeQueen timeQueen = new TimeQueen();

	public GameObject[] roadParts;
	public GameObject tunnelDoor;

	protected float partLength = 28.0f;


	protected bool isShow;
	protected int firstPartIndex;
	protected bool isNeedHide;

	protected int countWaiting;


	void Update () {

        if (!isShow) {
            return;
        }

		if(GameState.state == GameState.State.UI)
		{
			return;
		}

		if(!GameController.isUseFixedUpdate && GameState.state != GameState.State.Pause)
		{

			updatePos();
		}

		// With partLength 28, the first part is handled once its position drops below -24, which
		// is bottom (-10) minus half of 28.
		if(roadParts[firstPartIndex].transform.position.z < -0.5f*partLength + RoadController.bottom)
		{
			if(!isNeedHide)
                switchPart();
			else
				waitHide();
		}

	}



	public virtual void show(Vector3 startPos)
	{
        gameObject.SetActiveRecursively(true);

		if(roadParts[0].renderer)
		{
			// The part length is read from the first part's rendered depth, and without a renderer
			// the previous value is kept.
			partLength = roadParts[0].renderer.bounds.size.z;
		}
		
		for(int i=0; i<roadParts.Length; i++)
		{
			roadParts[i].transform.position = new Vector3(0, 0, i*partLength) + startPos;
		}

		isShow = true;

		countWaiting = 0;
		isNeedHide = false;
		firstPartIndex = 0;
	}
	
	public virtual void hide()
	{
		isNeedHide = true;
	}

	public Vector3 getLastAndNextPartPos()
	{
		// Gives the spot where a part following the last one would go; RoadController starts the
		// next road or tunnel here.
		return (roadParts[firstPartIndex].transform.position 
		        + new Vector3(0, 0, roadParts.Length * partLength));
	}
	
	protected virtual void switchPart()
	{
		// Moves the part forward by the whole strip length, so with three parts of 28 it moves 84
		// and lands just after the last part.
		roadParts[firstPartIndex].transform.position 
			+= new Vector3(0, 0, roadParts.Length * partLength);
		
		firstPartIndex = (firstPartIndex+1)%roadParts.Length;
	}

	protected virtual void updatePos()
	{
		for(int i=0; i<roadParts.Length; i++)
		{
			roadParts[i].transform.position += 
				new Vector3(0, 0, -CarController.carSpeed * MySmoothDeltaTime.deltaTime);
		}
	}

    private void debugBreakDelay()
    {
        Debug.Break();
       
    }

	protected virtual void updatePos2()
	{
		for(int i=0; i<roadParts.Length; i++)
		{
			roadParts[i].transform.position += 
				new Vector3(0, 0, -CarController.carSpeed * Time.fixedDeltaTime);
		}
	}

	private void waitHide()
	{
		// While hiding, parts are not moved forward. Each part that passes only advances the
		// index, and once as many have passed as there are parts, the road deactivates.
		firstPartIndex = (firstPartIndex+1)%roadParts.Length;
		countWaiting++;
		if(countWaiting == roadParts.Length)
		{
			hideImp();
		}

	}

	private void hideImp()
	{
		isShow = false;	
		gameObject.SetActiveRecursively(false);

	}

}
