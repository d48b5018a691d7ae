using UnityEngine;

public class DelayedDestroy : ExtendedBehaviour
{
    public float Delay;
    private float Timer;

    void Awake()
    {
        // Timestamped in Awake so the delay counts from creation; e.g. Delay 2 created at 5s
        // destroys after 7s.
        Timer = Time.time;
    }


	// Use this for initialization
	void Start ()
	{
        ObjectType = ObjectTypes.DELAYED_DESTROY;
	}
		
	// Update is called once per frame
	void Update ()
	{
        if (Time.time - Timer > Delay)
        {
            Destroy(gameObject);
        }
	}
}
