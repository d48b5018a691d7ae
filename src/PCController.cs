/*
 * Drives a character from input. Start sets looping idle and run animations, scales the run clip's
 * speed by Speed and adds a CharacterController if none exists. Each Update turns the character by
 * the horizontal axis. It then moves it along its facing by the vertical axis, with a fixed
 * downward pull.
 */
using UnityEngine;

public class PCController : ExtendedBehaviour
{
    public float Speed = 10.0f;
    public int HP = 10000;
    CharacterController ctrl;
    
    GameObject dot1;
    GameObject dot2;
    public static float Reciprical7 = 1.0f / 7f;

	// Use this for initialization
	void Start ()
	{
        animation.wrapMode = WrapMode.Loop;
        animation["idle"].layer = 0;
        animation["run"].layer = 0;
        animation.Stop();
        animation.Play("idle");

        // With the default Speed of 10, the run clip plays at 10/7, about 1.43 times normal speed.
        animation["run"].speed = Speed * Reciprical7;

        
        // Attach our character controller
        ctrl = gameObject.GetComponent<CharacterController>();
        if (!ctrl)
        {
            ctrl = gameObject.AddComponent<CharacterController>();
        }

        ObjectType = ObjectTypes.PC_CONTROLLER;
	}
    	
	// Update is called once per frame
	void Update ()
	{
        // Animation changes only while grounded; in the air the last clip keeps playing.
        if (ctrl.isGrounded)
        {
            if (Input.GetAxis("Vertical") == 0)
            {
                animation.Play("idle");
            }

            else
            {
                animation.Play("run");
            }
        }
        Vector3 angles = transform.eulerAngles;
        
        // Create our rotation (which will adjust our PC)
        angles.y += Input.GetAxis("Horizontal") * 5f;
        
        transform.eulerAngles = angles;
        
        angles = new Vector3(0, 0, Input.GetAxis("Vertical"));
        angles =  transform.TransformDirection(angles);
            
        // Example: vertical input 1, Speed 10 and a 0.02 s frame give a step of 0.2 units forward
        // and 20 units down.
        angles.y -= 100;
        ctrl.Move(angles * Speed * Time.deltaTime);
	}

}
